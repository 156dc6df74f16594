/*
 * Builds TISS 3.03.03 request objects from domain entities and serializes them to XML. Each
 * request is sent through the shared ServicoSoap, and the SOAP response body is deserialized back
 * into view models. The class covers four exchanges: eligibility check, procedure request,
 * authorization status query and guide cancellation. Each method stores the outgoing XML before
 * sending and stores the returned XML after reading it. Each method stops early on a transport
 * failure or a transaction-level ct_motivoGlosa. Results are read from ServicoSoap's
 * ResponseContentBody and Mensagens after each SoapRequest, so they reflect whatever request that
 * instance ran last.
 */
using Pelnerex.LorlaTec.Integracao.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.Ans.Tiss.Dominio.Entidades;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Fenbetec.Dominio.ViewModels;
using System.Net;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.WebService.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30303
    {
        private readonly ServicoGlosa _servicoGlosa;
        private readonly ServicoSoap _servicoSoap;

        /// <summary>
        /// Starts as an empty list created by the constructor.
        /// </summary>
        public IList<string> Mensagens { get; set; }

        /// <summary>
        /// SOAP 1.2 envelope namespace, passed as the envelope namespace to every SoapRequest call
        /// in this class.
        /// </summary>
        private string _xmlnSoap = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// Both services are kept for the object's lifetime; ServicoSoap is reused across calls and
        /// carries per-request state.
        /// </summary>
        public Dratarel30303(ServicoGlosa servicoGlosa, ServicoSoap servicoSoap)
        {
            Mensagens = new List<string>();
            _servicoGlosa = servicoGlosa;
            _servicoSoap = servicoSoap;
        }

        /// <summary>
        /// Problems are appended to the caller's mensagens list with an HTTP status instead of
        /// being thrown. On any early exit, the returned view model holds only XmlEnvio, or
        /// XmlEnvio and XmlRetorno.
        /// </summary>
        public VerificaElegibilidadeVm VerificaElegibilidade(string numeroCarteira, string sequencialTransacao, ContratadoConvenio contratadoConvenio, List<Retorno> mensagens)
        {
            var retorno = new VerificaElegibilidadeVm();

            // Only the card number and the provider's operator code identify the query; the
            // beneficiary name is sent empty and the card validity is filled with the current
            // local time.
            var tissPedidoElegibilidadeWS = new pedidoElegibilidadeWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.VERIFICA_ELEGIBILIDADE, sequencialTransacao,
                    contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, sendLoginSenha: true),
                pedidoElegibilidade = new ct_elegibilidadeVerifica()
                {
                    dadosPrestador = new ct_contratadoDados()
                    {
                        Item = contratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoConvenio.Contratado.Nome
                    },
                    nomeBeneficiario = string.Empty,
                    numeroCarteira = numeroCarteira,
                    validadeCarteira = DateTime.Now
                }
            };

            // Captured before the request so the caller can inspect what was sent even when the
            // exchange fails.
            retorno.XmlEnvio = tissPedidoElegibilidadeWS.ToXmlString();

            var url = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30303);

            // A false result means the request failed; the collected ServicoSoap messages are
            // joined into the error text together with the insurer's name.
            if (!_servicoSoap.SoapRequest(url, null, tissPedidoElegibilidadeWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml,
                null, string.Empty, _xmlnSoap, null, 100000))
            {
                mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " + contratadoConvenio.Convenio.Nome + " - " +
                    _servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError);

                return retorno;
            }

            // The response body is parsed into respostaElegibilidadeWS; XmlRetorno is assigned
            // only after this parse succeeds.
            var retornoVerificaElegibilidade = _servicoSoap.ResponseContentBody.XmlToObject<respostaElegibilidadeWS>();

            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // respostaElegibilidade.Item is a choice element: a ct_motivoGlosa means the operator
            // rejected the transaction itself, so only the rejection text is returned.
            if (retornoVerificaElegibilidade.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
            {
                var tissMotivoGlosa = retornoVerificaElegibilidade.respostaElegibilidade.Item as ct_motivoGlosa;

                retorno.MotivosNegativa = tissMotivoGlosa.MotivoGlosaToString();

                return retorno;
            }

            // Any Item that is neither a glosa nor a receipt makes this cast yield null, which is
            // reported as a serialization error.
            var reciboElegibilidade = retornoVerificaElegibilidade.respostaElegibilidade.Item as ct_elegibilidadeRecibo;

            if (reciboElegibilidade is null)
            {
                mensagens.Add(new Exception("Erro na serialização do recibo de elegibilidade!"), HttpStatusCode.InternalServerError);

                return retorno;
            }

            retorno.NumeroCarteira = reciboElegibilidade.numeroCarteira;
            retorno.ValidadeCarteira = reciboElegibilidade.validadeCarteira;
            retorno.NomeBeneficiario = reciboElegibilidade.nomeBeneficiario;
            retorno.NumeroCns = reciboElegibilidade.numeroCNS;
            // Denial reasons are copied even from a receipt, so a successful exchange can still
            // carry MotivosNegativa for an ineligible card.
            retorno.MotivosNegativa = reciboElegibilidade.motivosNegativa.MotivosGlosaToString();

            return retorno;
        }

        /// <summary>
        /// Sends the consultation's procedure as a solicitacaoProcedimentoWS. It maps the
        /// operator's answer to StatusGlosa, StatusSolicitacao, the operator guide number and the
        /// authorization and validity dates.
        /// </summary>
        public GuiaConsultaVm SolicitacaoConsulta(GuiaConsulta guiaConsulta)
        {

            var retorno = new GuiaConsultaVm();

            #region SolicitacaoProcedimentoV30303

            var tissSolicitacaoProcedimentoWS = new solicitacaoProcedimentoWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS,
                    guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, sendLoginSenha: true)
            };

            // The Util helpers assemble the header, beneficiary and requester pieces that
            // RetornaCt_solicitacaoProcedimento combines below.
            var tissCt_guiaCabecalho = Util.RetornaCt_guiaCabecalho(guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, guiaConsulta.NumeroGuiaPrestador);

            var tissCt_beneficiarioDados = Util.RetornaCt_beneficiarioDados(guiaConsulta.BeneficiarioConvenio.NumeroCartao, guiaConsulta.Beneficiario.Nome,
                guiaConsulta.Beneficiario.NumeroCns, guiaConsulta.AtendimentoRn);

            // ProfissionalExecutante must actually be a UsuarioMed, otherwise this cast throws
            // InvalidCastException before anything is sent.
            var tissCtmSpsadtSolicitacaoGuiaDadosSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                guiaConsulta.ContratadoConvenio.Contratado.Nome, ((UsuarioMed)guiaConsulta.ProfissionalExecutante).Nome, guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo,
                guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional, guiaConsulta.ProfissionalExecutante.UfConselho.Codigo,
                guiaConsulta.CboProfissionalExecutante.Codigo);

            // Only the first attendance is consulted, and just for its CaraterAtendimento, which
            // is sent as its integer value.
            var atendimento = guiaConsulta.GetPrimeiroAtendimento();

            tissSolicitacaoProcedimentoWS.solicitacaoProcedimento = Util.RetornaCt_solicitacaoProcedimento(tissCt_guiaCabecalho, tissCt_beneficiarioDados,
                tissCtmSpsadtSolicitacaoGuiaDadosSolicitante, guiaConsulta.Procedimento.TabelaProcedimento.Codigo,
                guiaConsulta.Procedimento.Codigo, guiaConsulta.Procedimento.Descricao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                guiaConsulta.ContratadoConvenio.Contratado.Nome, guiaConsulta.ContratadoConvenio.Contratado.Cnes, (int)atendimento.CaraterAtendimento);

            retorno.XmlEnvio = tissSolicitacaoProcedimentoWS.ToXmlString();

            var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30303);

            // The boolean result is not checked here. Failure is instead detected by any message
            // present in ServicoSoap.Mensagens.
            _servicoSoap
                .SoapRequest(url, null, tissSolicitacaoProcedimentoWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml,
                    null, string.Empty, _xmlnSoap, null, 100000);

            if (_servicoSoap.Mensagens.Any())
            {
                // With no operator code, the denial status is derived from the transport messages
                // alone.
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());

                return retorno;
            }

            var retornoSolicitacaoProcedimento = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();

            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados splits the answer into a transaction-level glosa or an authorization; the
            // code below expects exactly one of them to be non-null.
            retornoSolicitacaoProcedimento.GetDados(out ct_motivoGlosa ct_MotivoGlosa, out ctm_autorizacaoServico ms_autorizacaoServico);

            if (ct_MotivoGlosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaCodigoWs: ct_MotivoGlosa.codigoGlosa.ToInt(),
                    glosaDescricaoWs: ct_MotivoGlosa.descricaoGlosa);

                return retorno;
            }

            // Guide-level denial reasons take priority over those of the first authorized service.
            // Only the first reason of either list feeds RetornaStatusGlosa. Unlike the glosa
            // branch above, these branches do not return, so the status and date fields below are
            // still filled.
            if (ms_autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaCodigoWs: ms_autorizacaoServico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                    glosaDescricaoWs: ms_autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }
            else
            {
                // FirstOrDefault yields null for an empty service list, and the null-conditional
                // check then leaves StatusGlosa untouched.
                var primeiroServicoAutorizado = ms_autorizacaoServico.servicosAutorizados.FirstOrDefault();
                if (primeiroServicoAutorizado?.motivosNegativa != null)
                    retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaCodigoWs: primeiroServicoAutorizado.motivosNegativa
                        .FirstOrDefault()?.codigoGlosa.ToInt(),
                        glosaDescricaoWs: primeiroServicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }

            // Read once so hour, minute and second come from the same instant.
            var hrStatusSolicitacao = DateTime.Now;
            var dataAutorizacao = ms_autorizacaoServico.dadosAutorizacao.dataAutorizacao;

            // The operator's status code is parsed to an integer and cast straight to
            // StatusSolicitacao, so the enum values must match the TISS codes.
            retorno.StatusSolicitacao = (StatusSolicitacao)ms_autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = ms_autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            // Takes the calendar date from the operator and the time of day from the local clock.
            // An operator date D answered at 14:05:30 becomes D 14:05:30.
            retorno.DataAutorizacao = new DateTime(dataAutorizacao.Year,
                dataAutorizacao.Month,
                dataAutorizacao.Day,
                hrStatusSolicitacao.Hour,
                hrStatusSolicitacao.Minute,
                hrStatusSolicitacao.Second);
            retorno.DataValidade = ms_autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            #endregion

            return retorno;
        }

        /// <summary>
        /// Asks the operator for the current authorization state of a guide already sent. It maps
        /// the answer the same way as SolicitacaoConsulta, except that the operator's authorization
        /// date is kept unchanged.
        /// </summary>
        public GuiaConsultaVm StatusAutorizacaoGuiaConsulta(GuiaConsulta guiaConsulta)
        {

            var retorno = new GuiaConsultaVm();

            #region SolicitacaoStatusAutorizacaoV30303

            // The header uses the ContratadoConvenio's insurer, while identificacaoSolicitacao
            // takes registroANS from BeneficiarioConvenio.Convenio. Both must point to the same
            // operator for the query to match.
            var tissSolicitacaoStatusAutorizacaoWS = new solicitacaoStatusAutorizacaoWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO,
                    guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, sendLoginSenha: true),

                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus()
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho()
                    {
                        registroANS = guiaConsulta.BeneficiarioConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados()
                    {
                        numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = dm_simNao.N,
                        nomeBeneficiario = guiaConsulta.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaConsulta.BeneficiarioConvenio.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados()
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                    }
                }
            };

            retorno.XmlEnvio = tissSolicitacaoStatusAutorizacaoWS.ToXmlString();

            var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30303);

            // A failed request is reported as a denial built from the collected messages, and the
            // response body is not read.
            if (!_servicoSoap.SoapRequest(url, null, tissSolicitacaoStatusAutorizacaoWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml,
                null, string.Empty, _xmlnSoap, null, 100000))
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());

                return retorno;
            }

            var retornoStatusAutorizacao = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();

            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // Same split as in SolicitacaoConsulta: either a transaction glosa or an
            // authorization, read through GetDadosAutorizacaoServico.
            retornoStatusAutorizacao.GetDadosAutorizacaoServico(out ct_motivoGlosa ct_MotivoGlosa, out ctm_autorizacaoServico ms_autorizacaoServico);

            if (ct_MotivoGlosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaCodigoWs: ct_MotivoGlosa.codigoGlosa.ToInt(),
                    glosaDescricaoWs: ct_MotivoGlosa.descricaoGlosa);

                return retorno;
            }

            // Same priority as the procedure request: guide-level reasons first, then those of the
            // first authorized service, using only the first reason found.
            if (ms_autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaCodigoWs: ms_autorizacaoServico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                    glosaDescricaoWs: ms_autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }
            else
            {
                var primeiroServicoAutorizado = ms_autorizacaoServico.servicosAutorizados.FirstOrDefault();
                if (primeiroServicoAutorizado?.motivosNegativa != null)
                    retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaCodigoWs: primeiroServicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                        glosaDescricaoWs: primeiroServicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }

            // Status and dates are copied as returned; dataAutorizacao keeps whatever time
            // component the parsed value carries.
            retorno.StatusSolicitacao = (StatusSolicitacao)ms_autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = ms_autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = ms_autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = ms_autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            #endregion

            return retorno;
        }

        /// <summary>
        /// Cancels a single guide identified by both its provider and operator numbers. It sets
        /// StatusCancelamento from the operator's receipt, or StatusGlosa when the request fails or
        /// is rejected.
        /// </summary>
        public GuiaConsultaVm CancelaGuiaConsulta(GuiaConsulta guiaConsulta)
        {

            var retorno = new GuiaConsultaVm();

            #region CancelaGuiaV30303

            var tissCancelaGuiaWS = new cancelaGuiaWS();
            // The header is built from the same contract data as the other transactions, with
            // CANCELA_GUIA as the transaction type.
            tissCancelaGuiaWS.cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA,
                    guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, sendLoginSenha: true);

            var ctGuiaCancelamento = new ct_guiaCancelamento();
            ctGuiaCancelamento.tipoGuia = dm_tipoGuia.Item1;
            ctGuiaCancelamento.dadosPrestador = new ct_contratadoDados() { Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome };
            ctGuiaCancelamento.numeroProtocolo = "";

            var guiasCancelada = new ct_guiaCancelamentoGuiasCancelamento();
            guiasCancelada.numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador;
            guiasCancelada.numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora;

            // The TISS message accepts a list of guides; this method always sends exactly one.
            ctGuiaCancelamento.guiasCancelamento = new[] { guiasCancelada };

            tissCancelaGuiaWS.cancelaGuia = ctGuiaCancelamento;


            var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30303);

            // The XML is captured before the request so it is available even when the exchange
            // fails.
            retorno.XmlEnvio = tissCancelaGuiaWS.ToXmlString();

            // As in the status query, a failed request is reported as a denial before the response
            // is read.
            if (!_servicoSoap.SoapRequest(url, null, tissCancelaGuiaWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml,
                null, string.Empty, _xmlnSoap, null, 100000))
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());

                return retorno;
            }

            // Parsed only after a successful request; XmlRetorno is then set from the same body.
            var tissRetorno = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();

            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados returns either a glosa for the whole cancellation or a receipt listing the
            // guides processed.
            tissRetorno.GetDados(out ct_motivoGlosa tissMotivoGlosa, out ct_guiaCancelamentoRecibo tissReciboCancelaGuia);

            if (tissMotivoGlosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaCodigoWs: tissMotivoGlosa.codigoGlosa.ToInt(),
                    glosaDescricaoWs: tissMotivoGlosa.descricaoGlosa);

                return retorno;
            }

            // The receipt may list several guides, so the one matching this guide's provider
            // number is picked. If none matches, StatusCancelamento keeps its default value.
            var tissGuiaCancelamentoReciboDadosGuia = tissReciboCancelaGuia.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaConsulta.NumeroGuiaPrestador);

            if (tissGuiaCancelamentoReciboDadosGuia != null)
                retorno.StatusCancelamento = (StatusCancelamento)tissGuiaCancelamentoReciboDadosGuia.statusCancelamento.ToInt();

            #endregion

            return retorno;
        }

    }
}
