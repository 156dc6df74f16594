/*
 * Manages consultation forms (GuiaConsulta) and their visits (Atendimento): it validates and saves
 * forms, creates them from a request, queries authorisation status, cancels and finalises visits,
 * and renders PDFs. A request is checked and turned into a new form, refused if a matching visit
 * already exists today, and attached as a return visit to an earlier form if it falls inside the
 * return window; otherwise it gets a new number and is saved. When the insurer has an integration,
 * that save is followed by the TISS exchange. Operations that talk to the insurer share one order:
 * take a new transaction sequence, call the TISS service, persist with Altera, then check the
 * integration service's messages. Every save here goes through the Inclui and Altera overrides, so
 * the schedule is refreshed after each successful write, and each method reports its outcome as a
 * bool plus texts in Mensagens.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Integracao;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoGuiaConsulta : ServicoCrud<GuiaConsulta>
    {
        /// <summary>
        /// Visits are read through this service; every operation keyed by an atendimento id starts
        /// by loading the visit and reaching its form through it.
        /// </summary>
        private readonly ServicoConsulta<Atendimento> _servicoAtendimento;
        private readonly ServicoAgenda _servicoAgenda;
        private readonly ServicoConsulta<PrestadorProfissional> _servicoPrestadorProfissional;
        private readonly ServicoConsulta<ProfissionalCbo> _servicoProfissionalCbo;
        private readonly ServicoConsulta<ContratadoConvenio> _servicoContratadoConvenio;
        private readonly ServicoConsulta<ContratadoProcedimento> _servicoContratadoProcedimento;

        private readonly ServicoConsulta<Beneficiario> _servicoBeneficiario;
        private readonly ServicoConsulta<BeneficiarioConvenio> _servicoBeneficiarioConvenio;


        /// <summary>
        /// Used only by PodeCancelar, which blocks cancellation while active SP/SADT forms point to
        /// this consultation form.
        /// </summary>
        private readonly ServicoGuiaSpSadt _servicoGuiaSpSadt;
        /// <summary>
        /// Source of the prestador form numbers, TISS transaction sequences and batch numbers; a
        /// new sequence is drawn before each insurer exchange.
        /// </summary>
        private readonly ServicoSequence _servicoSequence;
        /// <summary>
        /// Only its Mensagens is used: after each TISS call the integration result is judged by the
        /// errors in this collection.
        /// </summary>
        private readonly IServicoIntegracao _servicoIntegracao;
        private readonly IServicoIntegracaoTiss _servicoIntegracaoTiss;
        private readonly ServicoCrud<XmlGuiaConsulta> _servicoXmlGuiaConsulta;
        private readonly IServicoPdf _servicoPdf;
        private readonly ServicoUsuarioMed _servicoUsuarioMed;

        /// <summary>
        /// Every dependency is kept in a field except servicoProcedimentoSolicitado, which is
        /// accepted but not stored.
        /// </summary>
        public ServicoGuiaConsulta(IRepositorioHelper repositorioHelper,
            ServicoConsulta<Atendimento> servicoAtendimento,
            ServicoAgenda servicoAgenda,
            ServicoConsulta<PrestadorProfissional> servicoPrestadorProfissional,
            ServicoConsulta<ProfissionalCbo> servicoProfissionalCbo,
            ServicoConsulta<ContratadoConvenio> servicoContratadoConvenio,
            ServicoConsulta<ContratadoProcedimento> servicoContratadoProcedimento,
            ServicoConsulta<Beneficiario> servicoBeneficiario,
            ServicoConsulta<BeneficiarioConvenio> servicoBeneficiarioConvenio,
            ServicoGuiaSpSadt servicoGuiaSpSadt, ServicoSequence servicoSequence,
            IServicoIntegracao servicoIntegracao,
            IServicoIntegracaoTiss servicoIntegracaoTiss,
            ServicoCrud<XmlGuiaConsulta> servicoXmlGuiaConsulta,
            IServicoPdf servicoPdf,
            ServicoUsuarioMed servicoUsuarioMed,
            ServicoProcedimentoSolicitado servicoProcedimentoSolicitado) : base(repositorioHelper)
        {
            _servicoAtendimento = servicoAtendimento;
            _servicoAgenda = servicoAgenda;
            _servicoPrestadorProfissional = servicoPrestadorProfissional;
            _servicoProfissionalCbo = servicoProfissionalCbo;
            _servicoContratadoConvenio = servicoContratadoConvenio;
            _servicoContratadoProcedimento = servicoContratadoProcedimento;

            _servicoBeneficiario = servicoBeneficiario;
            _servicoBeneficiarioConvenio = servicoBeneficiarioConvenio;

            _servicoGuiaSpSadt = servicoGuiaSpSadt;
            _servicoSequence = servicoSequence;
            _servicoIntegracao = servicoIntegracao;
            _servicoIntegracaoTiss = servicoIntegracaoTiss;
            _servicoXmlGuiaConsulta = servicoXmlGuiaConsulta;
            _servicoPdf = servicoPdf;
            _servicoUsuarioMed = servicoUsuarioMed;
        }

        /// <summary>
        /// Runs both uniqueness checks even after the first fails, so both messages can be reported
        /// together; each message is keyed by the property name passed through
        /// FromPascalToCamelCase.
        /// </summary>
        public override bool Valida(GuiaConsulta entidade)
        {
            var retorno = true;

            // The prestador number must be unique across all forms; excluding the entity's own Id
            // lets an edit keep the number it already has.
            if (Consulta(x => x.NumeroGuiaPrestador == entidade.NumeroGuiaPrestador && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.NumeroGuiaPrestador).FromPascalToCamelCase(), "Nº da guia no Prestador já cadastrado!");
                retorno = false;
            }

            // The operator number is optional; when present it only has to be unique within the
            // same insurer, so two insurers may issue the same number.
            if (!string.IsNullOrWhiteSpace(entidade.NumeroGuiaOperadora))
            {
                if (Consulta(x => x.NumeroGuiaOperadora == entidade.NumeroGuiaOperadora && x.BeneficiarioConvenio.Convenio.Id == entidade.BeneficiarioConvenio.Convenio.Id && x.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.NumeroGuiaOperadora).FromPascalToCamelCase(), "Nº da Guia na Operadora já cadastrado!");
                    retorno = false;
                }
            }

            return retorno;
        }

        /// <summary>
        /// The schedule is refreshed only after the base save succeeds; a failed save leaves it
        /// untouched.
        /// </summary>
        public override bool Inclui(GuiaConsulta entidade, string loginUsuario)
        {
            var retorno = base.Inclui(entidade, loginUsuario);

            if (retorno)
            {
                _servicoAgenda.AtualizaAgenda(entidade, loginUsuario);
            }

            return retorno;
        }

        /// <summary>
        /// Every Altera call in this class resolves to this override, so each successful update
        /// also runs AtualizaAgenda, for example twice in FinalizarAtendimento.
        /// </summary>
        public override bool Altera(GuiaConsulta entidade, string loginUsuario)
        {
            var retorno = base.Altera(entidade, loginUsuario);

            if (retorno)
            {
                _servicoAgenda.AtualizaAgenda(entidade, loginUsuario);
            }

            return retorno;
        }

        /// <summary>
        /// A match needs the same contractor, executing professional, specialty, beneficiary and
        /// insurer, a visit dated today and an active form; any match blocks a new request and adds
        /// a message.
        /// </summary>
        public bool ExisteAtendimentoNoDia(GuiaConsulta entidade)
        {
            var guiaConsultas = _servicoAtendimento.Consulta(
                x => x.GuiaConsulta.ContratadoConvenio.Contratado.Id == entidade.ContratadoConvenio.Contratado.Id
                     && x.GuiaConsulta.ProfissionalExecutante.Id == entidade.ProfissionalExecutante.Id
                     && x.GuiaConsulta.CboProfissionalExecutante.Id == entidade.CboProfissionalExecutante.Id
                     && x.GuiaConsulta.Beneficiario.Id == entidade.Beneficiario.Id
                     && x.GuiaConsulta.ContratadoConvenio.Convenio.Id == entidade.ContratadoConvenio.Convenio.Id
                     && x.DataAtendimento.Date == DateTime.Now.Date
                     && x.GuiaConsulta.StatusGuia.Ativa);

            if (guiaConsultas.Count > 0)
            {
                Mensagens.Add(new Exception("Guia de Consulta já existe na data de hoje!"), System.Net.HttpStatusCode.InternalServerError);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks back from today by the contract's return period and returns the first earlier
        /// original visit that matches; that visit's form is passed out so the new visit can be
        /// added to it. Example: with RetornoDias 30, periodo is midnight thirty days ago, so a
        /// visit at 10:00 on that day or any later visit matches, while one thirty-one days ago
        /// does not.
        /// </summary>
        public bool EstaNoPeriodoDeRetorno(GuiaConsulta entidade, out GuiaConsulta guiaConsultaRetorno)
        {
            guiaConsultaRetorno = null;
            var dataAtual = DateTime.Today;

            // Prenatal consultations use the separate prenatal period when IsNullOrDefault reports
            // it as set; otherwise, and for every other type, RetornoDias applies.
            var periodo = entidade.TipoConsulta == TipoConsulta.PreNatal && !entidade.ContratadoConvenio.RetornoDiasPreNatal.IsNullOrDefault()
                                ? dataAtual.AddDays(-entidade.ContratadoConvenio.RetornoDiasPreNatal)
                                : dataAtual.AddDays(-entidade.ContratadoConvenio.RetornoDias);

            Atendimento atendimento;
            if (entidade.TipoConsulta == TipoConsulta.PreNatal)
            {
                // Prenatal matching also requires the earlier form to be prenatal, so only a
                // prenatal visit opens a prenatal return window.
                atendimento = _servicoAtendimento.Consulta(x => x.GuiaConsulta.ContratadoConvenio.Contratado.Id == entidade.ContratadoConvenio.Contratado.Id
                                                                && x.GuiaConsulta.ProfissionalExecutante.Id == entidade.ProfissionalExecutante.Id
                                                                && x.GuiaConsulta.CboProfissionalExecutante.Id == entidade.CboProfissionalExecutante.Id
                                                                && x.GuiaConsulta.Beneficiario.Id == entidade.Beneficiario.Id
                                                                && x.GuiaConsulta.ContratadoConvenio.Convenio.Id == entidade.ContratadoConvenio.Convenio.Id
                                                                && x.Retorno == false && x.DataAtendimento > periodo && x.GuiaConsulta.StatusGuia.Ativa
                                                                && x.GuiaConsulta.TipoConsulta == entidade.TipoConsulta).FirstOrDefault();
            }
            else
            {
                // Here TipoConsulta is not filtered, so an earlier non-return visit of any
                // consultation type counts. In both branches Retorno == false means return visits
                // never open or extend a window.
                atendimento = _servicoAtendimento.Consulta(x => x.GuiaConsulta.ContratadoConvenio.Contratado.Id == entidade.ContratadoConvenio.Contratado.Id
                                                                && x.GuiaConsulta.ProfissionalExecutante.Id == entidade.ProfissionalExecutante.Id
                                                                && x.GuiaConsulta.CboProfissionalExecutante.Id == entidade.CboProfissionalExecutante.Id
                                                                && x.GuiaConsulta.Beneficiario.Id == entidade.Beneficiario.Id
                                                                && x.GuiaConsulta.ContratadoConvenio.Convenio.Id == entidade.ContratadoConvenio.Convenio.Id
                                                                && x.Retorno == false && x.DataAtendimento > periodo && x.GuiaConsulta.StatusGuia.Ativa)
                                                                .FirstOrDefault();
            }

            if (atendimento is null)
            {
                return false;
            }

            guiaConsultaRetorno = atendimento.GuiaConsulta;
            return true;
        }

        /// <summary>
        /// Cancellation is allowed only while the form is NaoCancelado and has no active SP/SADT
        /// form linked by GuiaConsultaId; a form in any other cancellation state gets a message
        /// built from that state's description in lower case.
        /// </summary>
        public bool PodeCancelar(GuiaConsulta entidade)
        {
            if (entidade.StatusGuia.StatusCancelamento == StatusCancelamento.NaoCancelado)
            {
                var guiSpSadts = _servicoGuiaSpSadt.Consulta(x => x.GuiaConsultaId == entidade.Id && x.StatusGuia.Ativa);

                if (!guiSpSadts.Any())
                {
                    return true;
                }

                Mensagens.Add(new Exception("Guia de Consulta contém procedimentos solicitados/executados."), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }
            Mensagens.Add(new Exception("O procedimento está " + entidade.StatusGuia.StatusCancelamento.GetDescription().ToLower() + "!"), System.Net.HttpStatusCode.InternalServerError);
            return false;
        }

        /// <summary>
        /// The order matters: validation fills the new form, which the same-day and return-period
        /// checks then use as their search key. Only when neither applies is a prestador number
        /// drawn, so returns and rejected requests consume no number.
        /// </summary>
        public bool SolicitarConsulta(SolicitacaoConsultaViewModel entidade, string usuarioLogin, out GuiaConsulta guiaConsulta)
        {
            guiaConsulta = new GuiaConsulta();

            if (!ValidaSolicitacaoConsulta(entidade, guiaConsulta))
            {
                return false;
            }

            if (ExisteAtendimentoNoDia(guiaConsulta))
            {
                return false;
            }

            if (EstaNoPeriodoDeRetorno(guiaConsulta, out var guiaConsultaRetorno))
            {
                // A return adds a visit to the existing form and saves that form. The new
                // guiaConsulta is never persisted; the caller's out parameter is set to the form
                // that was changed.
                guiaConsultaRetorno.AddAtendimento(entidade.CaraterAtendimento, true);

                if (!Altera(guiaConsultaRetorno, usuarioLogin))
                {
                    return false;
                }

                guiaConsulta = guiaConsultaRetorno;

                Mensagens.Add(new Exception("Novo atendimento, Beneficiário em Retorno!"), System.Net.HttpStatusCode.InternalServerError);
                return true;
            }

            // The first visit on a new form is flagged as not a return, which is what later lets
            // it open a return window in EstaNoPeriodoDeRetorno.
            guiaConsulta.NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador();
            guiaConsulta.AddAtendimento(entidade.CaraterAtendimento, false);

            // Insurers without integration are authorised locally: the form is saved once and no
            // transaction sequence is drawn.
            if (guiaConsulta.ContratadoConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Nenhum)
            {
                if (!Inclui(guiaConsulta, usuarioLogin))
                {
                    return false;
                }

                Mensagens.Add(new Exception("Guia de consulta autorizada com sucesso!"), System.Net.HttpStatusCode.InternalServerError);

                return true;
            }

            // The form is stored as Negado before the exchange, so the saved status stays Negado
            // unless the exchange changes it before the following Altera persists it.
            guiaConsulta.SequencialTransacao = _servicoSequence.GetNextSequencialTransacao();
            guiaConsulta.StatusGuia.StatusSolicitacao = StatusSolicitacao.Negado;

            if (!Inclui(guiaConsulta, usuarioLogin))
            {
                return false;
            }

            // The form must already be saved before this call, and the Altera below persists
            // whatever the exchange set on it.
            _servicoIntegracaoTiss.SolicitacaoConsulta(guiaConsulta, usuarioLogin);

            if (!Altera(guiaConsulta, usuarioLogin))
            {
                return false;
            }

            // On integration errors the service's message collection is replaced by the
            // integration service's one, so texts added earlier here are not in the result; the
            // form stays saved with its post-exchange state.
            if(Mensagens.HasErro(_servicoIntegracao.Mensagens))
            {
                Mensagens = _servicoIntegracao.Mensagens;
                return false;
            }

            // On success the message is the description of the integration status the exchange
            // left on the form.
            Mensagens.Add(new Exception(guiaConsulta.StatusGuia.StatusIntegracao.GetDescription()), System.Net.HttpStatusCode.InternalServerError);
            return true;
        }

        /// <summary>
        /// Queries the insurer again for an existing visit's form; forms of insurers without
        /// integration are refused before any sequence is drawn.
        /// </summary>
        public bool StatusAutorizacaoGuiaConsula(long atendimentoId, string usuarioLogin, out GuiaConsulta guiaConsulta)
        {
            guiaConsulta = null;

            var atendimento = _servicoAtendimento.Retorna(atendimentoId);
            if (atendimento is null)
            {
                Mensagens.Add(new Exception("Atendimento não encontrado!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            if (atendimento.GuiaConsulta.ContratadoConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Nenhum)
            {
                Mensagens.Add(new Exception("Este convênio não possui integração!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            guiaConsulta = atendimento.GuiaConsulta;

            guiaConsulta.SequencialTransacao = _servicoSequence.GetNextSequencialTransacao();

            // The new sequence is set before the call, and the Altera after it also persists the
            // status the exchange writes.
            _servicoIntegracaoTiss.StatusAutorizacaoGuiaConsula(guiaConsulta, usuarioLogin);

            if (!Altera(guiaConsulta, usuarioLogin))
            {
                return false;
            }

            if (Mensagens.HasErro(_servicoIntegracao.Mensagens))
            {
                Mensagens = _servicoIntegracao.Mensagens;
                return false;
            }

            // A gloss reported by the insurer makes the call return false even though the exchange
            // and save succeeded; the message carries the full gloss description.
            if (guiaConsulta.TemGlosa)
            {
                Mensagens.Add(new Exception(guiaConsulta.StatusGlosa.DescricaoGlosaWsCompleta), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            Mensagens.Add(new Exception(guiaConsulta.StatusGuia.StatusIntegracao.GetDescription()), System.Net.HttpStatusCode.InternalServerError);
            return true;
        }

        /// <summary>
        /// The out form is set as soon as the visit is found, so callers receive it even when a
        /// later step fails.
        /// </summary>
        public bool CancelaGuiaConsulta(long atendimentoId, string usuarioLogin, string justificativaCancelamento, out GuiaConsulta guiaConsulta)
        {
            guiaConsulta = null;

            var atendimento = _servicoAtendimento.Retorna(atendimentoId);
            if (atendimento is null)
            {
                Mensagens.Add(new Exception("Atendimento não encontrado!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            guiaConsulta = atendimento.GuiaConsulta;
            // Only a missing justification is rejected; an empty string passes and is stored.
            if (justificativaCancelamento is null)
            {
                Mensagens.Add(new Exception("Informe a Justificativa de Cancelamento de Guia!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }
            guiaConsulta.JustificativaCancelamento = justificativaCancelamento;

            // A return visit is not cancelled: it is removed from its form and the form is saved,
            // so the first visit and the form itself stay valid. On failure the messages are taken
            // from the visit service.
            if (atendimento.Retorno)
            {
                var delete = this.Retorna(guiaConsulta.Id);
                delete.RemoverAtendimento(atendimentoId);

                if (!Altera(delete, usuarioLogin))
                {
                    Mensagens = _servicoAtendimento.Mensagens;
                    return false;
                }

                Mensagens.Add(new Exception("Atendimento excluído com sucesso!"), System.Net.HttpStatusCode.InternalServerError);

                return true;
            }

            // Everything below applies to an original visit and cancels the whole form, subject to
            // the PodeCancelar rules.
            if (!PodeCancelar(atendimento.GuiaConsulta))
            {
                return false;
            }

            // Without integration the form is reloaded and marked Cancelado locally, with no
            // exchange.
            if (atendimento.GuiaConsulta.ContratadoConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Nenhum)
            {
                var guiaConsultaNoContexto = this.Retorna(atendimento.GuiaConsulta.Id);
                guiaConsultaNoContexto.StatusGuia.StatusCancelamento = StatusCancelamento.Cancelado;

                if (!Altera(guiaConsultaNoContexto, usuarioLogin))
                {
                    return false;
                }

                Mensagens.Add(new Exception("Guia de Consulta cancelada com sucesso!"), System.Net.HttpStatusCode.InternalServerError);
                return true;
            }

            atendimento.GuiaConsulta.SequencialTransacao = _servicoSequence.GetNextSequencialTransacao();

            // With integration the cancellation state comes from the insurer; the result message
            // is the description of the cancellation status the exchange leaves on the form.
            _servicoIntegracaoTiss.CancelaGuiaConsulta(atendimento.GuiaConsulta, usuarioLogin);

            if (!Altera(atendimento.GuiaConsulta, usuarioLogin))
            {
                return false;
            }

            if (Mensagens.HasErro(_servicoIntegracao.Mensagens))
            {
                Mensagens = _servicoIntegracao.Mensagens;
                return false;
            }

            Mensagens.Add(new Exception(atendimento.GuiaConsulta.StatusGuia.StatusCancelamento.GetDescription()), System.Net.HttpStatusCode.InternalServerError);
            return true;
        }

        /// <summary>
        /// The visit is marked finished only after the batch exchange has been saved and reported
        /// no integration errors; if either fails, the visit stays open while the new sequence and
        /// batch number may already be saved.
        /// </summary>
        public bool FinalizarAtendimento(long atendimentoId, string usuarioLogin)
        {
            var atendimento = _servicoAtendimento.Retorna(atendimentoId);
            if (atendimento is null)
            {
                Mensagens.Add(new Exception("Atendimento não encontrado!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            // The form is loaded again by id, and that instance is the one sent in the batch and
            // saved twice.
            var guiaConsultaContext = this.Retorna(atendimento.GuiaConsulta.Id);
            if (guiaConsultaContext is null)
            {
                Mensagens.Add(new Exception("Guia de Consulta não encontrada!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            guiaConsultaContext.SequencialTransacao = _servicoSequence.GetNextSequencialTransacao();
            guiaConsultaContext.NumeroLote = _servicoSequence.GetNextNumeroLote();

            // Unlike the other operations, no check for SistemaIntegracao.Nenhum happens here before
            // the batch exchange.
            _servicoIntegracaoTiss.LoteGuiaConsulta(guiaConsultaContext, usuarioLogin);

            if (!Altera(guiaConsultaContext, usuarioLogin))
            {
                return false;
            }

            if(Mensagens.HasErro(_servicoIntegracao.Mensagens))
            {
                Mensagens = _servicoIntegracao.Mensagens;
                return false;
            }

            // Second save persists only the finished state of this one visit on the form.
            guiaConsultaContext.FinalizarAtendimento(atendimentoId);

            if (!Altera(guiaConsultaContext, usuarioLogin))
            {
                return false;
            }

            Mensagens.Add(new Exception("Atendimento finalizado com sucesso!"), System.Net.HttpStatusCode.InternalServerError);

            return true;
        }

        /// <summary>
        /// Fills the new form step by step and stops at the first missing or inconsistent field
        /// with one message; the three plain fields are copied first, so they are set even when
        /// validation fails.
        /// </summary>
        private bool ValidaSolicitacaoConsulta(SolicitacaoConsultaViewModel entidade, GuiaConsulta guiaConsulta)
        {
            guiaConsulta.AtendimentoRn = entidade.AtendimentoRn;
            guiaConsulta.IndicacaoAcidente = entidade.IndicacaoAcidente;
            guiaConsulta.TipoConsulta = entidade.TipoConsulta;

            if (entidade.Contratado is null)
            {
                Mensagens.Add(new Exception("Contratado é obrigatório!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            if (entidade.Convenio is null)
            {
                Mensagens.Add(new Exception("Convênio é obrigatório!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            // The contractor and insurer must be linked by a ContratadoConvenio record; that
            // record, not the request's objects, becomes the form's contract.
            guiaConsulta.ContratadoConvenio = _servicoContratadoConvenio.Consulta(x => x.Convenio.Id == entidade.Convenio.Id && x.Contratado.Id == entidade.Contratado.Id).FirstOrDefault();

            if (guiaConsulta.ContratadoConvenio is null)
            {
                Mensagens.Add(new Exception("Contratado e Convênio inválido!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            // A contractor whose Tipo equals the name of Prestador must name a professional
            // registered with it. Any other contractor is used as the executing professional
            // itself, and the cast yields null when it is not a Profissional, which is caught just
            // below.
            if (guiaConsulta.ContratadoConvenio.Contratado.Tipo == nameof(Prestador))
            {
                if (entidade.Profissional is null)
                {
                    Mensagens.Add(new Exception("Profissional de Saúde obrigatório!"), System.Net.HttpStatusCode.InternalServerError);
                    return false;
                }

                var prestadorProfissional = _servicoPrestadorProfissional.Consulta(x => x.Prestador.Id == guiaConsulta.ContratadoConvenio.Contratado.Id
                                                                                        && x.Profissional.Id == entidade.Profissional.Id).FirstOrDefault();

                if (prestadorProfissional is null)
                {
                    Mensagens.Add(new Exception("Prestador/Profissional de Saúde inváido!"), System.Net.HttpStatusCode.InternalServerError);
                    return false;
                }

                guiaConsulta.ProfissionalExecutante = entidade.Profissional;
            }
            else
            {
                guiaConsulta.ProfissionalExecutante = guiaConsulta.ContratadoConvenio.Contratado as Profissional;
            }

            if (guiaConsulta.ProfissionalExecutante is null)
            {
                Mensagens.Add(new Exception("Profissional de Saúde inválido!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            // A blank description counts as missing, yet the lookup below matches by Id, and the
            // specialty must be one the executing professional holds.
            if (string.IsNullOrWhiteSpace(entidade.Cbo?.Descricao))
            {
                Mensagens.Add(new Exception("Especialidade é obrigatória!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            guiaConsulta.CboProfissionalExecutante = _servicoProfissionalCbo.Consulta(x => x.Cbo.Id == entidade.Cbo.Id && x.Profissional.Id == guiaConsulta.ProfissionalExecutante.Id).Select(x => x.Cbo).FirstOrDefault();

            if (guiaConsulta.CboProfissionalExecutante is null)
            {
                Mensagens.Add(new Exception("Especialidade inválida!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            if (entidade.Procedimento is null)
            {
                Mensagens.Add(new Exception("Procedimento é obrigatório!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            // The procedure must be registered for the request's contractor with
            // DisponivelNaConsulta set; the stored value is the procedure from that registration.
            guiaConsulta.Procedimento = _servicoContratadoProcedimento.Consulta(x => x.Procedimento.Id == entidade.Procedimento.Id && x.DisponivelNaConsulta && x.Contratado.Id == entidade.Contratado.Id).Select(x => x.Procedimento).FirstOrDefault();

            if (guiaConsulta.Procedimento is null)
            {
                Mensagens.Add(new Exception("Procedimento inválido!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            if (entidade.Beneficiario is null)
            {
                Mensagens.Add(new Exception("Beneficiário é obrigatório!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            // The beneficiary is loaded by Id, so only its Id in the request matters.
            guiaConsulta.Beneficiario = _servicoBeneficiario.Retorna(entidade.Beneficiario.Id);
            if (guiaConsulta.Beneficiario is null)
            {
                Mensagens.Add(new Exception("Beneficiário inválido!"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            // The plan link is optional: with no object or Id 0 the form is saved without
            // BeneficiarioConvenio. When given, it must belong to this beneficiary and insurer and
            // carry the same card number as the request.
            if (entidade.BeneficiarioConvenio is not null && entidade.BeneficiarioConvenio.Id > 0)
            {
                guiaConsulta.BeneficiarioConvenio = _servicoBeneficiarioConvenio.Consulta(x => x.Id == entidade.BeneficiarioConvenio.Id 
                                                                                                && x.Beneficiario.Id == entidade.Beneficiario.Id 
                                                                                                && x.Convenio.Id == entidade.Convenio.Id
                                                                                                && x.NumeroCartao == entidade.BeneficiarioConvenio.NumeroCartao).FirstOrDefault();

                if (guiaConsulta.BeneficiarioConvenio is null)
                {
                    Mensagens.Add(new Exception("Beneficiário inválido!"), System.Net.HttpStatusCode.InternalServerError);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Saves an insurer response: the XML record, when present, is linked to the form and
        /// stored, and the form is updated in every case.
        /// </summary>
        private void SalvaRetornoIntegracao(GuiaConsulta guiaConsulta, XmlGuiaConsulta xmlGuiaConsulta, string loginUsuario)
        {
            if (xmlGuiaConsulta is not null)
            {
                xmlGuiaConsulta.GuiaConsulta = guiaConsulta;
                _servicoXmlGuiaConsulta.Inclui(xmlGuiaConsulta, loginUsuario);
            }

            Altera(guiaConsulta, loginUsuario);
        }

        /// <summary>
        /// The out visit is filled as soon as it is loaded, so callers can inspect it even when the
        /// PDF is refused. The form must exist, belong to an integrated insurer and not be
        /// cancelled.
        /// </summary>
        public bool GerarAutorizacaoGuiaConsultaPdf(long atendimentoId, out byte[] pdfByteArray, out Atendimento atendimento)
        {
            pdfByteArray = null;

            atendimento = _servicoAtendimento.Retorna(atendimentoId);
            if (atendimento is null)
            {
                Mensagens.Add("Atendimento não encontrado!");
                return false;
            }

            if (atendimento.GuiaConsulta is null)
            {
                Mensagens.Add("Guia de Consulta não encontrada!");
                return false;
            }

            if (atendimento.GuiaConsulta.ContratadoConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Nenhum)
            {
                Mensagens.Add("Convênio não possui integração!");
                return false;
            }

            if (atendimento.GuiaConsulta.StatusGuia.StatusCancelamento == StatusCancelamento.Cancelado)
            {
                Mensagens.Add("Guia de Consulta está cancelada!");
                return false;
            }

            return _servicoPdf.GerarAutorizacaoGuiaConsultaPdf(atendimento, out pdfByteArray);
        }

        /// <summary>
        /// Lists the contractor's active forms authorised between the two bounds, optionally
        /// limited to one executing professional, and renders them in the requested order. Both
        /// bounds compare full timestamps, so with dataFinal at midnight a form authorised at 09:00
        /// that day is left out.
        /// </summary>
        public bool GerarProducaoPdf(long contratadoId, long? profissionalId, DateTime dataInicial, DateTime dataFinal, int ordemRelatorio, out byte[] pdfByteArray)
        {
            // The contractor is loaded without a null check and passed as is to the PDF service.
            var contratado = _servicoUsuarioMed.Retorna(contratadoId);

            List<GuiaConsulta> consultas;
            UsuarioMed profissionalSelecionado = null;

            if (profissionalId.HasValue)
            {
                profissionalSelecionado = _servicoUsuarioMed.Retorna(profissionalId.Value);
                consultas = this.Consulta(x => x.ContratadoConvenio.Contratado.Id == contratadoId
                    && x.ProfissionalExecutante.Id == profissionalId
                    && x.DataAutorizacao >= dataInicial
                    && x.DataAutorizacao <= dataFinal
                    && x.StatusGuia.Ativa);
            }
            else
            {
                consultas = this.Consulta(x => x.ContratadoConvenio.Contratado.Id == contratadoId
                    && x.DataAutorizacao >= dataInicial
                    && x.DataAutorizacao <= dataFinal
                    && x.StatusGuia.Ativa);
            }
            // DataExecucao in the report is filled from the form's authorisation date.
            var dados = consultas.Select(consulta => new ProducaoViewModel()
                {
                    Id = consulta.Id,
                    BeneficiarioConvenio = consulta.BeneficiarioConvenio,
                    DataExecucao = consulta.DataAutorizacao,
                    NumeroGuiaPrestador = consulta.NumeroGuiaPrestador,
                    NumeroGuiaOperadora = consulta.NumeroGuiaOperadora,
                    Procedimento = consulta.Procedimento,
                    QuantidadeSolicitada = consulta.QuantidadeSolicitada,
                    QuantidadeExecutada = consulta.QuantidadeExecutada,
                    StatusIntegracao = consulta.StatusGuia.StatusIntegracao
                }).ToList();

            // Any value not in OrdemRelatorio keeps the database query order. Forms saved without
            // a plan have no BeneficiarioConvenio and sort first by beneficiary name or card.
            switch ((OrdemRelatorio)ordemRelatorio)
            {
                case OrdemRelatorio.DataExecucao:
                    dados = dados.OrderBy(x => x.DataExecucao).ToList();
                    break;
                case OrdemRelatorio.NomeBeneficiario:
                    dados = dados.OrderBy(x => x.BeneficiarioConvenio?.Beneficiario?.Nome).ToList();
                    break;
                case OrdemRelatorio.NumeroCartao:
                    dados = dados.OrderBy(x => x.BeneficiarioConvenio?.NumeroCartao).ToList();
                    break;
                case OrdemRelatorio.NumeroGuiaOperadora:
                    dados = dados.OrderBy(x => x.NumeroGuiaOperadora).ToList();
                    break;
                default:
                    break;
            }

            return _servicoPdf.GerarProducaoPdf(dados, contratado, dataInicial, dataFinal, 
                profissionalSelecionado, "Produção Guias Consulta", out pdfByteArray);
        }

        /// <summary>
        /// Applies the same four checks as the authorisation PDF before rendering the form, but
        /// does not return the visit to the caller.
        /// </summary>
        public bool GerarGuiaConsultaPdf(long atendimentoId, out byte[] pdfByteArray)
        {
            pdfByteArray = null;

            var atendimento = _servicoAtendimento.Retorna(atendimentoId);
            if(atendimento is null)
            {
                Mensagens.Add("Atendimento não encontrado!");
                return false;
            }

            if (atendimento.GuiaConsulta is null)
            {
                Mensagens.Add("Guia de Consulta não encontrada!");
                return false;
            }

            if (atendimento.GuiaConsulta.ContratadoConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Nenhum)
            {
                Mensagens.Add("Convênio não possui integração!");
                return false;
            }

            if (atendimento.GuiaConsulta.StatusGuia.StatusCancelamento == StatusCancelamento.Cancelado)
            {
                Mensagens.Add("Guia de Consulta está cancelada!");
                return false;
            }

            return _servicoPdf.GerarGuiaConsultaPdf(atendimento, out pdfByteArray);
        }
    }
}
