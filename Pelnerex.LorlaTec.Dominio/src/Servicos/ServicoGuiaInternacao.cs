/*
 * Manages hospital admission (internação) guides on top of the generic CRUD base. Guides are
 * created either from a request view model or from a clinic attendance, and the TISS integration
 * handles authorization, cancellation, status and extension requests. The service also edits
 * procedure quantities and produces the request PDF. Creation paths validate or load each
 * referenced entity through the injected services, draw the prestador guide number and the
 * transaction sequential from the sequence service, and persist with Inclui. Integration paths
 * load the guide, let the integration act on it, save it with Altera and only then inspect the
 * integration's messages, which replace this service's own on error.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Integracao;
using System;
using System.Linq;
using System.Net;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Results reach callers through the return value and the inherited Mensagens collection. Out
    /// parameters still carry the guide when a later step fails, except where a method explicitly
    /// sets them to null.
    /// </summary>
    public class ServicoGuiaInternacao : ServicoCrud<GuiaInternacao>
    {
        private readonly ServicoContratadoConvenio _servicoContratadoConvenio;
        private readonly ServicoPrestadorProfissional _servicoPrestadorProfissional;
        private readonly ServicoProfissionalCbo _servicoProfissionalCbo;
        /// <summary>
        /// Supplies both NumeroGuiaPrestador and SequencialTransacao. Every creation path draws one
        /// of each, and cancellation and status queries draw a fresh SequencialTransacao for the
        /// existing guide.
        /// </summary>
        private readonly ServicoSequence _servicoSequence;
        private readonly ServicoBeneficiarioConvenio _servicoBeneficiarioConvenio;
        private readonly ServicoCid _servicoCid;
        /// <summary>
        /// The guide passed to this service is saved right after each call, and its StatusGuia
        /// description is then reported, so whatever the call sets on the guide is persisted.
        /// </summary>
        private readonly IServicoIntegracaoTiss _servicoIntegracaoTiss;
        private readonly IServicoPdf _servicoPdf;
        private readonly ServicoAtendimentoClinica _servicoAtendimentoClinica;
        private readonly ServicoProfissional _servicoProfissional;
        private readonly ServicoCbo _servicoCbo;
        private readonly ServicoJustificativaProcedimento _servicoJustificativaProcedimento;

        /// <summary>
        /// All collaborators are injected. The repository helper goes to the CRUD base, which
        /// provides the Retorna, Inclui, Altera and Exclui used on guides below.
        /// </summary>
        public ServicoGuiaInternacao(IRepositorioHelper repositorioHelper,
            ServicoContratadoConvenio servicoContratadoConvenio,
            ServicoPrestadorProfissional servicoPrestadorProfissional,
            ServicoProfissionalCbo servicoProfissionalCbo,
            ServicoSequence servicoSequence,
            ServicoBeneficiarioConvenio servicoBeneficiarioConvenio,
            ServicoCid servicoCid,
            IServicoIntegracaoTiss servicoIntegracaoTiss,
            IServicoPdf servicoPdf,
            ServicoAtendimentoClinica servicoAtendimentoClinica,
            ServicoProfissional servicoProfissional,
            ServicoCbo servicoCbo,
            ServicoJustificativaProcedimento servicoJustificativaProcedimento) : base(repositorioHelper)
        {
            _servicoContratadoConvenio = servicoContratadoConvenio;
            _servicoPrestadorProfissional = servicoPrestadorProfissional;
            _servicoProfissionalCbo = servicoProfissionalCbo;
            _servicoSequence = servicoSequence;
            _servicoBeneficiarioConvenio = servicoBeneficiarioConvenio;
            _servicoCid = servicoCid;
            _servicoIntegracaoTiss = servicoIntegracaoTiss;
            _servicoPdf = servicoPdf;
            _servicoAtendimentoClinica = servicoAtendimentoClinica;
            _servicoProfissional = servicoProfissional;
            _servicoCbo = servicoCbo;
            _servicoJustificativaProcedimento = servicoJustificativaProcedimento;

        }

        ///<Summary>
        ///regras:
        ///Contratado e Convênio precisam serem válidos
        ///Se contratado for um Prestador, é obrigatório informar [profissional de saúde] e [especialidade]
        ///Profissional de saúde é obrigatório e precisa existir vínculo com o contratado.
        ///Cbo é obrigatório e precisa existir no [Cadastro do profissional de saúde] quando existir o mesmo.
        ///Hospital solicitado é obrigatório e precisa existir vínculo com o convênio.
        ///Benefiario é obrigatório e precisa existir vínculo com o convenio informado
        ///</Summary>
        public bool IncluirInternacaoVm(SolicitacaoInternacaoViewModel entidade, string usuarioLogin, out GuiaInternacao guiaInternacao)
        {
            // Stays null until validation passes, so a rejected request yields no guide.
            guiaInternacao = null;
            // Validation must run first because it does more than check. It replaces the view
            // model's references (contratado/convênio link, professional, CBO, hospital link,
            // beneficiary link, CID) with entities loaded from their services, and the guide built
            // below copies those loaded values.
            if (!ValidaSolicitacaoInternacao(entidade))
            {
                return false;
            }

            // Both dates take the local time of the call; the suggested admission date is not read
            // from the request.
            guiaInternacao = new GuiaInternacao
            {
                NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador(),
                BeneficiarioConvenio = entidade.BeneficiarioConvenio,
                AtendimentoRn = entidade.AtendimentoRn,
                ContratadoConvenioSolicitante = entidade.ContratadoConvenioSolicitante,
                ProfissionalSolicitante = entidade.Profissional,
                CboProfissionalSolicitante = entidade.Cbo,
                HospitalConvenioSolicitado = entidade.HospitalConvenioSolicitado,
                DataSugeridaInternacao = DateTime.Now,
                CaraterAtendimento = entidade.CaraterAtendimento,
                TipoInternacao = entidade.TipoInternacao,
                RegimeInternacao = entidade.RegimeInternacao,
                QuantidadeDiariaSolicitada = entidade.QuantidadeDiariaSolicitada,
                IndicacaoAcidente = entidade.IndicacaoAcidente,
                CidPrincipal = entidade.CidPrincipal,
                IndicacaoClinica = entidade.IndicacaoClinica,
                DataSolicitacao = DateTime.Now,
                StatusGuia = new StatusGuia(),
                SequencialTransacao = _servicoSequence.GetNextSequencialTransacao()
            };

            // Each requested procedure is added with its quantity and with the procedure's own
            // TipoDespesa.
            foreach (var procedimento in entidade.Procedimentos)
            {
                guiaInternacao.AddProcedimento(procedimento.Procedimento, procedimento.QuantidadeSolicitada, procedimento.Procedimento.TipoDespesa);
            }

            // The guide is stored with no solicitation status. Sending it to the integration is a
            // separate step done by AutorizarInternacao.
            guiaInternacao.StatusGuia.StatusSolicitacao = StatusSolicitacao.Nenhum;

            return Inclui(guiaInternacao, usuarioLogin);

        }

        /// <summary>
        /// Sends an existing guide to the TISS integration and saves it. Unlike cancellation and
        /// status queries, it keeps the SequencialTransacao the guide already has.
        /// </summary>
        public bool AutorizarInternacao(long guiaInternacaoId, string usuarioLogin, out GuiaInternacao guiaInternacao)
        {

            guiaInternacao = Retorna(guiaInternacaoId);

            if (guiaInternacao == null)
            {
                Mensagens.Add(new Exception("Guia de Internação não encontrada!"), HttpStatusCode.InternalServerError);
                return false;
            }

            _servicoIntegracaoTiss.SolicitacaoGuiaInternacao(guiaInternacao, usuarioLogin);

            // The save happens before the integration's messages are checked, so whatever the
            // integration set on the guide is stored even when it reported an error.
            if (!Altera(guiaInternacao, usuarioLogin))
            {
                return false;
            }

            if (_servicoIntegracaoTiss.Mensagens.HasErro())
            {
                // The integration's collection replaces this service's Mensagens instead of being
                // merged into it, so the caller sees the integration's messages.
                Mensagens = _servicoIntegracaoTiss.Mensagens;

                return false;
            }

            // On success, the integration status description is added to Mensagens as the reply
            // text for the caller.
            Mensagens.Add(new Exception(guiaInternacao.StatusGuia.StatusIntegracao.GetDescription()), HttpStatusCode.InternalServerError);
            return true;

        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, leaving a single message.
        /// Several steps overwrite fields of entidade with loaded entities, so a failed call can
        /// leave the view model partly replaced.
        /// </summary>
        private bool ValidaSolicitacaoInternacao(SolicitacaoInternacaoViewModel entidade)
        {           
            if (entidade.Contratado == null)
            {
                Mensagens.Add(new Exception("Contratado é obrigatório!"), HttpStatusCode.InternalServerError);
                return false;
            }

            if (entidade.Convenio == null)
            {
                Mensagens.Add(new Exception("Convênio é obrigatório!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // The contratado/convênio pair must exist as a link record; the first match is used.
            entidade.ContratadoConvenioSolicitante = _servicoContratadoConvenio.Consulta(x => x.Convenio.Id == entidade.Convenio.Id && x.Contratado.Id == entidade.Contratado.Id).FirstOrDefault();

            if (entidade.ContratadoConvenioSolicitante == null)
            {
                Mensagens.Add(new Exception("Contratado e Convênio inválido!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // Tipo is compared with the class name Prestador. A prestador must name a professional
            // linked to it, while any other contratado becomes the professional itself through a
            // cast. That cast yields null when the contratado is not a Profissional, and the null
            // is rejected below.
            if (entidade.ContratadoConvenioSolicitante.Contratado.Tipo == nameof(Prestador))
            {
                if (entidade.Profissional == null)
                {
                    Mensagens.Add(new Exception("Profissional de Saúde obrigatório!"), HttpStatusCode.InternalServerError);
                    return false;
                }

                if (_servicoPrestadorProfissional.Consulta(x => x.Prestador.Id == entidade.Contratado.Id && x.Profissional.Id == entidade.Profissional.Id).FirstOrDefault() == null)
                {
                    Mensagens.Add(new Exception("Prestador/Profissional de Saúde inváido!"), HttpStatusCode.InternalServerError);
                    return false;
                }

                entidade.Profissional = entidade.Profissional;
            }
            else
            {
                entidade.Profissional = entidade.ContratadoConvenioSolicitante.Contratado as Profissional;
            }


            if (entidade.Profissional == null)
            {
                Mensagens.Add(new Exception("Profissional de Saúde inválido!"), HttpStatusCode.InternalServerError);
                return false;
            }
 

            // A CBO passes here only with a non-blank description. It is then re-read through the
            // professional–CBO link, so it must be registered for the chosen professional.
            if (string.IsNullOrWhiteSpace(entidade.Cbo?.Descricao))
            {
                Mensagens.Add(new Exception("Especialidade é obrigatória!"), HttpStatusCode.InternalServerError);
                return false;
            }

            entidade.Cbo = _servicoProfissionalCbo.Consulta(x => x.Cbo.Id == entidade.Cbo.Id && x.Profissional.Id == entidade.Profissional.Id).Select(x => x.Cbo).FirstOrDefault();

            if (entidade.Cbo == null)
            {
                Mensagens.Add(new Exception("Especialidade inválida!"), HttpStatusCode.InternalServerError);
                return false;
            }

            if (entidade.HospitalSolicitado == null)
            {
                Mensagens.Add(new Exception("Hospital Solicitado é obrigatório!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // The hospital is checked the same way as the contratado: it needs its own link to the
            // same convênio.
            entidade.HospitalConvenioSolicitado = _servicoContratadoConvenio.Consulta(x => x.Convenio.Id == entidade.Convenio.Id && x.Contratado.Id == entidade.HospitalSolicitado.Id).FirstOrDefault();

            if (entidade.HospitalConvenioSolicitado == null)
            {
                Mensagens.Add(new Exception("Hospital Solicitado  e Convênio inválido!"), HttpStatusCode.InternalServerError);
                return false;
            }

            if (entidade.Procedimento == null)
            {
                Mensagens.Add(new Exception("Procedimento é obrigatório!"), HttpStatusCode.InternalServerError);
                return false;
            }

            if (entidade.Beneficiario == null)
            {
                Mensagens.Add(new Exception("Beneficiário é obrigatório!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // The beneficiary link must match on its id, the beneficiary, the convênio and the
            // card number at once, so a card number that differs from the stored one fails.
            entidade.BeneficiarioConvenio = _servicoBeneficiarioConvenio.Consulta(x => x.Id == entidade.BeneficiarioConvenio.Id && x.Beneficiario.Id == entidade.Beneficiario.Id && x.Convenio.Id == entidade.Convenio.Id && x.NumeroCartao == entidade.BeneficiarioConvenio.NumeroCartao).FirstOrDefault();

            if (entidade.BeneficiarioConvenio == null)
            {
                Mensagens.Add(new Exception("Beneficiário inválido!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // The CID is reloaded by id, and the result is not checked afterwards.
            entidade.CidPrincipal = _servicoCid.Retorna(entidade.CidPrincipal.Id);

            return true;
        }

        /// <summary>
        /// Records the justification on the guide, sends the cancellation through the integration
        /// and saves. The reply reports StatusCancelamento instead of the integration status.
        /// </summary>
        public bool CancelaGuiaInternacao(long guiaInternacaoId, string usuarioLogin, string justificativaCancelamento, out GuiaInternacao guiaInternacao)
        {
            guiaInternacao = Retorna(guiaInternacaoId);

            if (guiaInternacao == null)
            {
                Mensagens.Add(new Exception("Guia Internação não encontrada!"), HttpStatusCode.InternalServerError);
                return false;
            }

            //adiciona proximo Sequencial da transacao
            guiaInternacao.SequencialTransacao = _servicoSequence.GetNextSequencialTransacao();

            // Only null is rejected; an empty or blank justification is passed on to the
            // integration.
            if (justificativaCancelamento == null)
            {
                Mensagens.Add(new Exception("Informe a Justificativa de Cancelamento de Guia!"), HttpStatusCode.InternalServerError);
                return false;
            }

            guiaInternacao.JustificativaCancelamento = justificativaCancelamento;

            _servicoIntegracaoTiss.CancelaGuiaInternacao(guiaInternacao, usuarioLogin);

            // As in authorization, the guide is saved before the integration's messages decide the
            // result.
            if (!Altera(guiaInternacao, usuarioLogin))
            {
                return false;
            }

            if (_servicoIntegracaoTiss.Mensagens.HasErro())
            {
                Mensagens = _servicoIntegracaoTiss.Mensagens;

                return false;
            }

            Mensagens.Add(new Exception(guiaInternacao.StatusGuia.StatusCancelamento.GetDescription()), HttpStatusCode.InternalServerError);
            return true;

        }

        /// <summary>
        /// Queries the authorization status of an existing guide under a new transaction
        /// sequential, then saves whatever the integration set on it.
        /// </summary>
        public bool StatusAutorizacaoGuiaInternacao(long guiaInternacaoId, string usuarioLogin, out GuiaInternacao guiaInternacao)
        {

            guiaInternacao = Retorna(guiaInternacaoId);

            if (guiaInternacao == null)
            {
                Mensagens.Add(new Exception("Guia Internação não encontrada!"), HttpStatusCode.InternalServerError);
                return false;
            }

            //adiciona proximo Sequencial da transacao
            guiaInternacao.SequencialTransacao = _servicoSequence.GetNextSequencialTransacao();


            _servicoIntegracaoTiss.StatusAutorizacaoGuiaInternacao(guiaInternacao, usuarioLogin);

            if (!Altera(guiaInternacao, usuarioLogin))
            {
                return false;
            }

            if (_servicoIntegracaoTiss.Mensagens.HasErro())
            {
                Mensagens = _servicoIntegracaoTiss.Mensagens;

                return false;
            }

            Mensagens.Add(new Exception(guiaInternacao.StatusGuia.StatusIntegracao.GetDescription()), HttpStatusCode.InternalServerError);
            return true;
        }

        /// <summary>
        /// Builds the solicitation PDF for a guide that is not cancelled. Its messages are plain
        /// strings, not exceptions with a status code.
        /// </summary>
        public bool GerarSolicitacaoInternacaoPdf(long guiaInternacaoId, out byte[] pdfByteArray)
        {
            pdfByteArray = null;

            var guiaInternacao = Retorna(guiaInternacaoId);

            if (guiaInternacao == null)
            {
                Mensagens.Add("Guia de Internação não encontrada!");
                return false;
            }

            if (guiaInternacao.StatusGuia.StatusCancelamento == StatusCancelamento.Cancelado) {
                Mensagens.Add("Guia de Internação está cancelada!");
                return false;
            }


            // Justifications are gathered across every procedure of this guide through each
            // procedure's back reference, then passed with the guide to the PDF service.
            List<JustificativaProcedimento> justificativasGuia = _servicoJustificativaProcedimento.Consulta(x => x.ProcedimentoSolicitadoInternacao.GuiaInternacao.Id == guiaInternacao.Id);

            var gerouPdf = _servicoPdf.GerarSolicitacaoInternacaoPdf(guiaInternacao, justificativasGuia, out pdfByteArray);

            // PDF service messages are appended here, unlike the integration paths, which replace
            // Mensagens. pdfByteArray holds whatever the PDF service set through its out
            // parameter.
            if (!gerouPdf)
            {
                Mensagens.AddRange(_servicoPdf.Mensagens);
            }

            return gerouPdf;
        }

        /// <summary>
        /// Atualiza a quantidade de um procedimento da guia de internacao ou o remove quando a quantidade for zero; ao remover o ultimo procedimento a guia e removida.
        /// </summary>
        /// <param name="procedimentoSolicitado"></param>
        /// <param name="loginUsuario"></param>
        public bool AtualizarProcedimento(ProcedimentoSolicitadoInternacao procedimentoSolicitado, string loginUsuario)
        {
            // Changes apply to the guide reloaded by the submitted procedure's guide id, not to
            // the guide object attached to the submitted procedure.
            var guiaInternacao = Retorna(procedimentoSolicitado.GuiaInternacao.Id);

            if (guiaInternacao == null)
            {
                Mensagens.Add("Guia internação não encontrada!");
                return false;
            }

            // A quantity of zero removes the item through the collection's equality match on the
            // submitted object. Any other quantity, negatives included, updates every item whose
            // Id matches.
            if (procedimentoSolicitado.QuantidadeSolicitada == 0)
            {
                guiaInternacao.Procedimentos.Remove(procedimentoSolicitado);
            }
            else
            {
                foreach (var procedimento in guiaInternacao.Procedimentos.Where(x => x.Id == procedimentoSolicitado.Id))
                {
                    procedimento.QuantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada;
                }
            }

            // Example: a guide with one procedure set to 0 ends empty and is deleted outright,
            // returning true without Altera. With two procedures, one remains and the guide is
            // saved instead.
            if (guiaInternacao.Procedimentos.Count == 0)
            {
                // A null result from Exclui is treated as failure to remove the guide.
                guiaInternacao = Exclui(guiaInternacao.Id, loginUsuario);

                if (guiaInternacao == null)
                {
                    Mensagens.Add("Ocorreu um erro ao remover a guia");

                    return false;
                }
                else
                {
                    Mensagens.Add("Procedimento removido com sucesso");
                }

                return true;
            }

            // The success message is added only when the save succeeds.
            if (!Altera(guiaInternacao, loginUsuario))
            {
                return false;
            }
            Mensagens.Add("Procedimento atualizado com sucesso");

            return true;
        }

        /// <summary>
        /// Creates a guide from a clinic attendance instead of the request's own references. It
        /// returns the new Id, or null after recording why, and stores the guide without calling
        /// the integration.
        /// </summary>
        public long? SolicitacaoGuiaInternacao(SolicitacaoInternacaoViewModel guiaInternacaoVm, string loginUsuario)
        {
            var atendimentoClinica = _servicoAtendimentoClinica.Retorna(guiaInternacaoVm.AtendimentoClinicaId);

            if (atendimentoClinica == null)
            {
                Mensagens.Add("Atendimento não encontrado");
                return null;
            }

            if (atendimentoClinica.Convenio == null)
            {
                Mensagens.Add("Atendimento sem convênio");
                return null;
            }

            // The attendance's beneficiary link supplies the card number, so it must be present.
            if (atendimentoClinica.BeneficiarioConvenio == null)
            {
                Mensagens.Add("Atendimento sem o número do cartão");
                return null;
            }

            var profissionalSolicitante = _servicoProfissional.Retorna(guiaInternacaoVm.ProfissionalSolicitanteId);

            if (profissionalSolicitante == null)
            {
                Mensagens.Add("Profissional Solicitante não encontrado");
                return null;
            }

            var cboProfissionalSolicitante = _servicoCbo.Retorna(guiaInternacaoVm.CboProfissionalSolicitanteId);

            if (cboProfissionalSolicitante == null)
            {
                Mensagens.Add("Cbo não encontrado");
                return null;
            }

            Cid cidPrincipal = null;

            // The CID is optional: an id that is null or default leaves CidPrincipal null, while a
            // given id must resolve to a CID.
            if (!guiaInternacaoVm.CidPrincipalId.IsNullOrDefault())
            {
                cidPrincipal = _servicoCid.Retorna(guiaInternacaoVm.CidPrincipalId);

                if (cidPrincipal == null)
                {
                    Mensagens.Add("CID não encontrado");
                    return null;
                }

            }

            // The attendance's executing contratado must be linked to the attendance's convênio.
            // That single link serves as both the requester and the requested hospital on the
            // guide.
            var contratadoConvenio = _servicoContratadoConvenio.Consulta(x => x.Contratado.Id == atendimentoClinica.ContratadoExecutante.Id && x.Convenio.Id == atendimentoClinica.Convenio.Id).FirstOrDefault();

            if (contratadoConvenio == null)
            {
                Mensagens.Add("Contratado executante sem vínculo com o convênio do atendimento");
                return null;
            }

            var entidade = new GuiaInternacao
            {
                AtendimentoClinica = atendimentoClinica,
                ProfissionalSolicitante = profissionalSolicitante,
                CboProfissionalSolicitante = cboProfissionalSolicitante,
                CidPrincipal = cidPrincipal,
                CaraterAtendimento = guiaInternacaoVm.CaraterAtendimento,
                TipoInternacao = guiaInternacaoVm.TipoInternacao,
                RegimeInternacao = guiaInternacaoVm.RegimeInternacao,
                IndicacaoClinica = guiaInternacaoVm.IndicacaoClinica,
                QuantidadeDiariaSolicitada = guiaInternacaoVm.QuantidadeDiariaSolicitada,
                IndicacaoAcidente = guiaInternacaoVm.IndicacaoAcidente,
                AtendimentoRn = guiaInternacaoVm.AtendimentoRn,
                ContratadoConvenioSolicitante = contratadoConvenio,
                HospitalConvenioSolicitado = contratadoConvenio,
                BeneficiarioConvenio = atendimentoClinica.BeneficiarioConvenio,
                NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador(),
                SequencialTransacao = _servicoSequence.GetNextSequencialTransacao(),
                DataSugeridaInternacao = DateTime.Now,
                DataSolicitacao = DateTime.Now,
                StatusGuia = new StatusGuia()
            };

            foreach (var procedimento in guiaInternacaoVm.Procedimentos)
            {
                entidade.AddProcedimento(procedimento.Procedimento, procedimento.QuantidadeSolicitada, procedimento.Procedimento.TipoDespesa);
            }

            if (!Inclui(entidade, loginUsuario))
            {
                return null;
            }

            // The Id is read after Inclui has stored the guide.
            return entidade.Id;
        }

        /// <summary>
        /// Creates an extension guide that copies the original's clinical and contractual data. It
        /// references the original by GuiaInternacaoId and by the operator's guide number in
        /// NumeroGuiaReferenciada; only the daily quantity and the procedures come from the
        /// request.
        /// </summary>
        public bool SolicitarProrrogacao(SolicitacaoProrrogacaoInternacaoViewModel solicitacaoProrrogacaoVm, string usuarioLogin, out GuiaInternacao newGuiaInternacao)
        {
            var guiaInternacao = Retorna(solicitacaoProrrogacaoVm.GuiaInternacaoId);

            if (guiaInternacao == null)
            {
                newGuiaInternacao = null;
                return false;
            }

            // At least one procedure is required. For example, a request for 3 days with no
            // procedures is rejected before any sequence number is drawn.
            if (solicitacaoProrrogacaoVm.Procedimentos.Count == 0)
            {
                Mensagens.Add("É obrigatório informar pelo menos 1 procedimento para solicitar a prorrogação");
                newGuiaInternacao = null;
                return false;
            }

            newGuiaInternacao = new GuiaInternacao
            {
                AtendimentoRn = guiaInternacao.AtendimentoRn,
                BeneficiarioConvenio = guiaInternacao.BeneficiarioConvenio,
                CaraterAtendimento = guiaInternacao.CaraterAtendimento,
                CboProfissionalSolicitante = guiaInternacao.CboProfissionalSolicitante,
                CidPrincipal = guiaInternacao.CidPrincipal,
                ContratadoConvenioSolicitante = guiaInternacao.ContratadoConvenioSolicitante,
                DataSugeridaInternacao = DateTime.Now,
                GuiaInternacaoId = guiaInternacao.Id,
                HospitalConvenioSolicitado = guiaInternacao.HospitalConvenioSolicitado,
                IndicacaoAcidente = guiaInternacao.IndicacaoAcidente,
                IndicacaoClinica = guiaInternacao.IndicacaoClinica,
                NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador(),
                NumeroGuiaReferenciada = guiaInternacao.NumeroGuiaOperadora,
                ProfissionalSolicitante = guiaInternacao.ProfissionalSolicitante,
                QuantidadeDiariaSolicitada = solicitacaoProrrogacaoVm.QuantidadeDiariaSolicitada,
                RegimeInternacao = guiaInternacao.RegimeInternacao,
                SequencialTransacao = _servicoSequence.GetNextSequencialTransacao(),
                TipoInternacao = guiaInternacao.TipoInternacao,
            };

            foreach (var procedimento in solicitacaoProrrogacaoVm.Procedimentos)
            {
                newGuiaInternacao.AddProcedimento(procedimento.Procedimento, procedimento.QuantidadeSolicitada, procedimento.Procedimento.TipoDespesa);
            }

            // The new guide is inserted first, then the integration is called, then the guide is
            // saved again to store what the integration set. If the insert fails, the integration
            // is never called.
            if (!Inclui(newGuiaInternacao, usuarioLogin))
            {
                return false;
            }

            _servicoIntegracaoTiss.SolicitacaoProrrogacaoGuiaInternacao(newGuiaInternacao, usuarioLogin);

            if (!Altera(newGuiaInternacao, usuarioLogin))
            {
                return false;
            }

            if (_servicoIntegracaoTiss.Mensagens.HasErro())
            {
                Mensagens = _servicoIntegracaoTiss.Mensagens;

                return false;
            }

            // The reply uses the new guide's integration status, not the original's.
            Mensagens.Add(new Exception(newGuiaInternacao.StatusGuia.StatusIntegracao.GetDescription()), HttpStatusCode.InternalServerError);
            return true;
        }
    }
}
