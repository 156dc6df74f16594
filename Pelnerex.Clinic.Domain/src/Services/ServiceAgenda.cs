/*
 * Manages appointment (Agenda) records for the clinic and the external work tied to them. Insert,
 * Update and Delete each open one repository session and run all their writes and audit-log
 * inserts inside one transaction. That covers recurring series linked through AgendaOrigemId and
 * the Atendimento record tied to an appointment. Notification sends a templated email with an
 * iCalendar attachment and an SMS through external proxies. Teleconsultation methods create, read
 * and update a VideoCall through a proxy and keep the appointment's TeleconsultaId, status and
 * patient-online flag in step with it. SetConnection must run before data access, because it hands
 * the caller's token to this service, the validator and every helper service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Pdf;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.ExternalTools.Domain.Model.Entities;
using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Proxies;
using Pelnerex.SharedKernel.Domain.OData;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;

namespace Pelnerex.Clinic.Domain.Services
{
    /// <summary>
    /// Extends the generic CRUD service for Agenda. It overrides Insert, Update and Delete so that
    /// linked records, recurring copies and logs are written in the same transaction, and it adds
    /// notification and teleconsultation operations on top.
    /// </summary>
    public class ServiceAgenda : ServiceCrud<Agenda>
    {
        private readonly ServiceAtendimento _serviceAtendimento;
        private readonly ServiceAppAuth _serviceAppAuth;
        private readonly ServiceUnidadeAtendimento _serviceUnidadeAtendimento;
        private readonly IServicePdf _servicePdf;
        private readonly ServiceBeneficiario _serviceBeneficiario;
        private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;
        private readonly ServiceContratoAuth _serviceContratoAuth;
        private readonly ServiceUsuarioAuth _serviceUsuarioAuth;
        private readonly ServiceAgendaProfissional _serviceAgendaProfissional;
        private readonly VideoCallSettings _videoCallSettings;
        private readonly ITokenGenerator _tokenGenerator;
        private readonly ITokenProvider _tokenProvider;
        /// <summary>
        /// Keeps the concrete validator so SetConnection can reach the helper services set on it
        /// and assign it back as the base Validator.
        /// </summary>
        private readonly ValidatorAgenda _validatorAgenda;
        private readonly IProxyEmail _proxyEmail;
        private readonly IProxySms _proxySms;
        private readonly IProxyVideoCall _proxyVideoCall;

        /// <summary>
        /// Casts the base Validator with the as operator, so the result is null if the base holds a
        /// validator of another type.
        /// </summary>
        private ValidatorAgenda GetValidator()
        {
            return Validator as ValidatorAgenda;
        }

        /// <summary>
        /// Wires the validator before storing the dependencies. The validator gets a back-reference
        /// to this service and the lookup services it uses to check beneficiaries, agreements,
        /// attendances, units and agendas. The same validator instance is also passed to the base
        /// class.
        /// </summary>
        public ServiceAgenda(IHelperRepository helperRepository,
            ServiceBeneficiario serviceBeneficiario,
            ServiceUsuarioClinic<UsuarioClinic> serviceUsuarioClinic,
            ServiceUnidadeAtendimento serviceUnidadeAtendimento,
            ServiceAppAuth serviceAppAuth,
            IServicePdf servicePdf,
            ServiceAtendimento serviceAtendimento,
            ServiceUsuarioClinicAgenda serviceUsuarioClinicAgenda,
            ServiceBeneficiarioConvenio serviceBeneficiarioConvenio,
            ValidatorAgenda validator,
            AppSettings appSettings,
            ITokenProvider tokenProvider,
            ITokenGenerator tokenGenerator,
            ServiceContratoAuth serviceContratoAuth,
            ServiceUsuarioAuth serviceUsuarioAuth,
            VideoCallSettings videoCallSettings,
            ServiceAgendaProfissional serviceAgendaProfissional,
            IProxyEmail proxyEmail,
            IProxySms proxySms,
            IProxyVideoCall proxyVideoCall) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
            validator.ServiceUsuarioClinicAgenda = serviceUsuarioClinicAgenda;
            validator.ServiceBeneficiario = serviceBeneficiario;
            validator.ServiceBeneficiarioConvenio = serviceBeneficiarioConvenio;
            validator.ServiceAtendimento = serviceAtendimento;
            validator.ServiceUnidadeAtendimento = serviceUnidadeAtendimento;
            _validatorAgenda = validator;
            _tokenProvider = tokenProvider;
            _tokenGenerator = tokenGenerator;
            _serviceContratoAuth = serviceContratoAuth;
            _serviceUnidadeAtendimento = serviceUnidadeAtendimento;
            _serviceBeneficiario = serviceBeneficiario;
            _serviceUsuarioClinic = serviceUsuarioClinic;
            _servicePdf = servicePdf;
            _serviceAppAuth = serviceAppAuth;
            _serviceAtendimento = serviceAtendimento;
            _serviceUsuarioAuth = serviceUsuarioAuth;
            _videoCallSettings = videoCallSettings;
            _serviceAgendaProfissional = serviceAgendaProfissional;
            _proxyEmail = proxyEmail;
            _proxySms = proxySms;
            _proxyVideoCall = proxyVideoCall;
        }


        /// <summary>
        /// Applies the same profile-based filter as GetOdata, then asks the base query with all set
        /// to true instead of the caller's choice.
        /// </summary>
        public async Task<JsonElement> GetOdataAll(string odata)
        {
            odata = await ReturnODataQueryString(odata);
            return await base.GetOdata(odata, all: true);
        }

        /// <summary>
        /// Rewrites the OData query through ReturnODataQueryString first, so users whose base
        /// profile is Profissional only see their own appointments and ones with no professional.
        /// </summary>
        public override async Task<JsonElement> GetOdata(string odata, bool all = false)
        {
            odata = await ReturnODataQueryString(odata);
            return await base.GetOdata(odata, all: all);
        }

        /// <summary>
        /// Envia o agendamento para o cliente por email
        /// </summary>
        /// <param name="tokenString">Token da API</param>
        public async Task<MessageDto> EnviarEmail(Agenda agendamento, TipoTemplate tipoTemplate, string tokenString)
        {
            // Takes whatever unit the repository returns for a positive Id as the clinic's contact
            // source. If none is found, the method throws before building anything.
            var unidade = await _serviceUnidadeAtendimento.Get(x => x.Id > 0);
            string telefone;
            if (unidade is not null)
            {
                // Strips the mask, then picks the layout by digit count. 11987654321 has 11 digits
                // and becomes "(11) 98765-4321". 1134567890 has 10 digits and becomes "(11)
                // 3456-7890".
                telefone = unidade.Telefone.RemoveMask();
                telefone = telefone?.Length > 10
                    ? String.Format("{0:(##) #####-####}", Convert.ToInt64(telefone))
                    : String.Format("{0:(##) ####-####}", Convert.ToInt64(telefone));
            }
            else
            {
                throw new ValidatorException("Dados da clínica são insuficientes.");
            }


            // When the appointment has no professional, the unit's name and email stand in for the
            // attendant in the calendar invite and subject.
            var nomeAtendente = agendamento.AgendaProfissional?.Profissional.Nome ?? unidade.Nome;
            var emailAtendente = agendamento.AgendaProfissional?.Profissional.Login ?? unidade.Email;

            var anexoEmail = new AnexoEmail();
            var urlApp = (await _serviceAppAuth.Get(AppSettings.Id)).UrlApp;
            var emailRemetente = unidade.Email;
            // The beneficiary is the only direct recipient. The unit's own email gets a blind copy
            // only when it is not blank, and the Cc list stays empty.
            var paraEnvio = new List<string>() {agendamento.Beneficiario.Email};
            var cc = new List<string>();
            var cco = new List<string>();
            if(!string.IsNullOrWhiteSpace(emailRemetente))
            {
                cco.Add(unidade.Email);
            }

            var assunto = string.Empty;
            var tags = new Dictionary<string, string>();

            // Only the two creation templates are built here. Any other template throws
            // ArgumentException before anything is sent.
            switch (tipoTemplate)
            {
                case TipoTemplate.AgendamentoCriado:
                case TipoTemplate.AgendamentoCriadoProfissional:
                    var builder = new StringBuilder();
                    // In .NET custom formats, T and Z are not specifiers, so they are copied
                    // literally. Together with ToUniversalTime, this yields the UTC basic form
                    // iCalendar uses, such as a date, then T, then hours, minutes and seconds,
                    // then Z.
                    string dateFormat = "yyyyMMddTHHmmssZ";
                    string dateStamp = DateTime.Now.ToUniversalTime().ToString(dateFormat);
                    // Builds a single VEVENT in iCalendar text. DTSTART and DTEND come from the
                    // appointment's start and end converted to UTC, and DTSTAMP, CREATED and
                    // LAST-MODIFIED share one stamp taken at send time.
                    builder.AppendLine("BEGIN:VCALENDAR");
                    builder.AppendLine("PRODID:-//Compnay Inc//Product Application//EN");
                    builder.AppendLine("VERSION:2.0");
                    builder.AppendLine("METHOD:PUBLISH");
                    builder.AppendLine("BEGIN:VEVENT");
                    builder.AppendLine("DTSTART:" + agendamento.Inicio.ToUniversalTime().ToString(dateFormat));
                    builder.AppendLine("DTEND:" + agendamento.Fim.ToUniversalTime().ToString(dateFormat));
                    builder.AppendLine("DTSTAMP:" + dateStamp);
                    // A fresh GUID per email means each send produces a distinct calendar event
                    // rather than updating an earlier one.
                    builder.AppendLine("UID:" + Guid.NewGuid());
                    builder.AppendLine("CREATED:" + dateStamp);
                    // X-ALT-DESC carries an HTML description for calendar clients that render it.
                    // It uses local date and time formats, unlike the UTC DTSTART and DTEND.
                    builder.AppendLine( "X-ALT-DESC;FMTTYPE=text/html:<p style='line-height:180%;'> Caro(a) cliente <strong>" + agendamento.Beneficiario.Nome + " </strong>, seu agendamento com Profissional/Médico  <strong>" + nomeAtendente + " </strong>para  <strong>" +agendamento.Inicio.ToString("dd/MM/yyyy") + " </strong> às  <strong>" +agendamento.Inicio.ToString("HH:mm") + " </strong> foi confirmado.</br></br>Em caso de dúvidas, entre em contato conosco " +telefone+ "</p>");
                    builder.AppendLine("LAST-MODIFIED:" + dateStamp);
                    builder.AppendLine("SEQUENCE:0");
                    builder.AppendLine("ORGANIZER;CN=' " + nomeAtendente + "':mailto:" + emailAtendente);
                    builder.AppendLine("STATUS:CONFIRMED");
                    builder.AppendLine("SUMMARY:Você tem consulta no dia " + agendamento.Inicio.ToString("dd/MM/yyyy"));
                    builder.AppendLine("TRANSP:OPAQUE");
                    builder.AppendLine("END:VEVENT");
                    builder.AppendLine("END:VCALENDAR");
                    // The calendar text is encoded as UTF-8 and attached as an .ics file, so the
                    // recipient can add the appointment to a calendar.
                    var fileval = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(builder.ToString()));
                     anexoEmail = new Pelnerex.SharedKernel.Domain.Model.Dtos.AnexoEmail() { File = fileval.ToArray(), FileName = "add_lembrete_na_agenda.ics" };
                    // AgendamentoCriado gets a "new appointment" subject.
                    // AgendamentoCriadoProfissional gets a "confirmed" subject. Both name the
                    // attendant.
                    assunto = tipoTemplate == TipoTemplate.AgendamentoCriado ? "Novo Agendamento de Consulta com o(a) Profissional " + nomeAtendente : "Agendamento de Consulta Confirmado com o (a) Profissional " + nomeAtendente;
                    // The placeholders are filled in by the email template on the proxy side. As
                    // written, the date value carries a trailing space and the hour value a
                    // leading space.
                    tags = new Dictionary<string, string>
                    {
                            { "{urlApp}", urlApp },
                            { "{nomeBeneficiario}", agendamento.Beneficiario.Nome },
                            { "{nomeProfissional}", nomeAtendente },
                            { "{diaInicio}", $"{agendamento.Inicio:dd/MM/yyyy} " },
                            { "{horaInicio}", $" {agendamento.Inicio:HH:mm}" },
                            { "{telefoneClinica}", telefone }
                    };
                    break;
                default: throw new ArgumentException();
            }

            // Merges the application's default tags into the template tags before sending.
            tags = AppSettings.NewTagsWhithDefault(tags);

            // EntidadeId and EntidadeNome ("Agenda") tie the sent email back to this appointment
            // record, and list fields are joined with semicolons.
            var email = new ExternalTools.Domain.Model.Entities.Email
            {
                Anexos = new List<AnexoEmail>() {anexoEmail},

                Cc = string.Join(";", cc),
                Bcc = string.Join(";", cco),
                EntidadeId = agendamento.Id,
                EntidadeNome = agendamento.GetType().Name,
                Destino = string.Join(";", paraEnvio),
                TipoTemplate = tipoTemplate,
                Remetente = unidade.Nome,
                Assunto = assunto,
                Tags = tags
            };
            // Serializes the email, sends it through the proxy, and replaces the local object with
            // the proxy's response so its status and error can be read.
            email = TextJsonHelper.ToObject<ExternalTools.Domain.Model.Entities.Email>(await _proxyEmail.Send(tokenString, AppSettings, TextJsonHelper.ToString(email)));

            // Success requires a status that is neither Error nor the enum's zero value, so an
            // unset status counts as a failure and the proxy's Erro text is returned.
            if (email.StatusEmail != StatusEmail.Error && email.StatusEmail != 0)
            {
                return new MessageDto("Email enviado com sucesso!", StatusMessage.Sucesso);
            }
            return new MessageDto("Falha ao enviar email: " + email.Erro, StatusMessage.Error);
        }

        /// <summary>
        /// Inserts an appointment with everything it implies in one transaction. That includes a
        /// new beneficiary, the agreement link, the originating scheduling request and any
        /// recurring copies, each with its audit log. Any exception rolls back the whole set.
        /// </summary>
        public override async Task Insert(Agenda entidade)
        {
            entidade.AddInverseReferences();

            // Every repository below comes from this one session, so all writes share the
            // transaction started inside the try.
            using var session = HelperRepository.OpenSession(Connection);

                var repo = session.GetRepository<Agenda>();
                var repoLog = session.GetRepository<LogEntidade>();
                var repoSolicitacaoAgendamento = session.GetRepository<SolicitacaoAgendamento>();
                var repoBeneficiario = session.GetRepository<Beneficiario>();

                try
                {
                    session.StartTransaction();

                    // An appointment inserted without a status starts as Marcado.
                    if (entidade.StatusAgendamento == null)
                    {
                        entidade.StatusAgendamento = StatusAgendamento.Marcado;
                    }

                    // A beneficiary with Id 0 is new. It is validated by its own service's
                    // validator and inserted first, so the appointment can reference it.
                    if (entidade.Beneficiario != null && entidade.Beneficiario.Id == 0)
                    {
                         var valBeneficiario = await _serviceBeneficiario.Validator.Validate(entidade.Beneficiario, ValidationTypes.Insert);
                        if (!valBeneficiario.IsValid)
                            throw new ValidatorException(valBeneficiario.Errors);
                        await repoBeneficiario.Insert(entidade.Beneficiario);
                        var logBeneficiario = GeraLog(entidade.Beneficiario, Token?.Login, TipoLog.Inclusao);
                        if (logBeneficiario is not null)
                            await repoLog.Insert(logBeneficiario);
                    }

                    // For a Consulta, a chosen agreement is matched to the beneficiary's agreement
                    // link, and the link may end up null if the beneficiary lacks it. With no
                    // agreement chosen, the beneficiary's Particular link is used. If there is
                    // none, both Convenio and BeneficiarioConvenio become null.
                    if (entidade.TipoAgenda == TipoAgenda.Consulta)
                    {
                        if (!entidade.Convenio.IsNullOrDefault())
                        {
                            entidade.BeneficiarioConvenio = entidade.Beneficiario.Convenios.FirstOrDefault(x => x.Convenio.Id == entidade.Convenio.Id);
                        }
                        else
                        {
                            var beneficiarioConvenio = entidade.Beneficiario.Convenios.FirstOrDefault(x => x.Convenio.TipoConvenio == TipoConvenio.Particular);
                            entidade.Convenio = beneficiarioConvenio?.Convenio;
                            entidade.BeneficiarioConvenio = beneficiarioConvenio;
                        }
                    }

                    // When the appointment comes from a scheduling request, that request is
                    // flagged Agendado and logged in the same transaction. A rollback later
                    // therefore also undoes the flag.
                    if (entidade.SolicitacaoAgendamentoId is not null)
                    {
                        var solicitacao = await repoSolicitacaoAgendamento.Get(entidade.SolicitacaoAgendamentoId.Value);
                        solicitacao.Agendado = true;

                        await repoSolicitacaoAgendamento.Update(solicitacao);
                        var logSolicitar = GeraLog(solicitacao, Token?.Login, TipoLog.Alteracao);
                        if (logSolicitar is not null)
                            await repoLog.Insert(logSolicitar);

                        solicitacao = null;
                    }

                    // Validation runs only after the defaults and agreement links above are set,
                    // so it checks the final values.
                    var validacao = await GetValidator().Validate(entidade, ValidationTypes.Insert);
                    if (!validacao.IsValid)
                        throw new ValidatorException(validacao.Errors);
                
                    await repo.Insert(entidade);

                    // GeraLog may return null, and a log row is written only when it returns one.
                    var log = GeraLog(entidade, Token?.Login, TipoLog.Inclusao);
                    if (log is not null)
                        await repoLog.Insert(log);

                    // Creates QuantidadeRepeticao extra appointments. For example, 3 gives the
                    // original plus three copies. Each copy is cloned from the previous copy, so
                    // dates advance step by step, and SetInicioAndFimByTipoRepeticao receives the
                    // original's day of month.
                    if (!entidade.TipoRepeticaoAgendamento.IsNullOrDefault())
                    {
                        var repeticoes = new Agenda(entidade);
                        for (var i = 1; i <= entidade.QuantidadeRepeticao; i++)
                        {
                            repeticoes = repeticoes.Clone<Agenda>();
                            repeticoes.SetInicioAndFimByTipoRepeticao(entidade.Inicio.Day);
                            // Pushes start and end forward one day at a time until the schedule's
                            // UsuarioClinicAgenda accepts the weekday. The .NET DayOfWeek value is
                            // cast to DiaSemana for that check.
                            while (!repeticoes.UsuarioClinicAgenda.IsValidDay((DiaSemana)repeticoes.Inicio.DayOfWeek)) {
                                repeticoes.Inicio = repeticoes.Inicio.AddDays(1);
                                repeticoes.Fim = repeticoes.Fim.AddDays(1);
                            }
                            // Each copy is validated and inserted on its own. The first invalid
                            // copy throws and rolls back the original too.
                            validacao = await GetValidator().Validate(repeticoes, ValidationTypes.Insert);
                            if (!validacao.IsValid)
                                throw new ValidatorException(validacao.Errors);
                            await repo.Insert(repeticoes);
                            var logRepeticoes = GeraLog(repeticoes, Token?.Login, TipoLog.Inclusao);
                            if (logRepeticoes is not null)
                                await repoLog.Insert(logRepeticoes);
                        }

                        // The original's own Id, known only after its insert, becomes its
                        // AgendaOrigemId. Update and Delete use this value to find later
                        // appointments of the same series.
                        entidade.AgendaOrigemId = entidade.Id;
                        await repo.Update(entidade);
                        repeticoes = null;
                    }

                    session.CommitTransaction();
                }
                catch (ValidatorException ex)
                {
                    session.RollBackTransaction();

                    throw;
                }
                catch (Exception ex)
                {
                    session.RollBackTransaction();
                    throw;
                }
            
        }

        /// <summary>
        /// Asks the video call service to notify one participant about the call. It returns an
        /// error message without calling the proxy when the participant has no contact channel.
        /// </summary>
        public async Task<MessageDto> NotificarLinkTeleconsulta(Pelnerex.ExternalTools.Domain.Model.Entities.VideoCallUser videoCallUser, long videoCallId)
        {
            if (videoCallUser.TipoNotificacao == TipoNotificacao.None)
                return new MessageDto("Participante não possui contatos para serem notificados", StatusMessage.Erro);

            var appAuth = await _serviceAppAuth.Get(AppSettings.Id);

            var tags = AppSettings.NewTagsWhithDefault(new Dictionary<string, string>
            {
                { "{urlApp}", appAuth.UrlApp }
            });
            tags = AppSettings.NewTagsWhithDefault(tags);
            // A token string is generated from the current Token and the application secret for
            // each proxy call. The other proxy callers in this class do the same.
            var token = _tokenGenerator.GerarTokenString(Token, AppSettings.Secret);
            await _proxyVideoCall.PutNotificarUsuario(token, AppSettings, videoCallId, videoCallUser.Id, tags);
            return new MessageDto("entities.statusNotificacao.send", StatusMessage.Sucesso);
        }



        /// <summary>
        /// Creates a teleconsultation for the appointment. The call is registered with the
        /// appointment's start, its Id and the entity name "Agenda", plus a callback URL built from
        /// this API's VideoCall/UpdateAgenda path. The returned call Id is stored as TeleconsultaId
        /// through Update.
        /// </summary>
        public async Task<VideoCall> CreateTeleconsulta(Agenda entidade)
        {
            var videoCall = new VideoCall("Teleconsulta", entidade.Inicio, entidade.Id, "Agenda", null, AppSettings.UrlApi + AppSettings.GetPathApi("VideoCall/UpdateAgenda"));

            if (entidade.AgendaProfissional is not null)
            {
                // Reloads the professional's agenda so the Profissional name and login are
                // available. The professional joins as Atendente with no notification.
                entidade.AgendaProfissional = await _serviceAgendaProfissional.Get(entidade.AgendaProfissional.Id);
                videoCall.Users.Add(
                    new VideoCallUser()
                    {
                        TipoVideoCallUser = TipoVideoCallUser.Atendente,
                        TipoNotificacao = TipoNotificacao.None,
                        Nome = entidade.AgendaProfissional.Profissional.Nome,
                        Email = entidade.AgendaProfissional.Profissional.Login,
                    }
                );
            }

            // The patient's notification channel follows the available contacts. Mobile plus email
            // gives WhatsAppEEmail, only mobile gives WhatsApp, only email gives Email, and
            // neither leaves None.
            var tipoNotificacao = TipoNotificacao.None;
            if (!string.IsNullOrWhiteSpace(entidade.Beneficiario.TelefoneCelular) && !string.IsNullOrWhiteSpace(entidade.Beneficiario.Email))
                tipoNotificacao = TipoNotificacao.WhatsAppEEmail;
            else if (!string.IsNullOrWhiteSpace(entidade.Beneficiario.TelefoneCelular))
                tipoNotificacao = TipoNotificacao.WhatsApp;
            else if (!string.IsNullOrWhiteSpace(entidade.Beneficiario.Email))
                tipoNotificacao = TipoNotificacao.Email;
            var paciente = new VideoCallUser()
            {
                TipoVideoCallUser = TipoVideoCallUser.Paciente,

                Nome = entidade.Beneficiario.Nome,
                TelefoneCelular = entidade.Beneficiario.TelefoneCelular,
                Email = entidade.Beneficiario.Email,

                TipoNotificacao = tipoNotificacao,
            };
            videoCall.Users.Add(paciente);
            // The logged-in user joins as a silent Participante unless their login matches the
            // professional already added as Atendente. With no professional, the comparison is
            // against null.
            var usuarioAuth = await _serviceUsuarioAuth.Get(x => x.Id == Token.UsuarioAuthId);
            if (usuarioAuth is not null)
            {
                if (usuarioAuth.Login != entidade.AgendaProfissional?.Profissional.Login)
                {
                    var participante = new VideoCallUser()
                    {
                        TipoVideoCallUser = TipoVideoCallUser.Participante,
                        Nome = usuarioAuth.Nome,
                        Email = usuarioAuth.Login,
                        TipoNotificacao = TipoNotificacao.None,
                    };
                    videoCall.Users.Add(participante);
                }
            }


            var token = _tokenGenerator.GerarTokenString(Token, AppSettings.Secret);
            // The proxy's response replaces the local object, so the returned call carries the Id
            // assigned by the video call service.
            videoCall = TextJsonHelper.ToObject<VideoCall>(await _proxyVideoCall.Create(token, AppSettings, TextJsonHelper.ToString(videoCall)));

            entidade.TeleconsultaId = videoCall.Id;

            // Saves TeleconsultaId through the full Update. Update only pushes a new date to the
            // call when the start time differs from the stored one.
            await Update(entidade);

            return videoCall;
        }

        /// <summary>
        /// Updates an appointment in one transaction. It first syncs the linked Atendimento, then
        /// spreads a status change to later appointments of the series, then validates and saves
        /// the appointment. After the commit, a changed start time is pushed to its
        /// teleconsultation.
        /// </summary>
        public override async Task Update(Agenda entity)
        {
            entity.AddInverseReferences();

            using var session = HelperRepository.OpenSession(Connection);

                var repo = session.GetRepository<Agenda>();
                var repoLog = session.GetRepository<LogEntidade>();
                var repoAtendimento = session.GetRepository<Atendimento>();


                ValidatorResult? validacao;

                try
                {
                    session.StartTransaction();

                    // A linked attendance mirrors the appointment. It takes the agreement, the
                    // agreement link and the date, and the exam goes on its first exam entry. It
                    // is marked Finalizado exactly when the appointment's status is Finalizado.
                    if (!entity.AtendimentoId.IsNullOrDefault())
                    {
                        var atendimento = await repoAtendimento.Get(entity.AtendimentoId.Value);
                        atendimento.Convenio = entity.Convenio;
                        atendimento.BeneficiarioConvenio = entity.BeneficiarioConvenio;
                        atendimento.DataAtendimento = entity.Inicio;
                        atendimento.Exames.FirstOrDefault().Exame = entity.Exame;
                        atendimento.Finalizado = entity.StatusAgendamento == StatusAgendamento.Finalizado;

                        validacao = await _serviceAtendimento.Validator.Validate(atendimento, ValidationTypes.Update);
                        if (!validacao.IsValid)
                            throw new ValidatorException(validacao.Errors);

                        await repoAtendimento.Update(atendimento);

                        var log = GeraLog(atendimento, Token?.Login, TipoLog.Alteracao);
                        if (log is not null)
                            await repoLog.Insert(log);
                    }
                    // The stored status is read before saving to detect a change. Only then are
                    // appointments of the same series with a later start updated.
                    if (!entity.AgendaOrigemId.IsNullOrDefault())
                    {
                        var statusAgendaAtual = (await repo.Get(x => x.Id == entity.Id)).StatusAgendamento;
                        if (statusAgendaAtual != entity.StatusAgendamento)
                        {
                            var agendaRepeticao = await repo.GetAll(x => x.AgendaOrigemId == entity.AgendaOrigemId && x.Inicio > entity.Inicio);
                            foreach (var agendaRepetida in agendaRepeticao)
                            {
                                // Later appointments follow a professional cancellation. Any other
                                // new status resets them to Marcado. For example, confirming one
                                // appointment leaves the later ones Marcado.
                                agendaRepetida.StatusAgendamento =
                                    entity.StatusAgendamento == StatusAgendamento.CanceladoProfissional
                                        ? StatusAgendamento.CanceladoProfissional
                                        : StatusAgendamento.Marcado;
                                validacao = await Validator.Validate(agendaRepetida, ValidationTypes.Update);
                                if (!validacao.IsValid)
                                    throw new ValidatorException(validacao.Errors);
                                await repo.Update(agendaRepetida);

                                var log = GeraLog(agendaRepetida, Token?.Login, TipoLog.Alteracao);
                                if (log is not null)
                                    await repoLog.Insert(log);
                            }
                        }
                    }

                    // DataAlteracao is stamped before validation, so the validator sees the new
                    // timestamp.
                    entity.DataAlteracao = DateTime.Now;
                    validacao = await Validator.Validate(entity, ValidationTypes.Update);
                    if (!validacao.IsValid)
                        throw new ValidatorException(validacao.Errors);

                    // The previous version is loaded only when a teleconsultation exists.
                    // Otherwise the empty Agenda is never compared, because the sync below also
                    // requires TeleconsultaId.
                    var oldAgenda = new Agenda();
                    if (entity.TeleconsultaId.HasValue)
                    {
                        oldAgenda = await Get(entity.Id);
                    }
                    await repo.Update(entity);

                    var logAgenda = GeraLog(entity, Token?.Login, TipoLog.Alteracao);
                    if (logAgenda is not null)
                        await repoLog.Insert(logAgenda);

                    // The video call date is changed only after the commit, so it follows a saved
                    // appointment. It happens only when the start time differs from the previously
                    // stored one.
                    session.CommitTransaction();
                    if (entity.TeleconsultaId.HasValue && oldAgenda.Inicio != entity.Inicio)
                    {
                        var tokenString = _tokenGenerator.GerarTokenString(Token, AppSettings.Secret);
                        var videoCall = TextJsonHelper.ToObject<VideoCall>(await _proxyVideoCall.Get(tokenString, AppSettings, entity.TeleconsultaId.Value));
                        videoCall.DataAgendamento = entity.Inicio;
                        _proxyVideoCall.Put(tokenString, AppSettings, videoCall.Id, TextJsonHelper.ToString(videoCall));
                    }
                }
                catch (Exception ex)
                {
                    session.RollBackTransaction();
                    throw;
                }
            
        }

        /// <summary>
        /// Loads the appointment by Id and delegates to the overload that picks the template.
        /// </summary>
        public async Task<List<MessageDto>> NotificarAgendamento(long agendaId)
        {
            var agendamento = await Get(agendaId);
            return await NotificarAgendamento(agendamento);
        }
        public async Task<List<MessageDto>> NotificarAgendamento(Agenda agendamento)
        {
            // Marcado, Remarcado and Confirmado all use the AgendamentoCriado template. Any other
            // status throws ArgumentOutOfRangeException.
            switch (agendamento.StatusAgendamento)
            {
                case StatusAgendamento.Marcado:
                case StatusAgendamento.Remarcado: return await Notificar(agendamento, TipoTemplate.AgendamentoCriado);
                case StatusAgendamento.Confirmado: return await Notificar(agendamento, TipoTemplate.AgendamentoCriado);
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Sends the email first, then the SMS, and collects their messages. The list is empty when
        /// neither channel is allowed.
        /// </summary>
        private async Task<List<MessageDto>> Notificar(Agenda agendamento, TipoTemplate tipoTemplate)
        {
            var contratoAuth = await _serviceContratoAuth.Get(Token.ContratoAuthId);

            // SMS needs both the beneficiary's permission and SmsHabilitado on the caller's
            // contract. Email only needs the beneficiary's permission.
            var podeNotificarSms = agendamento.Beneficiario.PodeNotificarSms() && contratoAuth.SmsHabilitado;
            var podeNotificarEmail = agendamento.Beneficiario.PodeNotificarEmail();

            var messages = new List<MessageDto>();
            var token = _tokenGenerator.GerarTokenString(Token, AppSettings.Secret);

            if (podeNotificarEmail)
            {
                // Exceptions from EnviarEmail, such as missing clinic data, propagate to the
                // caller. EnviarSms turns its failures into messages instead.
                var message = await EnviarEmail(agendamento, tipoTemplate, token);
                messages.Add(message);
            }


            if (podeNotificarSms)
            {
                var messagesSms = await EnviarSms(agendamento, tipoTemplate, token);
                messages.AddRange(messagesSms);
            }

            return messages;
        }


        /// <summary>
        /// Sends the appointment SMS through the proxy. It always returns a list of messages rather
        /// than throwing for failures raised inside its try block.
        /// </summary>
        public async Task<List<MessageDto>> EnviarSms(Agenda agendamento, TipoTemplate tipoTemplate, string tokenString)
        {
            var messages = new List<MessageDto>();

            var unidade = await _serviceUnidadeAtendimento.Get(x => x.Id > 0);

            // Keeps names short for the SMS. A patient name over 20 characters becomes its first
            // 17 plus "...", so a 25-character name ends up 20 long. The clinic name is cut to 15
            // plus "..." once it exceeds 18.
            var nomePaciente = agendamento.Beneficiario.Nome.Length > 20
                ? $"{agendamento.Beneficiario.Nome.Truncate(17)}..."
                : agendamento.Beneficiario.Nome;

            var nomeClinica = unidade.Nome.Length > 18 ? $"{unidade.Nome.Truncate(15)}..." : unidade.Nome;

            // The professional's name, or the unit's name when there is no professional, passes
            // through Truncate(20) with no ellipsis added.
            var nomeProfissional = agendamento.AgendaProfissional
                ?.Profissional.Nome.Truncate(20) ?? unidade.Nome.Truncate(20);

            var sms = new ExternalTools.Domain.Model.Entities.Sms()
            {
                NumeroDestino = agendamento.Beneficiario.TelefoneCelular,
                EntidadeId = agendamento.Id,
                EntidadeNome = agendamento.GetType().Name,
                Tags = new Dictionary<string, string>()
                {
                    {"{nomePaciente}", nomePaciente},
                    {"{nomeProfissional}", nomeProfissional},
                    {"{horarioAgendamento}", agendamento.Inicio.ToString("dd/MM/yy") + " as " + agendamento.Inicio.ToShortTimeString()},
                },
                TipoTemplate = tipoTemplate,
                Origem = nomeClinica,
            };

            try
            {
                sms = TextJsonHelper.ToObject<ExternalTools.Domain.Model.Entities.Sms>(await _proxySms.Send(tokenString, AppSettings, TextJsonHelper.ToString(sms)));
                // Any status other than Error or NaoEnviado counts as sent. On failure, the
                // proxy's Detalhe text goes into the message.
                if (sms.StatusSms is not StatusSms.Error and not StatusSms.NaoEnviado)
                {
                    messages.Add(new MessageDto("SMS enviado com sucesso!", StatusMessage.Sucesso));
                }
                else
                {
                    messages.Add(new MessageDto("Erro ao enviar SMS: " + sms.Detalhe, StatusMessage.Error));
                }
                return messages;
            }
            catch (ValidatorException ex)
            {
                foreach (var error in ex.Errors)
                    messages.Add(new MessageDto(error.ErrorMessage, StatusMessage.Error));
                return messages;
            }
            catch (Exception all)
            {
                messages.Add(new MessageDto(all.Message, StatusMessage.Error));

                return messages;
            }
        }

        /// <summary>
        /// Deletes an appointment in one transaction. If it belongs to a series, all later
        /// appointments of that series are deleted too, each with its linked attendance and logs.
        /// </summary>
        public override async Task Delete(long id)
        {
            using var session = HelperRepository.OpenSession(Connection);

                var repo = session.GetRepository<Agenda>();
                var repoLog = session.GetRepository<LogEntidade>();
                var repoAtendimento = session.GetRepository<Atendimento>();

                try
                {
                    session.StartTransaction();

                    var agendas = new List<Agenda>();
                    var entity = await repo.Get(id);
                    agendas.Add(entity);

                    if (!entity.AgendaOrigemId.IsNullOrDefault())
                    {
                        // Only appointments of the same series that start after this one are
                        // added, so earlier ones stay.
                        var agendasRepetidas = await repo.GetAll(x => x.AgendaOrigemId == entity.AgendaOrigemId && x.Inicio > entity.Inicio);
                        foreach (var agendaRepetida in agendasRepetidas)
                        {
                            agendas.Add(agendaRepetida);
                        }
                    }

                    foreach (var agenda in agendas)
                    {
                        var validacao = await Validator.Validate(agenda, ValidationTypes.Delete);
                        if (!validacao.IsValid)
                            throw new ValidatorException(validacao.Errors);

                        await repo.Delete(agenda);

                        var log = GeraLog(agenda, Token?.Login, TipoLog.Exclusao);
                        if (log is not null)
                            await repoLog.Insert(log);

                        // A null AtendimentoId compares false here, so only a positive Id leads to
                        // the attendance being validated for deletion, deleted and logged.
                        if (agenda.AtendimentoId > 0)
                        {
                            var atendimento = await repoAtendimento.Get(agenda.AtendimentoId.Value);

                            validacao = await _serviceAtendimento.Validator.Validate(atendimento, ValidationTypes.Delete);
                            if (!validacao.IsValid)
                                throw new ValidatorException(validacao.Errors);
                            await repoAtendimento.Delete(atendimento);

                            var logAtendimento = GeraLog(atendimento, Token?.Login, TipoLog.Exclusao);
                            if (logAtendimento is not null)
                                await repoLog.Insert(logAtendimento);
                        }

                    }

                    // After the commit, only the loaded appointment's teleconsultation is removed
                    // at the video call service.
                    session.CommitTransaction();
                    if (entity.TeleconsultaId.HasValue)
                    {
                        var tokenString = _tokenGenerator.GerarTokenString(Token, AppSettings.Secret);
                        _proxyVideoCall.Delete(tokenString, AppSettings, entity.TeleconsultaId.Value);
                    }
                }
                catch (Exception ex)
                {
                    session.RollBackTransaction();
                    throw;
                }
            
        }

        /// <summary>
        /// Passes the caller's token to the base service, the validator's helper services and this
        /// service's own helpers, so they all use the same connection. It then reassigns Validator
        /// to the configured validator.
        /// </summary>
        public override void SetConnection(Token token)
        {
            base.SetConnection(token);
            _validatorAgenda.ServiceAtendimento.SetConnection(token);
            _validatorAgenda.ServiceBeneficiario.SetConnection(token);
            _validatorAgenda.ServiceBeneficiarioConvenio.SetConnection(token);
            _validatorAgenda.ServiceUnidadeAtendimento.SetConnection(token);
            _validatorAgenda.ServiceUsuarioClinicAgenda.SetConnection(token);
            Validator = _validatorAgenda;

            _serviceAtendimento.SetConnection(token);
            _serviceBeneficiario.SetConnection(token);
            _serviceUnidadeAtendimento.SetConnection(token);
            _serviceUsuarioClinic.SetConnection(token);
            _serviceUnidadeAtendimento.SetConnection(token);
        }

        /// <summary>
        /// For users whose base profile is Profissional, the existing filter is wrapped in
        /// parentheses and ANDed with a restriction to appointments with no professional or with
        /// the user's own professional record. Other profiles get the query back unchanged.
        /// </summary>
        private async Task<string> ReturnODataQueryString(string odata)
        {
            var odataParts = new ODataParts(odata);

            var usuarioPerfilAuth = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();

            if (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase() == "Profissional")
            {
                if (!string.IsNullOrEmpty(odataParts.Filter))
                {
                    odataParts.Filter = "(" + odataParts.Filter + ") and ";
                }
                // With filter "statusAgendamento eq 1" and user Id 42, the result is
                // "(statusAgendamento eq 1) and (agendaProfissional eq null or
                // agendaProfissional/profissional/usuarioId eq 42)".
                odataParts.Filter += $"(agendaProfissional eq null or agendaProfissional/profissional/usuarioId eq {usuarioPerfilAuth.UsuarioAuth.Id})";


                odata = odataParts.ToQueryString();

            }

            return odata;
        }

        /// <summary>
        /// Marks a teleconsultation as started by the current user. It returns (null, null) when
        /// the appointment is not found. Otherwise it returns the appointment, now Finalizado, and
        /// the current user's entry in the call.
        /// </summary>
        public async Task<(Agenda?, VideoCallUser?)> PutTeleconsultaIniciada(long agendaId)
        {
            var agenda = await Get(agendaId);
            if (agenda == null)
                return (null, null);

            var tokenString = _tokenGenerator.GerarTokenString(Token, AppSettings.Secret);
            var json = await _proxyVideoCall.Get(tokenString, AppSettings, agenda.TeleconsultaId.Value);
            var teleconsulta = TextJsonHelper.ToObject<VideoCall>(json);

            // An appointment with no professional is assigned to the calling professional. The
            // code looks up their professional agenda on the same schedule and makes them the
            // call's Atendente.
            if (agenda.AgendaProfissional == null)
            {
                var usuarioPerfilAuth = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();
                if (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase() == "Profissional")
                {
                    var agendaProfissional = await _serviceAgendaProfissional.Get(x => x.UsuarioClinicAgenda.Id == agenda.UsuarioClinicAgenda.Id && x.Profissional.UsuarioId == Token.UsuarioAuthId);
                    agenda.AgendaProfissional = agendaProfissional;

                    // If the user is not in the call, a new entry is added. If they were only a
                    // Participante, the existing Atendente entry is removed so they become the
                    // only attendant.
                    var atendente = teleconsulta.GetAtendente(agendaProfissional.Profissional.Login);

                    if (atendente == null)
                    {
                        atendente = new VideoCallUser()
                        {
                            Email = agendaProfissional.Profissional.Login,
                            Nome = agendaProfissional.Profissional.Nome,
                        };
                        teleconsulta.Users.Add(atendente);
                    }
                    else if (atendente.TipoVideoCallUser == TipoVideoCallUser.Participante)
                    {
                        var participante = teleconsulta.Users.FirstOrDefault(x => x.TipoVideoCallUser == TipoVideoCallUser.Atendente);
                        if (participante != null) teleconsulta.Users.Remove(participante);
                    }

                    atendente.TipoVideoCallUser = TipoVideoCallUser.Atendente;

                    // Saves the changed call and re-reads it from the proxy response, so later
                    // lookups see the stored user list.
                    json = await _proxyVideoCall.Put(tokenString, AppSettings, teleconsulta.Id, TextJsonHelper.ToString(teleconsulta));
                    teleconsulta = TextJsonHelper.ToObject<VideoCall>(json);

                    atendente = teleconsulta.GetAtendente(agendaProfissional.Profissional.Login);
                }
            }

            var usuarioPerfilAuthAtual = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();

            // Whoever calls this is ensured an entry in the call. If none exists for their login,
            // they are added as a silent Participante and the call is saved again.
            var atendenteAtual = teleconsulta.GetAtendente(usuarioPerfilAuthAtual.UsuarioAuth.Login);
            if (atendenteAtual.IsNullOrDefault())
            {
                teleconsulta.Users.Add(new VideoCallUser()
                {
                    Nome = usuarioPerfilAuthAtual.UsuarioAuth.Nome,
                    Email = usuarioPerfilAuthAtual.UsuarioAuth.Login,
                    TipoVideoCallUser = TipoVideoCallUser.Participante,
                    TipoNotificacao = TipoNotificacao.None,
                });
                json = await _proxyVideoCall.Put(tokenString, AppSettings, teleconsulta.Id, TextJsonHelper.ToString(teleconsulta));
                teleconsulta = TextJsonHelper.ToObject<VideoCall>(json);
                atendenteAtual = teleconsulta.GetAtendente(usuarioPerfilAuthAtual.UsuarioAuth.Login);
            }

            // Starting the teleconsultation finalizes the appointment. The full Update also marks
            // a linked attendance as Finalizado.
            agenda.StatusAgendamento = StatusAgendamento.Finalizado;

            await Update(agenda);

            return (agenda, atendenteAtual);

        }

        /// <summary>
        /// Applies a video call's patient state to its appointment. It returns silently when the
        /// appointment or the Paciente user is missing.
        /// </summary>
        public async Task Update(VideoCall videoCall)
        {
            var agenda = await Get((long)videoCall.EntidadeId);

            var paciente = videoCall.Users.FirstOrDefault(x => x.TipoVideoCallUser == TipoVideoCallUser.Paciente);
            if (agenda is null || paciente is null)
                return;

            var updated = false;

            // The patient counts as online when Connected or Atraso. PacienteOnline changes only
            // when this differs.
            var statusOnline = paciente.Status == StatusVideoCallUser.Connected || paciente.Status == StatusVideoCallUser.Atraso;
            if (statusOnline != agenda.PacienteOnline)
            {
                updated = true;
                agenda.PacienteOnline = statusOnline;
            }

            // Accepted terms of use confirm the appointment, but only while it is still Marcado.
            if (paciente.TermoUso != null && paciente.TermoUso.Aceite && agenda.StatusAgendamento is StatusAgendamento.Marcado)
            {
                updated = true;
                agenda.StatusAgendamento = StatusAgendamento.Confirmado;
            }

            // Saves only when a field actually changed, and skips validation.
            if (updated)
            {
                await UpdateWithoutValidations(agenda);
            }
        }

        /// <summary>
        /// Saves the appointment without validation, series or attendance sync, or video call date
        /// sync. It only stamps DataAlteracao and writes the audit log in one transaction.
        /// </summary>
        public async Task UpdateWithoutValidations(Agenda entity)
         {
             entity.AddInverseReferences();

             using var session = HelperRepository.OpenSession(Connection);

                 var repo = session.GetRepository<Agenda>();
                 var repoLog = session.GetRepository<LogEntidade>();
                 

                 try
                 {
                     session.StartTransaction();

                     entity.DataAlteracao = DateTime.Now;

                     await repo.Update(entity);

                     var log = GeraLog(entity, Token?.Login, TipoLog.Alteracao);
                     if (log is not null)
                         await repoLog.Insert(log);

                     session.CommitTransaction();
                 }
                 catch (Exception ex)
                 {
                     session.RollBackTransaction();
                     // Any failure is rolled back and rethrown as a new ValidatorException
                     // carrying only the message, so the original exception type and stack are not
                     // kept.
                     throw new ValidatorException(ex.Message);
                 }
             
         }

    }
}
