/*
 * Manages Convenio entities through ServiceCrud and adds three kinds of work. It lists convenios
 * from the database that belongs to a contract, found by its token URL. It reads and stores a
 * convenio's logo image, recording each store in an audit log entry within the same transaction.
 * It also returns every convenio on the current connection. The contract lookup goes through
 * ServiceContratoAuth. It builds its own connection from that lookup instead of using the
 * inherited Connection.
 */
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;

using Pelnerex.SharedKernel.Auth.Domain.Services;

using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceConvenio : ServiceCrud<Convenio>
    {
        private readonly ServiceContratoAuth _serviceContratoAuth;
        public ServiceConvenio(ServiceContratoAuth serviceContratoAuth,
                               IHelperRepository helperRepository,
                               ValidatorConvenio validator,
                               AppSettings appSettings,
                               ITokenProvider tokenProvider
                              ) :base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
            _serviceContratoAuth = serviceContratoAuth;
        }

        public async Task<IList<Convenio>> GetConveniosByContrato(string tokenUrl)
        {
            // A token URL with no matching contract returns null, not an empty list.
            var contratoAuth = await _serviceContratoAuth.Get(x => x.TokenUrl == tokenUrl);
            if (contratoAuth == null)
                return null;

            // The token is built from the contract's database name and domain assembly.
            // GetConnection then points at that contract's database instead of the caller's.
            var token = new Token
                                        {
                                            Context = contratoAuth.DataBase,
                                            DomainAssembly = contratoAuth.AppAuth.AppDomainAssembly
                                        };

            var connection = TokenProvider.GetConnection(token);

            using var session = HelperRepository.OpenSession(connection);
            var retorno = session.GetRepository<Convenio>();
            // Only Id and Nome are loaded into each Convenio, so every other property keeps its
            // default value.
            var query = retorno.Query.Select(convenio => new Convenio { Id = convenio.Id, Nome = convenio.Nome });

            return await retorno.List(query);
        }

        public async Task<byte[]> GetImagemById(long id)
        {
            using var session = HelperRepository.OpenSession(Connection);

            // Logo rows share their key with the convenio, as SaveImagem also looks them up by
            // ConvenioId.
            return (await session.GetQueryRepository<ConvenioLogo>().Get(id)).Imagem; ;
        }
        public async Task SaveImagem(ImagemConvenioDto imagemConvenioDto)
        {
            using var session = HelperRepository.OpenSession(Connection);

            var repo = session.GetRepository<ConvenioLogo>();
            var repoLog = session.GetRepository<Pelnerex.SharedKernel.Domain.Model.Entities.LogEntidade>();

            try
            {
                // The image update and its log entry are committed together or rolled back
                // together.
                session.StartTransaction();

                var entity = await repo.Get(imagemConvenioDto.ConvenioId);

                entity.Imagem = imagemConvenioDto.Imagem;
                entity.DataAlteracao = DateTime.Now;

                await repo.Update(entity);

                // An empty image array is logged as a deletion, and any other image as an
                // inclusion. For example, a 0-length array gives TipoLog.Exclusao. Login is null
                // when no token is present.
                var log = GeraLog(entity, Token?.Login, (entity.Imagem.Length == 0) ? TipoLog.Exclusao : TipoLog.Inclusao);

                // GeraLog may return null, and in that case no log row is written.
                if (log != null)
                    await repoLog.Insert(log);

                session.CommitTransaction();
            }
            catch (Exception)
            {
                session.RollBackTransaction();
                // The transaction is rolled back first, then the original exception is rethrown to
                // the caller.
                throw;
            }
        }

        public async Task<IList<Convenio>> GetAll()
        {
            using var session = HelperRepository.OpenSession(Connection);

            return await session.GetQueryRepository<Convenio>().GetAll();
        }
    }
}
