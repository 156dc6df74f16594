/*
 * Data access and rules for budgets (Orcamento). OData reads are narrowed by the caller's base
 * profile: a "Profissional" sees only budgets of their own contract, and a "Secretaria" sees
 * budgets of the professionals linked to them. Inserts validate, then store a new beneficiary, the
 * budget and their audit logs in a single transaction. GerarOrcamentoPdf loads a budget and a
 * service unit and hands both to the PDF service.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Pdf;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.OData;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceOrcamento : ServiceCrud<Orcamento>
    {
        /// <summary>
        /// Collaborators for PDF rendering, unit lookup, beneficiary validation and resolving the
        /// current user's profile.
        /// </summary>
        private readonly IServicePdf _servicePdf;
        private readonly ServiceUnidadeAtendimento _serviceUnidadeAtendimento;
        private readonly ServiceBeneficiario _serviceBeneficiario;
        private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;

        public ServiceOrcamento(
            IHelperRepository helperRepository,
            ServiceExame serviceExame,
            ServiceBeneficiario serviceBeneficiario,
            IServicePdf servicePdf,
            ServiceExameProcedimento serviceExameProcedimento,
            ServiceUnidadeAtendimento serviceUnidadeAtendimento,
            ValidatorOrcamento validator,
            AppSettings appSettings,
            ITokenProvider tokenProvider,
            ServiceUsuarioClinic<UsuarioClinic> serviceUsuarioClinic) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // The validator is given this service and the exam services here, so it can reach them
            // when Validate runs in Insert.
            validator.Service = this;
            validator.ServiceExame = serviceExame;
            validator.ServiceExameProcedimento = serviceExameProcedimento;

            _servicePdf = servicePdf;
            _serviceUnidadeAtendimento = serviceUnidadeAtendimento;
            _serviceUsuarioClinic = serviceUsuarioClinic;
            _serviceBeneficiario = serviceBeneficiario;
        }

        public override async Task<JsonElement> GetOdata(string odata, bool all = false)
        {
            // Everything below depends on the base profile name; profiles other than the two
            // handled leave strFilter empty and the query unchanged.
            var usuarioPerfilAuth = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();

            var parts = new ODataParts(odata);
            var strFilter = "";
            switch (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase())
            {
                case "Profissional":
                    // Prefixed with " and " only when the caller already has a filter, so the
                    // result joins onto it; otherwise a leading space keeps the concatenation
                    // valid.
                    strFilter = ((string.IsNullOrWhiteSpace(parts.Filter)) ? " " : " and ") + $"contratado/usuarioId eq {usuarioPerfilAuth.UsuarioAuth.Id}";
                    break;

                case "Secretaria":
                    strFilter = (string.IsNullOrWhiteSpace(parts.Filter)) ? " " : " and ";

                    using (var session = HelperRepository.OpenSession(Connection))
                    {
                        var repo = session.GetQueryRepository<ContratadoSecretaria>();
                        // Projects each link row to a Profissional carrying just the contracted
                        // professional's id, the only value used to build the filter.
                        var profissionaisQuery = repo.Query.Where(x => x.Secretaria.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id).Select(x => new Profissional()
                        {
                            Id = x.Contratado.Id
                        });
                        var profissionais = (await repo.List<Profissional>(profissionaisQuery)).ToList();
                        // For ids 5 and 9 this builds "(contratado/id eq 5 or contratado/id eq 9";
                        // the closing parenthesis is added after the loop.
                        for (int i = 0; i < profissionais.Count; i++)
                        {
                            if (i == 0)
                                strFilter += $"(contratado/id eq {profissionais[i].Id}";
                            else
                                strFilter += $" or contratado/id eq {profissionais[i].Id}";
                        }
                        // With no linked professionals there is nothing to close, so a comparison
                        // against id 0 is appended instead. This keeps a trailing " and " from
                        // leaving the expression incomplete.
                        strFilter += ((profissionais.Count > 0) ? ")" : "contratado/id eq 0");
                    }
                    break;
            }

            // The caller's filter is parenthesised so an "or" inside it cannot bind to the
            // appended clause. For example, "a or b" plus " and (x)" becomes "(a or b) and (x)".
            if (!string.IsNullOrEmpty(strFilter) && !string.IsNullOrWhiteSpace(parts.Filter))
                parts.Filter = $"({parts.Filter})";

            parts.Filter += strFilter;
            odata = parts.ToQueryString();
            return await base.GetOdata(odata, all);
        }

        public override async Task Insert(Orcamento entity)
        {
            // Inverse references are set before validation, so both validators and the
            // repositories see a linked object graph.
            entity.AddInverseReferences();

            // A new beneficiary is checked with its own validator before the budget, so its errors
            // are reported first and nothing is written.
            if (entity.Beneficiario.IsNew)
            {
                var validateResultBeneficiario = await _serviceBeneficiario.Validator.Validate(entity.Beneficiario, ValidationTypes.Insert);
                if (!validateResultBeneficiario.IsValid)
                    throw new ValidatorException(validateResultBeneficiario.Errors);
            }

            var validateResult = await Validator.Validate(entity, ValidationTypes.Insert);
            if (!validateResult.IsValid)
                throw new ValidatorException(validateResult.Errors);

            using (var session = HelperRepository.OpenSession(Connection))
            {
                var repoOrcamento = session.GetRepository<Orcamento>();
                var repoBeneficiario = session.GetRepository<Beneficiario>();
                var repoLog = session.GetRepository<LogEntidade>();

                try
                {
                    session.StartTransaction();

                    // The beneficiary is stored before the budget in the same transaction, so a
                    // failure in either write undoes both.
                    if (entity.Beneficiario.IsNew)
                    {
                        await repoBeneficiario.Insert(entity.Beneficiario);
                        // GeraLog may return null, and a log row is written only when it returns
                        // one. Token may be null, which passes a null login.
                        var logBeneficiario = GeraLog(entity.Beneficiario, Token?.Login, TipoLog.Insert);
                        if (logBeneficiario != null)
                            await repoLog.Insert(logBeneficiario);
                    }

                    await repoOrcamento.Insert(entity);

                    var log = GeraLog(entity, Token?.Login, TipoLog.Insert);
                    if (log != null)
                        await repoLog.Insert(log);

                    session.CommitTransaction();
                }
                catch (Exception ex)
                {
                    // Any exception, including one thrown by a repository, rolls back every write
                    // and is rethrown as a ValidatorException carrying only the message.
                    session.RollBackTransaction();
                    throw new ValidatorException(ex.Message);
                }
            }
        }

        public async Task<byte[]> GerarOrcamentoPdf(long orcamentoId)
        {
            var orcamento = await Get(orcamentoId);

            // The unit is fetched with a predicate that matches any positive id, not one tied to
            // the budget.
            var unidadeAtendimento = await _serviceUnidadeAtendimento.Get(x => x.Id > 0);

            return _servicePdf.GerarOrcamentoPdf(unidadeAtendimento, orcamento);
        }
    }
}
