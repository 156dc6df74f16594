using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{
    /// <summary>
    /// Billing history of contracts. Each call writes its rows and their logs in one transaction.
    /// </summary>
    public class ServiceContratoHistoricoAuth : ServiceCrud<ContratoHistoricoAuth>
    {
        public ServiceContratoHistoricoAuth(IHelperRepository helperRepository, ValidatorContratoHistoricoAuth validator, AppSettings appSettings, ITokenProvider tokenProvider)
            : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
        }

        /// <summary>
        /// A contract that gets a plan: its trial rows, when the plan has trial days, and the
        /// software row of the current month. A contract without a plan has no history.
        /// </summary>
        public async Task NovoContrato(ContratoAuth contrato)
        {
            if (contrato.PlanoAuth == null)
                return;

            var historicos = new List<ContratoHistoricoAuth>();

            if (contrato.PlanoAuth.ExperienciaDias > 0)
                historicos.AddRange(ContratoHistoricoAuth.NewDiasExperiencia(contrato, DateTime.Now));

            historicos.Add(ContratoHistoricoAuth.NewSoftware(contrato, DateTime.Now.EndOfMonth()));

            await Gravar(historicos);
        }

        /// <summary>
        /// The plan changed at data: the old plan's software period is closed there.
        /// </summary>
        public async Task AlterandoContrato(ContratoAuth contratoOld, DateTime data)
        {
            await Gravar(new[] { ContratoHistoricoAuth.NewSoftware(contratoOld, data) });
        }

        /// <summary>
        /// The contract got an end date: its software period is closed at Periodo.Fim.
        /// </summary>
        public async Task EncerrandoContrato(ContratoAuth contrato)
        {
            await Gravar(new[] { ContratoHistoricoAuth.NewSoftware(contrato, contrato.Periodo.Fim.Value) });
        }

        private async Task Gravar(IEnumerable<ContratoHistoricoAuth> historicos)
        {
            using var session = HelperRepository.OpenSession(Connection);
            var repo = session.GetRepository<ContratoHistoricoAuth>();
            var repoLog = session.GetRepository<LogEntidade>();

            try
            {
                session.StartTransaction();

                foreach (var historico in historicos)
                {
                    await repo.Insert(historico);

                    var logEnt = GeraLog(historico, Token?.Login, TipoLog.Insert);
                    if (logEnt != null)
                        await repoLog.Insert(logEnt);
                }

                session.CommitTransaction();
            }
            catch (Exception ex)
            {
                session.RollBackTransaction();
                throw new ValidatorException(ex.Message);
            }
        }
    }
}
