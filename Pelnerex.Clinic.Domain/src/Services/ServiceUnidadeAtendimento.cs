/*
 * Handles UnidadeAtendimento entities through the ServiceCrud base and adds two lookups.
 * GetByContrato finds a contract by its URL token, then reads a unit from that contract's own
 * database instead of the service's Connection. GetFirst orders the inherited GetAll by inclusion
 * date and returns the first unit.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Providers;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceUnidadeAtendimento : ServiceCrud<UnidadeAtendimento>
    {
        /// <summary>
        /// Used only to look up ContratoAuth records by their TokenUrl.
        /// </summary>
        private readonly ServiceContratoAuth _serviceContratoAuth;

        public ServiceUnidadeAtendimento(IHelperRepository helperRepository,
                                         ValidatorUnidadeAtendimento validator,
                                         ServiceContratoAuth serviceContratoAuth,
                                         AppSettings appSettings,
                                         ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            _serviceContratoAuth = serviceContratoAuth;
            validator.Service = this;
        }

        public async Task<UnidadeAtendimento> GetByContrato(string tokenUrl)
        {
            ContratoAuth contrato = await _serviceContratoAuth.Get(x => x.TokenUrl == tokenUrl);
            // An unknown token returns null rather than throwing, so callers must check for null.
            if (contrato == null)
                return null;

            // The token carries the contract's database and domain assembly, so the connection
            // built from it targets that contract's data.
            Token token = new Token
            {
                Context = contrato.DataBase,
                DomainAssembly = contrato.AppAuth.AppDomainAssembly
            };

            Connection connection = TokenProvider.GetConnection(token);

            using ISessionRepository session = HelperRepository.OpenSession(connection);

            // No ordering is passed here, so which unit comes first depends on the repository.
            var retorno = await session.GetRepository<UnidadeAtendimento>().GetAll();
            // Returns null when the contract's database holds no units.
            return retorno.FirstOrDefault();
        }

        public async Task<UnidadeAtendimento> GetFirst()
        {
            // Ascending DataInclusao puts the earliest-included unit first; an empty set yields
            // null.
            var result = await GetAll(x => x.DataInclusao, TipoOrdenacao.CRESCENTE);
            return result.FirstOrDefault();
        }

    }
}
