using System.Threading.Tasks;
using System.Text.Json;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Pdf;
using Pelnerex.Clinic.Domain.Excel;
using Pelnerex.Clinic.Domain.Model.View;
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System.Collections.Generic;
using System;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceAtendimento : ServiceCrud<Atendimento>
    {
        private readonly ServiceConvenio _serviceConvenio;
        private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;
        private readonly ServiceAtendimentoSecaoProntuario _serviceAtendimentoSecaoProntuario;
        private readonly ServiceUsuarioClinicSecaoProntuario _serviceUsuarioClinicSecaoProntuario;
        private readonly Services.View.ServiceProducaoAtendimentoView _serviceProducaoAtendimento;
        private readonly ServiceAppAuth _serviceAppAuth;
        private readonly VideoCallSettings _videoCallSettings;
        private readonly IServicePdf _servicePdf;
        private readonly IServiceExcel _serviceExcel;
        private readonly ServiceDocumento _serviceDocumento;

        /// <summary>
        /// The 'as' cast yields null when the inherited Validator is not a ValidatorAtendimento, so
        /// callers depend on the constructor having passed that type to the base class.
        /// </summary>
        private ValidatorAtendimento GetValidator() => Validator as ValidatorAtendimento;

        public ServiceAtendimento(ServiceUsuarioClinic<UsuarioClinic> serviceUsuarioClinic,
                                  ServiceContratadoSecretaria serviceContratadoSecretaria,
                                  ServiceAtendimentoSecaoProntuario serviceAtendimentoSecaoProntuario,
                                  ServiceUsuarioClinicSecaoProntuario serviceUsuarioClinicSecaoProntuario,
                                  ServiceConvenio serviceConvenio,
                                  IServicePdf servicePdf,
                                  Services.View.ServiceProducaoAtendimentoView serviceProducaoAtendimentoView,
                                  IServiceExcel serviceExcel,
                                  ServiceDocumento serviceDocumento,
                                  IHelperRepository helperRepository,
                                  ValidatorAtendimento validator,
                                  AppSettings appSettings,
                                  ITokenProvider tokenProvider,
                                  VideoCallSettings videoCallSettings,
                                  ServiceAppAuth serviceAppAuth) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // The validator receives this service and the secretary and user services so that its
            // database-level rules can query them while validating an appointment.
            validator.Service = this;
            validator.ServiceContratadoSecretaria = serviceContratadoSecretaria;
            validator.ServiceUsuarioClinic = serviceUsuarioClinic;
            _serviceUsuarioClinic = serviceUsuarioClinic;
            _serviceAtendimentoSecaoProntuario = serviceAtendimentoSecaoProntuario;
            _serviceUsuarioClinicSecaoProntuario = serviceUsuarioClinicSecaoProntuario;
            _serviceConvenio = serviceConvenio;
            _servicePdf = servicePdf;
            _serviceProducaoAtendimento = serviceProducaoAtendimentoView;
            _serviceExcel = serviceExcel;
            _videoCallSettings = videoCallSettings;
            _serviceAppAuth = serviceAppAuth;
            _serviceDocumento = serviceDocumento;
        }

        /// <summary>
        /// Returns the OData result as a raw JsonElement, with the query string passed through
        /// unchanged to the inherited GetOdata.
        /// </summary>
        public async Task<JsonElement> GetOdataAll(string odata)
        {
            return await GetOdata(odata, true);
        }

        /// <summary>
        /// Adds the date of the last finalized visit with the same professional and the video call
        /// id of the linked schedule entry, when the appointment has one.
        /// </summary>
        public override async Task<Atendimento> Get(long id)
        {
            var atendimento = await base.Get(id);
            if (atendimento == null)
                return null;
            // Uses the executing professional and the beneficiary of the loaded appointment, so
            // both references must be populated on any appointment this method returns.
            atendimento.UltimoAtendimento = await GetUltimoAtendimentoBeneficiario(atendimento.ContratadoExecutante.Id, atendimento.Beneficiario.Id);

            // The 'if' governs the whole using block, so a session is opened only for appointments
            // tied to a schedule entry; the schedule's video call id is copied onto the
            // appointment.
            if (atendimento.AgendaId.HasValue)
            using (var session = HelperRepository.OpenSession(Connection))
            {
                var repoAgenda = session.GetRepository<Agenda>();
                var agenda = await repoAgenda.Get(atendimento.AgendaId.Value);
                atendimento.TeleconsultaId = agenda.TeleconsultaId;
            }

            return atendimento;
        }

        public async Task<DateTime?> GetUltimoAtendimentoBeneficiario(long contratadoExecutanteId, long beneficiarioId)
        {
            using var session = HelperRepository.OpenSession(Connection);
            var repo = session.GetQueryRepository<Atendimento>();
            // Only finalized visits count, and "last" means the highest Id, not the latest
            // DataAtendimento; if no visit matches, the method returns null.
            var query = repo.Query
                            .Where(x => x.ContratadoExecutante.Id == contratadoExecutanteId &&
                                        x.Beneficiario.Id == beneficiarioId &&
                                        x.Finalizado)
                            .OrderByDescending(x => x.Id);


            var atendimento = (await repo.List(query)).FirstOrDefault();

            return atendimento?.DataAtendimento;

        }

        public override async Task Insert(Atendimento entity)
        {
            // A missing visit date defaults to now. An appointment without a contracted
            // professional takes the executing professional.
            entity.DataAtendimento = entity.DataAtendimento.IsNullOrDefault() ? DateTime.Now : entity.DataAtendimento;
            entity.ContratadoExecutante ??= entity.ProfissionalExecutante;
            entity.AtualizarExamesAtendimento();

            using var sessao = HelperRepository.OpenSession(Connection);
            var repo = sessao.GetRepository<Atendimento>();
            var repoAgenda = sessao.GetRepository<Agenda>();
            var repoLog = sessao.GetRepository<LogEntidade>();

            try
            {
                sessao.StartTransaction();

                // Inverse references are wired before validation, so the validator and the insert
                // see a fully linked graph.
                entity.AddInverseReferences();

                var resultValidator = await GetValidator().Validate(entity, ValidationTypes.Database);
                if (!resultValidator.IsValid)
                    throw new ValidatorException(resultValidator.Errors);

                // The insert must come before the schedule step, because SetStatusAgenda stores
                // entity.Id in the schedule and that id is assigned here.
                await repo.Insert(entity);

                var log = GeraLog(entity, Token?.Login, TipoLog.Inclusao);
                if (log != null)
                    await repoLog.Insert(log);

                // The lifted comparison is false when AgendaId is null, so only appointments with
                // a positive schedule id change a schedule.
                if (entity.AgendaId > 0)
                {
                    var agenda = await repoAgenda.Get(entity.AgendaId.Value);
                    SetStatusAgenda(entity.Id, agenda, StatusAgendamento.AguardandoRetornoAssistente);

                    // The health plan and beneficiary plan are copied from the schedule after
                    // SetStatusAgenda, so the appointment receives any plan that the fallback
                    // filled in; the second repo.Update then persists them.
                    entity.BeneficiarioConvenio = agenda.BeneficiarioConvenio;
                    entity.Convenio = agenda.Convenio;

                    await repoAgenda.Update(agenda);
                    await repo.Update(entity);
                }

                sessao.CommitTransaction();
            }
            catch (ValidatorException ex)
            {
                sessao.RollBackTransaction();
                throw new ValidatorException(ex.Errors);
            }
            catch (Exception ex)
            {
                sessao.RollBackTransaction();
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Links the schedule to the appointment and sets its status and change time; the caller
        /// must persist the schedule.
        /// </summary>
        private void SetStatusAgenda(long atendimentoId, Agenda agenda, StatusAgendamento statusAgendamento)
        {
            agenda.StatusAgendamento = statusAgendamento;
            agenda.AtendimentoId = atendimentoId;
            agenda.DataAlteracao = DateTime.Now;

            // When the schedule has no plan, the first of the beneficiary's plans whose
            // TipoConvenio is Operadora is used; if none qualifies, Convenio becomes null.
            agenda.Convenio = !agenda.Convenio.IsNullOrDefault() ?
                               agenda.Convenio :
                               agenda.Beneficiario.Convenios.Select(y => y.Convenio).FirstOrDefault(x => x.TipoConvenio == TipoConvenio.Operadora);
        }

        /// <summary>
        /// The returned file name is the beneficiary's name, and Get also loads the last-visit date
        /// and the video call id before the PDF is built.
        /// </summary>
        public async Task<(byte[] pdf, string fileName)> GerarImpressaoProntuariosPdf(long atendimentoId)
        {
            var atendimento = await Get(atendimentoId);
            var secoesOrigem = await _serviceAtendimentoSecaoProntuario.GetAll(x => x.Atendimento.Id == atendimentoId);

            var secoes = new List<AtendimentoSecaoProntuario>();
            foreach (var secao in secoesOrigem)
            {
                // Unanswered questions are dropped and the rest are sorted by Ordenacao; a section
                // left with no answered question is omitted from the print, so a visit with three
                // sections and one fully blank section prints two.
                secao.Perguntas = secao.Perguntas.Where(x => x.Resposta != null).OrderBy(x => x.Ordenacao).ToList();

                if (secao.Perguntas.Count > 0)
                {
                    secoes.Add(secao);
                }
            }

            return (_servicePdf.GerarImpressaoProntuariosPdf(secoes, atendimento), atendimento.Beneficiario.Nome);
        }

        public async Task SaveProntuario(ProntuarioSaveDto prontuarioDto)
        {
            using var session = HelperRepository.OpenSession(Connection);
            var repoAtendimento = session.GetRepository<Atendimento>();
            var repoAtendimentoSecaoProntuario = session.GetRepository<AtendimentoSecaoProntuario>();
            var repoLog = session.GetRepository<LogEntidade>();
            var repoAgenda = session.GetRepository<Agenda>();
            var repoDocumento = session.GetRepository<Documento>();

            try
            {
                session.StartTransaction();

                // Finalization happens at most once: an appointment that is already finalized
                // keeps its original DataFinalizacao, and the sections are still appended.
                var atendimento = await repoAtendimento.Get(prontuarioDto.AtendimentoId);

                if (!atendimento.IsFinalizado())
                {
                    // Finalization time and change time are set to the same instant, and this
                    // value later dates every saved section.
                    atendimento.DataFinalizacao = atendimento.DataAlteracao = DateTime.Now;
                    atendimento.Finalizado = true;
                    await repoAtendimento.Update(atendimento);

                    var log = GeraLog(atendimento, Token?.Login, TipoLog.Alteracao);
                    if (log != null)
                        await repoLog.Insert(log);

                    if (atendimento.AgendaId.HasValue)
                    {
                        var agenda = await repoAgenda.Get(atendimento.AgendaId.Value);
                        // The linked schedule is closed in the same transaction, so a failure
                        // later in the loop also reverts this status.
                        agenda.StatusAgendamento = StatusAgendamento.Finalizado;
                        await repoAgenda.Update(agenda);

                        var logAgenda = GeraLog(agenda, Token?.Login, TipoLog.Alteracao);
                        if (logAgenda != null)
                            await repoLog.Insert(logAgenda);
                    }
                }

                foreach (var secao in prontuarioDto.Secoes)
                {
                    secao.Atendimento = atendimento;
                    // DataFinalizacao.Value is either the instant set above or the date from an
                    // earlier finalization; this relies on finalized appointments having that date
                    // filled.
                    secao.DataSecao = atendimento.DataFinalizacao.Value;
                    // Sections are validated one at a time with the section service's validator;
                    // the first invalid section throws, and the rollback discards the finalization
                    // and any sections already inserted.
                    var resultValidator = await _serviceAtendimentoSecaoProntuario.Validator.Validate(secao, ValidationTypes.Database);
                    if (!resultValidator.IsValid)
                        throw new ValidatorException(resultValidator.Errors);

                    await repoAtendimentoSecaoProntuario.Insert(secao);

                    var logSecao = GeraLog(secao, Token?.Login, TipoLog.Inclusao);
                    if (logSecao != null)
                        await repoLog.Insert(logSecao);
                }

                session.CommitTransaction();
            }
            catch (Exception)
            {
                session.RollBackTransaction();
                // A bare throw keeps the original exception and its stack trace after the
                // rollback.
                throw;
            }
        }

        public async Task<byte[]> GerarProducaoAtendimentoPdf(DateTime inicio, DateTime fim, long profissionalId)
        {
            var atendimentos = await GetProducaoAtendimento(inicio, fim, profissionalId);

            // Both report methods load the same rows through GetProducaoAtendimento and differ
            // only in the renderer they use.
            return _servicePdf.GerarProducaoAtendimentoPdf(inicio, fim, atendimentos, true);
        }

        public async Task<byte[]> GerarProducaoAtendimentoExcel(DateTime inicio, DateTime fim, long profissionalId)
        {
            var atendimentos = await GetProducaoAtendimento(inicio, fim, profissionalId);

            return _serviceExcel.GerarProducaoAtendimentoExcel(inicio, fim, atendimentos);
        }

        public async Task<IList<ProducaoAtendimentoView>> GetProducaoAtendimento(DateTime inicio, DateTime fim, long profissionalId)
        {
            // Dates are compared against inicio.StartOfDay() and fim.EndOfDay(), so the time parts
            // of the arguments do not narrow the range, and inicio equal to fim selects that
            // single day.
            return await _serviceProducaoAtendimento.GetAll(x => x.DataAtendimento >= inicio.StartOfDay() &&
                                                                 x.DataAtendimento <= fim.EndOfDay() &&
                                                                 x.ProfissionalExecutante.Id == profissionalId);
        }

        /// <summary>
        /// Verificar se a data está dentro do período de retorno do convênio do último atendimento
        /// </summary>
        public async Task<bool> GetVerificarPeriodoRetorno(long contratadoExecutanteId, long beneficiarioId, long convenioId, DateTime data)
        {
            using var session = HelperRepository.OpenSession(Connection);
            var repo = session.GetQueryRepository<Atendimento>();
            // The filter matches a finalized consultation for the same professional, beneficiary
            // and plan, and the highest Id counts as the latest.
            var query = repo.Query
                            .Where(x => x.ContratadoExecutante.Id == contratadoExecutanteId &&
                                        x.Beneficiario.Id == beneficiarioId &&
                                        x.Convenio.Id == convenioId &&
                                        x.TipoAtendimento == TipoAtendimento.Consulta &&
                                        x.Finalizado)
                            .OrderByDescending(x => x.Id);


            var atendimento = (await repo.List(query)).FirstOrDefault();
            // Returns false when there is no such visit, or when the professional has no settings
            // for that visit's plan.
            var contratadoConvenio = atendimento?.ContratadoExecutante.ReturnContratadoConvenioByConvenioId(atendimento.Convenio.Id);
            if (contratadoConvenio == null)
                return false;

            // Only the visit date is truncated, while 'data' keeps its time; TimeSpan.Days counts
            // whole days, so a visit on the 10th checked at 14:00 on the 25th gives 15.
            var tempoRetorno = data.Subtract(atendimento.DataAtendimento.Date);

            // A check on the same day as the visit, or before it, gives zero or fewer days and is
            // not a return, even at a later hour that day.
            if (tempoRetorno.Days <= 0)
                return false;
            // The window includes its last day: with RetornoDias 30, a gap of 30 days is still a
            // return and a gap of 31 days is not.
            if (tempoRetorno.Days > contratadoConvenio.RetornoDias)
                return false;

            return true;
        }
    }
}
