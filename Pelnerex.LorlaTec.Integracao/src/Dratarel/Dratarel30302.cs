/*
 * Turns the system's eligibility, guide and payment-statement requests into TISS 3.03.02 message
 * objects, sends them as SOAP 1.2 calls to the URL that each insurer record returns, and reads the
 * replies back into view models. The eligibility and guide operations all take the same path:
 * build the request from the domain entities, keep its XML in XmlEnvio, call the shared
 * ServicoSoap, then parse ResponseContentBody into the matching reply type and keep the raw body
 * in XmlRetorno. Failed calls and replies that carry a denial code are mostly turned into a status
 * through ServicoGlosa. The exceptions are the eligibility check, which writes to a list the
 * caller passes in, one batch overload, which throws, and the payment statement calls, which
 * return null and fill Mensagens. The SOAP client is one shared instance, so its response body and
 * messages must be read straight after the request they belong to, before any other call is made
 * through this object.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302;
using Pelnerex.Ans.Tiss.Dominio.Extensoes;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;


namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    /// <summary>Integração de webservice versão 3.03.02 - Dratarel</summary>
    public class Dratarel30302
    {
        /// <summary>
        /// Maps insurer denial codes and texts to the system's denial status.
        /// </summary>
        private readonly ServicoGlosa _servicoGlosa;
        /// <summary>
        /// A single SOAP client is shared by every call. Its Mensagens and ResponseContentBody
        /// reflect only the last request.
        /// </summary>
        private readonly ServicoSoap _servicoSoap;
        /// <summary>
        /// Filled only by the payment statement requests, which copy the SOAP messages in on
        /// failure.
        /// </summary>
        public IList<string> Mensagens { get; set; }
        /// <summary>
        /// The SOAP 1.2 envelope namespace is passed on every request.
        /// </summary>
        private string _xmlnSoap = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// Both services are injected and kept for the lifetime of the object, so every method
        /// below talks through the same SOAP client and the same denial mapper.
        /// </summary>
        public Dratarel30302(ServicoGlosa servicoGlosa, ServicoSoap servicoSoap)
        {
            // Mensagens starts as an empty list, so a caller can read it before any payment
            // statement request without a null check.
            Mensagens = new List<string>();
            _servicoGlosa = servicoGlosa;
            _servicoSoap = servicoSoap;
        }

        /// <summary>
        /// Checks whether the card number is eligible with the contract's insurer. Errors are not
        /// returned as a denial status. They are added to the caller's mensagens list with an HTTP
        /// status, and the caller must inspect that list to tell a failure from an empty result. A
        /// refusal comes back as text in MotivosNegativa, and a success fills the member's card,
        /// validity, name and CNS.
        /// </summary>
        public VerificaElegibilidadeVm VerificaElegibilidade(string numeroCarteira, string sequencialTransacao, ContratadoConvenio contratadoConvenio, List<Retorno> mensagens)
        {
            // The view model is created first, so every early return below still hands back an
            // object rather than null.
            var verificaElegibilidadeVm = new VerificaElegibilidadeVm();
            // The provider is identified by its code at the insurer in both the header and the
            // provider block. The member name is sent empty, and the card validity is sent as the
            // current moment because the real validity is what the reply is expected to give back.
            var pedidoElegibilidadeWS = new pedidoElegibilidadeWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.VERIFICA_ELEGIBILIDADE, sequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                pedidoElegibilidade = new ct_elegibilidadeVerifica
                {
                    dadosPrestador = new ct_contratadoDados { Item = contratadoConvenio.CodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = contratadoConvenio.Contratado.Nome },
                    nomeBeneficiario = string.Empty,
                    numeroCarteira = numeroCarteira,
                    validadeCarteira = DateTime.Now,
                }
            };
            // The outgoing XML is kept before sending, so it is available even when the call
            // fails.
            verificaElegibilidadeVm.XmlEnvio = pedidoElegibilidadeWS.ToXmlString();
            // The endpoint comes from the insurer linked to the contract and is chosen for this
            // TISS version, so a different insurer or version gives a different URL.
            var urlConvenio = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30302);

            // A failed request is reported through the caller's list as an internal server error,
            // and the view model goes back with only XmlEnvio filled in.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, pedidoElegibilidadeWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                // The text joins the insurer's name with all SOAP messages as one string.
                // Mensagens is read from the shared client right after the failed call, so it
                // holds the messages of this request.
                mensagens.Add(new Exception($"Erro na tentativa de integração com o convênio { contratadoConvenio.Convenio.Nome } - { _servicoSoap.Mensagens.ToStringList() }"), HttpStatusCode.InternalServerError);
                return verificaElegibilidadeVm;
            }

            // The body is parsed before it is stored, so a parse exception leaves XmlRetorno
            // empty.
            var respostaElegibilidadeWS = _servicoSoap.ResponseContentBody.XmlToObject<respostaElegibilidadeWS>();
            verificaElegibilidadeVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // The response Item is either a denial reason or an eligibility receipt. The type
            // check runs first so that a denial is returned as refusal text and not treated as a
            // receipt. If Item is null, GetType throws here.
            if (respostaElegibilidadeWS.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
            {
                // The exact type was just matched, so this cast cannot give null here.
                var ctMotivoGlosa = respostaElegibilidadeWS.respostaElegibilidade.Item as ct_motivoGlosa;
                // A single denial reason is flattened into text. The receipt path below uses the
                // plural helper, because a receipt carries a list of reasons.
                verificaElegibilidadeVm.MotivosNegativa = Util.MotivoGlosaToString(ctMotivoGlosa);
                return verificaElegibilidadeVm;
            }

            // Item is neither a denial reason nor a receipt, so the reply could not be read as
            // either outcome. This is reported as a serialisation error.
            var ctElegibilidadeRecibo = respostaElegibilidadeWS.respostaElegibilidade.Item as ct_elegibilidadeRecibo;
            if (ctElegibilidadeRecibo == null)
            {
                mensagens.Add(new Exception($"Erro na serialização do recibo de elegibilidade!"), HttpStatusCode.InternalServerError);
                return verificaElegibilidadeVm;
            }

            // The card number, validity, name and CNS are copied from the insurer's receipt, not
            // from the values that were sent.
            verificaElegibilidadeVm.NumeroCarteira = ctElegibilidadeRecibo.numeroCarteira;
            verificaElegibilidadeVm.ValidadeCarteira = ctElegibilidadeRecibo.validadeCarteira;
            verificaElegibilidadeVm.NomeBeneficiario = ctElegibilidadeRecibo.nomeBeneficiario;
            verificaElegibilidadeVm.NumeroCns = ctElegibilidadeRecibo.numeroCNS;
            // A receipt can still carry refusal reasons. These are flattened into text next to the
            // member data.
            verificaElegibilidadeVm.MotivosNegativa = Util.MotivosGlosaToString(ctElegibilidadeRecibo.motivosNegativa);

            // On this path both the member data and any refusal text may be filled in at once, so
            // callers should check MotivosNegativa even when NumeroCarteira is set.
            return verificaElegibilidadeVm;
        }

        /// <summary>
        /// Asks the insurer to authorise a consultation by sending it as a procedure request. The
        /// reply is read into a status, an insurer guide number, an authorisation date and a
        /// password validity, with any denial mapped through ServicoGlosa into StatusGlosa.
        /// </summary>
        public GuiaConsultaVm SolicitacaoConsulta(GuiaConsulta guiaConsulta)
        {
            // Every return path below hands back this one object, filled in as far as processing
            // got.
            var guiaConsultaVm = new GuiaConsultaVm();
            // Only the header is set here. The body of the request is attached after the guide
            // parts have been built by the Util helpers.
            var solicitacaoProcedimentoWS = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora)
            };

            // Builds the shared parts of a consultation guide request. The executing professional
            // is sent as the requester.
            var ctGuiaCabecalho = Util.RetornaCt_guiaCabecalho(guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, guiaConsulta.NumeroGuiaPrestador);
            // The beneficiary block is built from the card number on the member's insurer
            // contract, the member's name and CNS, and the newborn flag of the guide.
            var ctBeneficiarioDados = Util.RetornaCt_beneficiarioDados(guiaConsulta.BeneficiarioConvenio.NumeroCartao, guiaConsulta.Beneficiario.Nome, guiaConsulta.Beneficiario.NumeroCns, guiaConsulta.AtendimentoRn);
            var ctmSpsadtSolicitacaoGuiaDadosSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Contratado.Nome,
                guiaConsulta.ProfissionalExecutante.Nome, guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo, guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                guiaConsulta.ProfissionalExecutante.UfConselho.Codigo, guiaConsulta.CboProfissionalExecutante.Codigo);
            // The carater of the first attendance sets the urgency of the whole request.
            var primeiroAtendimento = guiaConsulta.GetPrimeiroAtendimento();
            // The request gets a single procedure from the guide, together with the contract's
            // code, name and CNES. The carater of the first attendance is passed as its integer
            // value.
            solicitacaoProcedimentoWS.solicitacaoProcedimento = Util.RetornaCt_solicitacaoProcedimento(ctGuiaCabecalho, ctBeneficiarioDados, ctmSpsadtSolicitacaoGuiaDadosSolicitante,
                guiaConsulta.Procedimento.TabelaProcedimento.Codigo, guiaConsulta.Procedimento.Codigo, guiaConsulta.Procedimento.Descricao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                guiaConsulta.ContratadoConvenio.Contratado.Nome, guiaConsulta.ContratadoConvenio.Contratado.Cnes, (int)primeiroAtendimento.CaraterAtendimento);

            // XmlEnvio is kept before sending, so it is still available when the call fails.
            guiaConsultaVm.XmlEnvio = solicitacaoProcedimentoWS.ToXmlString();

            // The URL comes from the insurer linked to the contract, for this TISS version.
            var urlConvenio = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30302);

            _servicoSoap.SoapRequest(urlConvenio, null, solicitacaoProcedimentoWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);
            // Whether the request failed is judged by the SOAP service's messages and not by the
            // return value of SoapRequest. Any message at all, even one left over from an earlier
            // call on the same shared service, stops processing here.
            if (_servicoSoap.Mensagens.Any())
            {
                // No code is passed on a transport failure, so ServicoGlosa gets only the joined
                // message text to work from.
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaConsultaVm;
            }

            // Parsing happens before XmlRetorno is stored, so a body that cannot be parsed leaves
            // XmlRetorno empty.
            var autorizacaoProcedimentoWS = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            // XmlRetorno holds the raw body as received, not the parsed object.
            guiaConsultaVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados splits the reply into a top-level denial and an authorisation object. The
            // checks below read the denial first.
            autorizacaoProcedimentoWS.GetDados(out ct_motivoGlosa motivo, out ctm_autorizacaoServico autorizacaoObj);

            // A top-level denial means there is no authorisation object, so the method returns
            // before reading it.
            if (motivo != null)
            {
                // The insurer's denial code is converted to a number before it is mapped, and its
                // description is passed along as text.
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivo.codigoGlosa.ToInt(), motivo.descricaoGlosa);
                return guiaConsultaVm;
            }

            // A denial on the whole request takes priority over denials on single services. Only
            // the first service is checked, and only its first reason is kept. In both cases
            // processing continues, so the status and dates are still filled in.
            if (autorizacaoObj.motivosNegativa != null)
            {
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoObj.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoObj.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }
            else
            {
                // Only the first authorised service is looked at, so denials on any later service
                // do not reach StatusGlosa.
                var servicosAutorizados = autorizacaoObj.servicosAutorizados.FirstOrDefault();

                // The null-conditional check covers both an empty service list and a service with
                // no reasons, and in either case StatusGlosa stays as it was.
                if (servicosAutorizados?.motivosNegativa != null)
                {
                    guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicosAutorizados.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                        servicosAutorizados.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }
            }

            // The current time is read once, so all three time parts come from the same moment.
            var dateTimeAtual = DateTime.Now;
            var dateTimeAutorizacao = autorizacaoObj.dadosAutorizacao.dataAutorizacao;
            // The insurer's status is turned into a number and cast to StatusSolicitacao, so the
            // two enumerations must share the same numeric codes.
            guiaConsultaVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(autorizacaoObj.statusSolicitacao);
            // The guide number assigned by the insurer is what later status, cancellation and
            // batch calls send as numeroGuiaOperadora.
            guiaConsultaVm.NumeroGuiaOperadora = autorizacaoObj.dadosAutorizacao.numeroGuiaOperadora;
            // The authorisation date keeps only the day, month and year from the insurer's answer
            // and takes the hour, minute and second from the local clock at the moment of the
            // reply. For example, an answer dated 2 March with a local time of 14:05:09 gives 2
            // March 14:05:09.
            guiaConsultaVm.DataAutorizacao = new DateTime(dateTimeAutorizacao.Year, dateTimeAutorizacao.Month, dateTimeAutorizacao.Day, dateTimeAtual.Hour, dateTimeAtual.Minute, dateTimeAtual.Second);
            // The password validity is copied unchanged, without the local-time adjustment applied
            // to the authorisation date.
            guiaConsultaVm.DataValidade = autorizacaoObj.dadosAutorizacao.dataValidadeSenha;

            // A denied request reaches this return too, with both StatusGlosa and the
            // authorisation fields filled in.
            return guiaConsultaVm;
        }

        /// <summary>
        /// Asks the insurer for the current state of a consultation request, identified by the
        /// provider's guide number. The reply is read the same way as in SolicitacaoConsulta,
        /// except that the authorisation date is kept exactly as the insurer sent it.
        /// </summary>
        public GuiaConsultaVm StatusAutorizacaoGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            // This view model is what the caller gets on every path, including a transport
            // failure.
            var guiaConsultaVm = new GuiaConsultaVm();
            // The header uses the ANS registry of the contract's insurer, while the identification
            // block uses the registry of the member's insurer. The newborn flag is always sent as
            // N here, whatever the guide holds.
            var solicitacaoStatusAutorizacaoWS = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho { registroANS = guiaConsulta.BeneficiarioConvenio.Convenio.RegistroAns, numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = dm_simNao.N,
                        nomeBeneficiario = guiaConsulta.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaConsulta.BeneficiarioConvenio.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                    },
                },
            };

            // The request XML is kept before the call.
            guiaConsultaVm.XmlEnvio = solicitacaoStatusAutorizacaoWS.ToXmlString();

            // The status endpoint is a separate URL from the one used for the original request.
            var urlConvenio = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30302);

            // A failed request is reported as a denial status, and the response body is parsed
            // only when the call succeeded.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, solicitacaoStatusAutorizacaoWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaConsultaVm;
            }

            // The body is parsed before XmlRetorno is set, so an exception while parsing leaves
            // XmlRetorno empty.
            var responseAutorizacao = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            guiaConsultaVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            
            // The status reply is read through its own accessor, which returns the same denial and
            // authorisation types as the request path.
            responseAutorizacao.GetDadosAutorizacaoServico(out ct_motivoGlosa motivo, out ctm_autorizacaoServico autorizacaoObj);

            if (motivo != null)
            {
                // A top-level denial stops here, and no status, guide number or dates are filled
                // in.
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivo.codigoGlosa.ToInt(), motivo.descricaoGlosa);
                return guiaConsultaVm;
            }

            // Only the first reason of the first denying level is kept. Unlike the procedure
            // request path, the status fields below are still filled in after a denial.
            if (autorizacaoObj.motivosNegativa != null)
            {
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoObj.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoObj.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }
            else
            {
                // Only the first service in the list is checked for a denial.
                var servicosAutorizados = autorizacaoObj.servicosAutorizados.FirstOrDefault();

                if (servicosAutorizados?.motivosNegativa != null)
                {
                    guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicosAutorizados.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servicosAutorizados.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }
            }

            // The numeric status is cast to StatusSolicitacao, so both enumerations must share the
            // same codes.
            guiaConsultaVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(autorizacaoObj.statusSolicitacao);
            guiaConsultaVm.NumeroGuiaOperadora = autorizacaoObj.dadosAutorizacao.numeroGuiaOperadora;
            // The date is stored exactly as received, unlike SolicitacaoConsulta, which keeps only
            // its day and adds the local time.
            guiaConsultaVm.DataAutorizacao = autorizacaoObj.dadosAutorizacao.dataAutorizacao;
            guiaConsultaVm.DataValidade = autorizacaoObj.dadosAutorizacao.dataValidadeSenha;

            // The view model goes back with any denial in StatusGlosa and the authorisation data
            // next to it.
            return guiaConsultaVm;
        }

        /// <summary>
        /// Asks the insurer to cancel one consultation guide, identified by both the provider's and
        /// the insurer's guide numbers. The result is a StatusCancelamento taken from the receipt,
        /// or a StatusGlosa when the call fails or is refused.
        /// </summary>
        public GuiaConsultaVm CancelaGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            // Each path below returns this same object.
            var guiaConsultaVm = new GuiaConsultaVm();

            // The cancellation is sent with tipoGuia Item1 and an empty protocol number, and it
            // lists exactly one guide.
            var cancelaGuiaWS = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                cancelaGuia = new ct_guiaCancelamento
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento
                        {
                            // The provider guide number sent here is the same key used below to
                            // find this guide in the receipt.
                            numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora
                        }
                    }
                }
            };

            // The outgoing XML is kept before the call.
            guiaConsultaVm.XmlEnvio = cancelaGuiaWS.ToXmlString();
            // The cancellation URL is taken from the insurer linked to the contract.
            var urlConvenio = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30302);

            // On failure the SOAP messages become the denial text, and no response is parsed.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, cancelaGuiaWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaConsultaVm;
            }

            // The receipt is parsed before XmlRetorno is stored, so a parse error leaves
            // XmlRetorno empty.
            var reciboCancelaGuiaWs = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            guiaConsultaVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados separates a refusal of the whole cancellation from the receipt listing the
            // cancelled guides.
            reciboCancelaGuiaWs.GetDados(out ct_motivoGlosa motivo, out ct_guiaCancelamentoRecibo reciboObj);

            if (motivo != null)
            {
                // A refusal returns at once, and StatusCancelamento keeps its default value.
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivo.codigoGlosa.ToInt(), motivo.descricaoGlosa);
                return guiaConsultaVm;
            }

            // The receipt can list several cancelled guides. Only the one whose provider guide
            // number matches this guide is used, and if none matches, StatusCancelamento keeps its
            // default value.
            var guiaCancelada = reciboObj.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaConsulta.NumeroGuiaPrestador);
            if (guiaCancelada != null)
            {
                // The receipt's status is converted to a number and cast, so StatusCancelamento
                // must use the same numeric codes.
                guiaConsultaVm.StatusCancelamento = (StatusCancelamento)guiaCancelada.statusCancelamento.ToInt();
            }

            // A missing match and a successful cancellation both reach this return. Only
            // StatusCancelamento shows the difference.
            return guiaConsultaVm;
        }

        /// <summary>
        /// Sends one consultation in a guide batch and returns the protocol number the insurer
        /// gives it. A Prestador flagged to use a dynamic executing professional sends the
        /// consultation as an SP/SADT guide built from its first attendance. Every other contratado
        /// sends a plain consultation guide.
        /// </summary>
        public GuiaConsultaVm LoteGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            // The view model is returned on every path, including the local denial when there is
            // no attendance.
            var guiaConsultaVm = new GuiaConsultaVm();
            // The batch URL is looked up before the request is built. Both guide forms go to this
            // same endpoint.
            var urlConvenio = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30302);

            // The batch header and number are shared by both branches, and each branch then adds
            // its own single guide.
            var loteGuiasWS = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                loteGuias = new ctm_guiaLote { numeroLote = guiaConsulta.NumeroLote }
            };

            // Only a Prestador can switch to the dynamic SP/SADT form. Any other kind of
            // contratado, or a null one, falls to the consultation guide branch.
            var prestador = guiaConsulta.ContratadoConvenio.Contratado as Prestador;

            // Pega Profissional Executante dinâmico
            if (prestador?.UtilizarProfissionalExecutante == true)
            {
                // The attendance data for the SP/SADT form comes from the first attendance only.
                // With no attendance at all, a local denial is returned and nothing is sent.
                var primeiroAtendimento = guiaConsulta.Atendimentos.FirstOrDefault();

                // This check runs before any XML is built, so on this path XmlEnvio stays empty
                // and no request is sent.
                if (primeiroAtendimento == null)
                {
                    // With no code, the status comes from the local message alone.
                    guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, "Nenhum Atendimento foi encontrado!");
                    return guiaConsultaVm;
                }

                // The password field carries the insurer guide number. A missing authorisation
                // date or validity is replaced by the current moment, and the request date also
                // uses the authorisation date or the current moment.
                var ctmSpsadtGuia = new ctm_spsadtGuia
                {
                    cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia { registroANS = guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador },
                    dadosAutorizacao = new ct_autorizacaoSADT
                    {
                        numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora,
                        dataAutorizacao = guiaConsulta.DataAutorizacao ?? DateTime.Now,
                        senha = guiaConsulta.NumeroGuiaOperadora,
                        dataValidadeSenha = guiaConsulta.DataValidade ?? DateTime.Now
                    },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = guiaConsulta.AtendimentoRn.BoolToSimNao(),
                        nomeBeneficiario = guiaConsulta.Beneficiario.Nome,
                        numeroCNS = guiaConsulta.Beneficiario.NumeroCns,
                        identificadorBeneficiario = null
                    },
                    dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante
                    {
                        contratadoSolicitante = new ct_contratadoDados
                        {
                            Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                        },
                        profissionalSolicitante = new ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guiaConsulta.ProfissionalExecutante.Nome,
                            conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo),
                            numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                            UF = Util.IntToEnumUf(guiaConsulta.ProfissionalExecutante.UfConselho.Codigo),
                            CBOS = Util.IntToEnumCbo(guiaConsulta.CboProfissionalExecutante.Codigo)
                        }
                    },
                    dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao
                    {
                        dataSolicitacao = guiaConsulta.DataAutorizacao ?? DateTime.Now,
                        caraterAtendimento = Util.CaraterAtendimentoParse((int)primeiroAtendimento.CaraterAtendimento),
                        indicacaoClinica = primeiroAtendimento.IndicacaoClinica
                    },
                    dadosExecutante = new ctm_spsadtGuiaDadosExecutante
                    {
                        contratadoExecutante = new ct_contratadoDados
                        {
                            Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                        },
                        CNES = guiaConsulta.ProfissionalExecutante.Cnes
                    },
                    dadosAtendimento = new ctm_spsadtAtendimento
                    {
                        tipoAtendimento = Util.TipoAtendimentoParse((int)primeiroAtendimento.TipoAtendimento),
                        indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaConsulta.IndicacaoAcidente)
                    }
                };

                // This list will hold a single executed procedure, the guide's own procedure.
                var procedimentosSadtRequest = new List<ct_procedimentoExecutadoSadt>();

                var identEquipeSadtRequests = new List<ct_identEquipeSADT>
                {
                    new ct_identEquipeSADT
                    {
                        // A single team member at participation grade 00 is sent, identified by
                        // the executing professional's CPF.
                        grauPart = dm_grauPart.Item00,
                        grauPartSpecified = true,
                        codProfissional = new ct_identEquipeSADTCodProfissional
                        {
                            Item = guiaConsulta.ProfissionalExecutante.Cpf,
                            ItemElementName = ItemChoiceType4.cpfContratado
                        },
                        CBOS = Util.IntToEnumCbo(guiaConsulta.CboProfissionalExecutante.Codigo),
                        UF = Util.IntToEnumUf(guiaConsulta.ProfissionalExecutante.UfConselho.Codigo),
                        conselho = Util.IntToEnumConselhoProfissional(guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                        nomeProf = guiaConsulta.ProfissionalExecutante.Nome
                    }
                };

                // The procedure is reported as done at the current moment, with the execution date
                // and both hours all set to now. The quantity is converted to a whole number
                // before being written as text.
                procedimentosSadtRequest.Add(new ct_procedimentoExecutadoSadt
                {
                    dataExecucao = DateTime.Now,
                    horaInicial = DateTime.Now,
                    horaInicialSpecified = true,
                    horaFinal = DateTime.Now,
                    horaFinalSpecified = true,
                    procedimento = new ct_procedimentoDados
                    {
                        codigoTabela = Util.IntToEnumTabela(guiaConsulta.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = guiaConsulta.Procedimento.Codigo,
                        descricaoProcedimento = guiaConsulta.Procedimento.Descricao,
                    },
                    quantidadeExecutada = Convert.ToInt32(guiaConsulta.QuantidadeSolicitada).ToString(),
                    equipeSadt = identEquipeSadtRequests.ToArray()
                });

                // The array form of the list is what the guide serialises.
                ctmSpsadtGuia.procedimentosExecutados = procedimentosSadtRequest.ToArray();

                // Exactly one guide goes into the batch.
                loteGuiasWS.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
                {
                    Items = new object[]
                    {
                        ctmSpsadtGuia,
                    }
                };
            }
            else
            {
                // Vai usar como base o Profissional Executante status da Guia

                var ctmConsultaGuia = new ctm_consultaGuia
                {
                    cabecalhoConsulta = new ct_guiaCabecalho
                    {
                        numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador,
                        registroANS = guiaConsulta.ContratadoConvenio.Convenio.RegistroAns
                    },
                    numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora,
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = guiaConsulta.AtendimentoRn.BoolToSimNao(),
                        nomeBeneficiario = guiaConsulta.Beneficiario.Nome,
                        numeroCNS = guiaConsulta.Beneficiario.NumeroCns
                    },
                    contratadoExecutante = new ctm_consultaGuiaContratadoExecutante
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome,
                        CNES = guiaConsulta.ContratadoConvenio.Contratado.Cnes
                    },
                    profissionalExecutante = new ct_contratadoProfissionalDados
                    {
                        nomeProfissional = guiaConsulta.ProfissionalExecutante.Nome,
                        conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                        UF = Util.IntToEnumUf(guiaConsulta.ProfissionalExecutante.UfConselho.Codigo),
                        CBOS = Util.IntToEnumCbo(guiaConsulta.CboProfissionalExecutante.Codigo)
                    },
                    indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaConsulta.IndicacaoAcidente),
                    dadosAtendimento = new ctm_consultaAtendimento
                    {
                        dataAtendimento = guiaConsulta.DataAutorizacao ?? DateTime.Now,
                        tipoConsulta = Util.TipoConsultaParse((int)guiaConsulta.TipoConsulta),
                        procedimento = new ctm_consultaAtendimentoProcedimento
                        {
                            codigoTabela = Util.IntToEnumTabela(guiaConsulta.Procedimento.TabelaProcedimento.Codigo),
                            codigoProcedimento = guiaConsulta.Procedimento.Codigo,
                        }
                    }
                };

                // The plain consultation guide carries the contract's CNES and the executing
                // professional's data, and its attendance date is the authorisation date or the
                // current moment.
                loteGuiasWS.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
                {
                    Items = new object[]
                    {
                        ctmConsultaGuia,
                    }
                };
            }

            // The outgoing XML is stored before the call.
            guiaConsultaVm.XmlEnvio = loteGuiasWS.ToXmlString();
            // A failed call is mapped to a denial from the SOAP messages, and nothing is parsed.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, loteGuiasWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaConsultaVm;
            }

            // The receipt is parsed before XmlRetorno is stored, so a parse error leaves
            // XmlRetorno empty.
            var protocoloRecebimentoWs = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            guiaConsultaVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados separates a refusal of the whole batch from the protocol data.
            protocoloRecebimentoWs.GetDados(out ct_motivoGlosa glosaObj, out ct_protocoloRecebimento dadosProtocolo);

            if (glosaObj != null)
            {
                // A batch refusal returns without a protocol number.
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaObj.codigoGlosa.ToInt(), glosaObj.descricaoGlosa);
                return guiaConsultaVm;
            }

            // A successful receipt yields only the protocol number for consultation batches.
            guiaConsultaVm.NumeroProtocolo = dadosProtocolo.detalheProtocolo.numeroProtocolo;
            // Per-guide results in the protocol are not read for consultation batches.
            return guiaConsultaVm;
        }

        // tipoTransacao = SOLICITACAO_PROCEDIMENTOS
        public GuiaSpSadtVm SolicitacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, ContratadoConvenio contratadoConvenioExecutante)
        {
            // Requests authorisation for an SP/SADT guide and its requested procedures. The result
            // carries the insurer's status, guide number and dates, plus one ServicoAutorizadoVm
            // per authorised service, each with its own denial when it has one.
            var guiaSpSadtVm = new GuiaSpSadtVm();
            // The executing contract, when given, takes the place of the requesting one in the
            // header and the guide header. The URL, however, always comes from the requesting
            // contract's insurer.
            var contratadoConvenio = contratadoConvenioExecutante ?? guiaSpSadt.ContratadoConvenioSolicitante;

            // The header identifies the chosen contract, which is the executing one when given.
            var solicitacaoProcedimentoWS = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaSpSadt.SequencialTransacao, contratadoConvenio.CodigoNaOperadora,
                    contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora)
            };

            // The guide header uses the chosen contract's ANS registry with the provider's guide
            // number.
            var ctGuiaCabecalho = Util.RetornaCt_guiaCabecalho(contratadoConvenio.Convenio.RegistroAns, guiaSpSadt.NumeroGuiaPrestador);
            // Beneficiary data comes from the guide's member and the card on the member's insurer
            // contract.
            var ctBeneficiarioDados = Util.RetornaCt_beneficiarioDados(guiaSpSadt.BeneficiarioConvenio.NumeroCartao, guiaSpSadt.Beneficiario.Nome, guiaSpSadt.Beneficiario.NumeroCns, guiaSpSadt.AtendimentoRn);
            // The requesting professional and their CBO are sent as the requester, together with
            // the chosen contract's code and name.
            var ctmSpsadtSolicitacaoGuiaDadosSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Contratado.Nome,
                guiaSpSadt.ProfissionalSolicitante.Nome, guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo, guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo, guiaSpSadt.CboProfissionalSolicitante.Codigo);

            // One entry is built for each requested procedure, in the guide's order.
            var ctmSpsadtSolicitacaoGuiaProcedimentosSolicitados = guiaSpSadt.ProcedimentosSolicitados.Select(procedimentoSolicitado => new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
            {
                procedimento = new ct_procedimentoDados
                {
                    codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                    codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                    descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                },
                quantidadeSolicitada = Convert.ToInt32(procedimentoSolicitado.QuantidadeSolicitada).ToString(CultureInfo.InvariantCulture)
            }).ToList();

            // The request date is the current moment. Clinical attachments and notes are sent as
            // null.
            solicitacaoProcedimentoWS.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = ctGuiaCabecalho,
                    numeroGuiaPrincipal = guiaSpSadt.NumeroGuiaPrincipal,
                    dadosBeneficiario = ctBeneficiarioDados,
                    dadosSolicitante = ctmSpsadtSolicitacaoGuiaDadosSolicitante,
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = guiaSpSadt.IndicacaoClinica,
                    procedimentosSolicitados = ctmSpsadtSolicitacaoGuiaProcedimentosSolicitados.ToArray(),
                    anexoClinico = null,
                    observacao = null
                }
            };

            // Prestadores que tem informações dinâmicas
            if (contratadoConvenioExecutante != null)
            {
                // Item was set to a ctm_spsadtSolicitacaoGuia just above, so this cast only gives
                // null if that assignment is changed.
                var spsadtSolicitacaoGuia = solicitacaoProcedimentoWS.solicitacaoProcedimento.Item as ctm_spsadtSolicitacaoGuia;

                if (spsadtSolicitacaoGuia != null)
                {
                    // The executing contract's code at the insurer, name and CNES are added only
                    // when an executing contract was passed.
                    spsadtSolicitacaoGuia.dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                    {
                        codigonaOperadora = contratadoConvenioExecutante.CodigoNaOperadora,
                        nomeContratado = contratadoConvenioExecutante.Contratado.Nome,
                        CNES = contratadoConvenioExecutante.Contratado.Cnes
                    };
                }
            }

            // The URL comes from the requesting contract even when the header uses the executing
            // one.
            var urlConvenio = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30302);

            // XmlEnvio is kept before the call.
            guiaSpSadtVm.XmlEnvio = solicitacaoProcedimentoWS.ToXmlString();
            // Failure is detected through Mensagens below, not through the return value.
            _servicoSoap.SoapRequest(urlConvenio, null, solicitacaoProcedimentoWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);
            // Any message on the shared client, including one left over from an earlier call,
            // stops processing here.
            if (_servicoSoap.Mensagens.Any())
            {
                // The joined SOAP messages become the denial text, with no code.
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            // Parsing happens before XmlRetorno is stored, so a body that cannot be parsed leaves
            // XmlRetorno empty.
            var autorizacaoProcedimento = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados separates a top-level denial from the authorisation object.
            autorizacaoProcedimento.GetDados(out ct_motivoGlosa motivo, out ctm_autorizacaoServico autorizacaoObj);

            if (motivo != null)
            {
                // A top-level denial returns with no status, dates or services.
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivo.codigoGlosa.ToInt(), motivo.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // Status, guide number and dates are copied before the denial check, so a denied
            // request still carries them.
            guiaSpSadtVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(autorizacaoObj.statusSolicitacao);
            guiaSpSadtVm.NumeroGuiaOperadora = autorizacaoObj.dadosAutorizacao.numeroGuiaOperadora;
            guiaSpSadtVm.DataAutorizacao = autorizacaoObj.dadosAutorizacao.dataAutorizacao;
            guiaSpSadtVm.DataValidade = autorizacaoObj.dadosAutorizacao.dataValidadeSenha;

            // A denial on the whole request returns before any per-service results are listed.
            if (autorizacaoObj.motivosNegativa != null)
            {
                // Only the first reason on the request is kept, and the service list stays empty.
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoObj.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoObj.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // Each authorised service becomes one entry, and a service-level denial keeps only its
            // first reason. A null servicosAutorizados throws here.
            foreach (var servicoAutorizado in autorizacaoObj.servicosAutorizados)
            {
                // The table code is converted to a number, and the procedure code and authorised
                // quantity are copied as received.
                var chaveServicoAutorizadoExecutado = new ServicoAutorizadoVm
                {
                    CodigoTabela = Util.ToInt(servicoAutorizado.procedimento.codigoTabela),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };

                // Only the first reason of a service's denial is mapped, and a service without
                // reasons keeps StatusGlosa unset.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    chaveServicoAutorizadoExecutado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                        servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                // Services are added in the insurer's order, denied ones included, so callers must
                // check each entry's StatusGlosa.
                guiaSpSadtVm.ServicosAutorizadosVm.Add(chaveServicoAutorizadoExecutado);
            }

            // On this path both the request-level fields and the per-service list are filled in.
            return guiaSpSadtVm;
        }

        // tipoTransacao = SOLICITACAO_STATUS_AUTORIZACAO
        public GuiaSpSadtVm StatusAutorizacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt)
        {
            // Asks for the current state of an SP/SADT request. It always uses the requesting
            // contract, even when the request was made under an executing one. The reply is read
            // with the same rules as SolicitacaoGuiaSpSadt.
            var guiaSpSadtVm = new GuiaSpSadtVm();
            // The identification block uses the member's insurer registry, the header uses the
            // requesting contract's insurer, and the newborn flag is always N.
            var solicitacaoStatusAutorizacaoWs = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaSpSadt.SequencialTransacao, guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                    guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho
                    {
                        registroANS = guiaSpSadt.BeneficiarioConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = dm_simNao.N,
                        nomeBeneficiario = guiaSpSadt.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaSpSadt.BeneficiarioConvenio.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados
                    {
                        Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome
                    }
                }
            };

            // The URL comes from the requesting contract's insurer.
            var urlConvenio = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30302);

            // The request XML is kept before the call.
            guiaSpSadtVm.XmlEnvio = solicitacaoStatusAutorizacaoWs.ToXmlString();
            // Unlike the request path, failure here is judged by the return value of SoapRequest.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, solicitacaoStatusAutorizacaoWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            // The body is parsed before XmlRetorno is stored, so a parse error leaves XmlRetorno
            // empty.
            var responseAutorizacao = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // The status reply is read through the status accessor, which yields the same denial
            // and authorisation types.
            responseAutorizacao.GetDadosAutorizacaoServico(out ct_motivoGlosa motivo, out ctm_autorizacaoServico autorizacaoObj);

            if (motivo != null)
            {
                // A top-level denial returns with no status fields filled in.
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivo.codigoGlosa.ToInt(), motivo.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // Status, guide number and dates are copied before the request-level denial check, so
            // a denied request still carries them.
            guiaSpSadtVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(autorizacaoObj.statusSolicitacao);
            guiaSpSadtVm.NumeroGuiaOperadora = autorizacaoObj.dadosAutorizacao.numeroGuiaOperadora;
            guiaSpSadtVm.DataAutorizacao = autorizacaoObj.dadosAutorizacao.dataAutorizacao;
            guiaSpSadtVm.DataValidade = autorizacaoObj.dadosAutorizacao.dataValidadeSenha;

            // A request-level denial keeps only its first reason and returns before any services
            // are listed.
            if (autorizacaoObj.motivosNegativa != null)
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoObj.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoObj.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // A null servicosAutorizados throws here.
            foreach (var servicoAutorizado in autorizacaoObj.servicosAutorizados)
            {
                // One entry is created per service, with the table code converted to a number.
                var chaveServicoAutorizadoExecutado = new ServicoAutorizadoVm
                {
                    CodigoTabela = Util.ToInt(servicoAutorizado.procedimento.codigoTabela),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };

                // A service-level denial keeps only its first reason.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    chaveServicoAutorizadoExecutado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                        servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                // Denied services are added too, so the list mirrors the insurer's list.
                guiaSpSadtVm.ServicosAutorizadosVm.Add(chaveServicoAutorizadoExecutado);
            }

            // The filled view model goes back with both levels of results.
            return guiaSpSadtVm;
        }

        // tipoTransacao = CANCELAMENTO_DE_GUIA
        public GuiaSpSadtVm CancelaGuiaSpSadt(GuiaSpSadt guiaSpSadt, long procedimentoSolicitadoId)
        {
            // Cancels an SP/SADT guide through the contract that executed a given requested
            // procedure. For example, with executed procedures linked to requested Ids 5 and 7 and
            // procedimentoSolicitadoId 7, the executor of the second one is used. With Id 9, no
            // executed procedure matches and the requesting contract is used.
            var guiaSpSadtVm = new GuiaSpSadtVm();
            // The contract for the cancellation is the executor of the procedure matching the
            // given requested-procedure Id. When no executed procedure matches, the requesting
            // contract is used.
            var procedimentoExecutado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault(x => x.ProcedimentoSolicitado.Id == procedimentoSolicitadoId);
            // The header, provider data and URL all follow this chosen contract.
            var contratadoConvenio = procedimentoExecutado == null ? guiaSpSadt.ContratadoConvenioSolicitante : procedimentoExecutado.ContratadoConvenioExecutante;

            // The header and provider block both carry the chosen contract. The guide is sent as
            // tipoGuia Item1 with an empty protocol number.
            var cancelaGuiaWs = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaSpSadt.SequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                cancelaGuia = new ct_guiaCancelamento
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = contratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoConvenio.Contratado.Nome
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento
                        {
                            // Both the provider's and the insurer's guide numbers identify the
                            // guide being cancelled.
                            numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora
                        }
                    }
                }
            };

            // The URL follows the chosen contract's insurer, so cancelling through an executor may
            // target a different endpoint than the one the request went to.
            var urlConvenio = contratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30302);

            // The request XML is kept before the call.
            guiaSpSadtVm.XmlEnvio = cancelaGuiaWs.ToXmlString();
            // A failed call becomes a denial built from the SOAP messages.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, cancelaGuiaWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            // The receipt is parsed before XmlRetorno is stored.
            var reciboCancelaGuiaWs = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados separates a refusal from the cancellation receipt.
            reciboCancelaGuiaWs.GetDados(out ct_motivoGlosa motivo, out ct_guiaCancelamentoRecibo reciboObj);

            // A refusal returns at once, and StatusCancelamento keeps its default value.
            if (motivo != null)
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivo.codigoGlosa.ToInt(), motivo.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // The receipt is searched for this guide's provider number, so a receipt that lists
            // other guides only does not change the status.
            var guiaCancelada = reciboObj.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaSpSadt.NumeroGuiaPrestador);
            if (guiaCancelada != null)
            {
                // The receipt's status is cast by number to StatusCancelamento.
                guiaSpSadtVm.StatusCancelamento = (StatusCancelamento)guiaCancelada.statusCancelamento.ToInt();
            }

            // A receipt with no matching guide also ends here, with the default
            // StatusCancelamento.
            return guiaSpSadtVm;
        }

        // tipoTransacao = ENVIO_LOTE_GUIAS
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, string sequencialTransacao, string numeroLote, IList<GuiaSpSadt> guiasSpSadt)
        {
            // Sends several SP/SADT guides in one batch under one executing contract, and gathers
            // the protocol number and the realised procedures of every guide. One view model is
            // returned for the whole batch.
            var guiaSpSadtVm = new GuiaSpSadtVm();

            // The batch header and URL both use the executing contract passed in, not the contract
            // of any single guide.
            var loteGuiasWs = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, sequencialTransacao, contratadoConvenioExecutante.CodigoNaOperadora,
                    contratadoConvenioExecutante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                loteGuias = new ctm_guiaLote { numeroLote = numeroLote }
            };

            // One ctm_spsadtGuia is collected per input guide, in input order.
            var listaItemsSPSADT = new List<ctm_spsadtGuia>();

            // An empty guide list still sends a batch, with no guides in it.
            foreach (var guiaSpSadt in guiasSpSadt)
            {
                //cabeçalho da guia
                var ctmSpsadtGuia = new ctm_spsadtGuia
                {
                    cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia { registroANS = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns, numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador },
                    dadosAutorizacao = new ct_autorizacaoSADT { numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora, dataAutorizacao = guiaSpSadt.DataAutorizacao ?? DateTime.Now, senha = guiaSpSadt.NumeroGuiaOperadora, dataValidadeSenha = guiaSpSadt.DataValidade ?? DateTime.Now },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = guiaSpSadt.AtendimentoRn.BoolToSimNao(),
                        nomeBeneficiario = guiaSpSadt.Beneficiario.Nome,
                        numeroCNS = guiaSpSadt.Beneficiario.NumeroCns,
                        identificadorBeneficiario = null
                    },
                    dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante
                    {
                        contratadoSolicitante = new ct_contratadoDados
                        {
                            Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome
                        },
                        profissionalSolicitante = new ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guiaSpSadt.ProfissionalSolicitante.Nome,
                            conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                            numeroConselhoProfissional = guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = Util.IntToEnumUf(guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo),
                            CBOS = Util.IntToEnumCbo(guiaSpSadt.CboProfissionalSolicitante.Codigo)
                        }
                    },
                    dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao
                    {
                        dataSolicitacao = guiaSpSadt.DataSolicitacao,
                        caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                        indicacaoClinica = guiaSpSadt.IndicacaoClinica
                    },
                    dadosExecutante = new ctm_spsadtGuiaDadosExecutante
                    {
                        contratadoExecutante = new ct_contratadoDados
                        {
                            Item = contratadoConvenioExecutante.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = contratadoConvenioExecutante.Contratado.Nome
                        },
                        CNES = contratadoConvenioExecutante.Contratado.Cnes
                    },
                    dadosAtendimento = new ctm_spsadtAtendimento
                    {
                        tipoAtendimento = Util.TipoAtendimentoParse((int)guiaSpSadt.TipoAtendimento),
                        indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaSpSadt.IndicacaoAcidente)
                    }
                };

                // Each guide gets its own list of executed procedures.
                var procedimentosSadtRequest = new List<ct_procedimentoExecutadoSadt>();

                // itens a serem enviados
                foreach (var procedimentoExecutado in guiaSpSadt.ProcedimentosExecutados.Where(x => x.Id == 0))
                {
                    // Only executed procedures whose Id is 0 are sent. For example, a guide
                    // holding executed procedures with Ids 0, 12 and 0 sends two entries. The
                    // execution date is the date part of the start, the hours are the stored start
                    // and end, and no team is attached in this overload.
                    procedimentosSadtRequest.Add(new ct_procedimentoExecutadoSadt
                    {
                        dataExecucao = procedimentoExecutado.DataExecucaoInicial.Date,
                        horaInicial = procedimentoExecutado.DataExecucaoInicial,
                        horaInicialSpecified = true,
                        horaFinal = procedimentoExecutado.DataExecucaoFinal,
                        horaFinalSpecified = true,
                        procedimento = new ct_procedimentoDados
                        {
                            codigoTabela = Util.IntToEnumTabela(procedimentoExecutado.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                            codigoProcedimento = procedimentoExecutado.ProcedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = procedimentoExecutado.ProcedimentoSolicitado.Procedimento.Descricao
                        },
                        quantidadeExecutada = procedimentoExecutado.QuantidadeExecutada.ToString(CultureInfo.InvariantCulture)
                    });
                }

                // A guide with no procedure of Id 0 is still sent, with an empty procedure array.
                ctmSpsadtGuia.procedimentosExecutados = procedimentosSadtRequest.ToArray();
                // The guide is added even when it carries no procedures.
                listaItemsSPSADT.Add(ctmSpsadtGuia);
            }

            // All guides share one batch, and the executing contract on every guide is the one
            // passed in, not one taken per guide.
            loteGuiasWs.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
            {
                Items = listaItemsSPSADT.ToArray()
            };

            // The batch URL comes from the executing contract's insurer.
            var urlConvenio = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30302);
            // The request XML is kept before the call.
            guiaSpSadtVm.XmlEnvio = loteGuiasWs.ToXmlString();
            // A failed call becomes a denial built from the SOAP messages, and no protocol is
            // read.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, loteGuiasWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            // The receipt is parsed before XmlRetorno is stored.
            var protocoloRecebimentoWs = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados separates a refusal of the whole batch from the protocol data.
            protocoloRecebimentoWs.GetDados(out ct_motivoGlosa glosaObj, out ct_protocoloRecebimento dadosProtocolo);

            if (glosaObj != null)
            {
                // A batch refusal returns before any protocol number is set.
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaObj.codigoGlosa.ToInt(), glosaObj.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // The protocol number is kept even if a later guide carries a denial.
            guiaSpSadtVm.NumeroProtocolo = dadosProtocolo.detalheProtocolo.numeroProtocolo;

            // Each guide in the protocol is read as ct_guiaDados. A null entry is skipped. The
            // first guide that carries a glosaGuia ends the whole method with that guide's first
            // denial, and any procedures already collected from earlier guides stay in
            // ServicosExecutadosVm.
            foreach (ct_guiaDados itemArrayStatus in dadosProtocolo.detalheProtocolo.dadosGuiasProtocolo.Items)
            {
                // The explicit type in the foreach casts each item, so an item of another type
                // throws rather than being skipped.
                if (itemArrayStatus != null)
                {
                    // glosaGuia is an array, and only its first entry is mapped.
                    if (itemArrayStatus.glosaGuia != null)
                    {
                        // glosaGuia is indexed directly, so an empty array throws here.
                        guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(itemArrayStatus.glosaGuia[0].codigoGlosa.ToInt(), itemArrayStatus.glosaGuia[0].descricaoGlosa);
                        return guiaSpSadtVm;
                    }

                    // A guide without realised procedures adds nothing and the loop goes on.
                    if (itemArrayStatus.procedimentosRealizados != null)
                    {
                        // Procedures are added in the order the protocol lists them.
                        foreach (var procedimentoRealizado in itemArrayStatus.procedimentosRealizados)
                        {
                            // Each realised procedure is tagged with its guide number, so the
                            // results can be matched back across the guides of the batch.
                            guiaSpSadtVm.ServicosExecutadosVm.Add(new ServicoExecutadoVm
                            {
                                NumeroGuiaPrestador = itemArrayStatus.numeroGuiaPrestador,
                                CodigoTabela = Util.ToInt(procedimentoRealizado.procedimento.codigoTabela),
                                CodigoProcedimento = procedimentoRealizado.procedimento.codigoProcedimento,
                                QuantidadeExecutada = procedimentoRealizado.quantidadeExecutada,
                            });
                        }
                    }
                }
            }

            // Reaching this point means no guide in the protocol carried a denial.
            return guiaSpSadtVm;
        }

        // tipoTransacao = ENVIO_LOTE_GUIAS
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, Profissional profissionalExecutante, string sequencialTransacao, string numeroLote, GuiaSpSadt guiaSpSadt)
        {
            // Sends one SP/SADT guide in a batch and reports every requested procedure as executed
            // now by a given professional. The protocol's per-guide data then sets the status, the
            // insurer guide number and the date. Unlike the other overload, this one throws on a
            // transport failure and marks any denial as a cancelled request.
            var guiaSpSadtVm = new GuiaSpSadtVm();

            // The header identifies the executing contract passed in.
            var loteGuiasWs = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, sequencialTransacao, contratadoConvenioExecutante.CodigoNaOperadora,
                    contratadoConvenioExecutante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                loteGuias = new ctm_guiaLote { numeroLote = numeroLote }
            };

            //cabeçalho da guia
            var ctmSpsadtGuia = new ctm_spsadtGuia
            {
                cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia { registroANS = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns, numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador },
                dadosAutorizacao = new ct_autorizacaoSADT { numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora, dataAutorizacao = guiaSpSadt.DataAutorizacao ?? DateTime.Now, senha = guiaSpSadt.NumeroGuiaOperadora, dataValidadeSenha = guiaSpSadt.DataValidade ?? DateTime.Now },
                dadosBeneficiario = new ct_beneficiarioDados
                {
                    numeroCarteira = guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                    atendimentoRN = guiaSpSadt.AtendimentoRn.BoolToSimNao(),
                    nomeBeneficiario = guiaSpSadt.Beneficiario.Nome,
                    numeroCNS = guiaSpSadt.Beneficiario.NumeroCns,
                    identificadorBeneficiario = null
                },
                dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante
                {
                    contratadoSolicitante = new ct_contratadoDados
                    {
                        Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome
                    },
                    profissionalSolicitante = new ct_contratadoProfissionalDados
                    {
                        nomeProfissional = guiaSpSadt.ProfissionalSolicitante.Nome,
                        conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                        UF = Util.IntToEnumUf(guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo),
                        CBOS = Util.IntToEnumCbo(guiaSpSadt.CboProfissionalSolicitante.Codigo)
                    }
                },
                dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao
                {
                    dataSolicitacao = guiaSpSadt.DataSolicitacao,
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                    indicacaoClinica = guiaSpSadt.IndicacaoClinica
                },
                dadosExecutante = new ctm_spsadtGuiaDadosExecutante
                {
                    contratadoExecutante = new ct_contratadoDados
                    {
                        Item = contratadoConvenioExecutante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoConvenioExecutante.Contratado.Nome
                    },
                    CNES = contratadoConvenioExecutante.Contratado.Cnes
                },
                dadosAtendimento = new ctm_spsadtAtendimento
                {
                    tipoAtendimento = Util.TipoAtendimentoParse((int)guiaSpSadt.TipoAtendimento),
                    indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaSpSadt.IndicacaoAcidente)
                }
            };

            // Every requested procedure is added to this list below.
            var procedimentosSadtRequest = new List<ct_procedimentoExecutadoSadt>();

            // A single team member is built once and shared by every procedure.
            var identEquipeSadtRequests = new List<ct_identEquipeSADT>
            {
                new ct_identEquipeSADT
                {
                    // The member is identified by the professional's code at the insurer returned
                    // by Convenio.RetornaIdConvenioDaldaren, not by CPF. The CBO comes from the
                    // professional's own record, not from the guide.
                    grauPart = dm_grauPart.Item00,
                    grauPartSpecified = true,
                    codProfissional = new ct_identEquipeSADTCodProfissional
                    {
                        Item = profissionalExecutante.GetContratadoConvenio(Convenio.RetornaIdConvenioDaldaren()).CodigoNaOperadora,
                        ItemElementName = ItemChoiceType4.codigoPrestadorNaOperadora
                    },
                    CBOS = Util.IntToEnumCbo(profissionalExecutante.GetProfissionalCbo().Cbo.Codigo),
                    UF = Util.IntToEnumUf(profissionalExecutante.UfConselho.Codigo),
                    conselho = Util.IntToEnumConselhoProfissional(profissionalExecutante.ConselhoProfissional.Codigo),
                    numeroConselhoProfissional = profissionalExecutante.NumeroConselhoProfissional,
                    nomeProf = profissionalExecutante.Nome
                }
            };

            // Every requested procedure is sent as executed, using its requested quantity and the
            // current time, and each one shares the same one-member team.
            foreach (var procedimentoSolicitado in guiaSpSadt.ProcedimentosSolicitados)
            {
                // The quantity is converted to a whole number before being written as text.
                procedimentosSadtRequest.Add(new ct_procedimentoExecutadoSadt
                {
                    dataExecucao = DateTime.Now,
                    horaInicial = DateTime.Now,
                    horaInicialSpecified = true,
                    horaFinal = DateTime.Now,
                    horaFinalSpecified = true,
                    procedimento = new ct_procedimentoDados
                    {
                        codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                        descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                    },
                    quantidadeExecutada = Convert.ToInt32(procedimentoSolicitado.QuantidadeSolicitada).ToString(),
                    equipeSadt = identEquipeSadtRequests.ToArray()
                });
            }

            // The list is copied into the array that the guide serialises.
            ctmSpsadtGuia.procedimentosExecutados = procedimentosSadtRequest.ToArray();
            // Exactly one guide goes into the batch.
            loteGuiasWs.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
            {
                Items = new object[]
                {
                    ctmSpsadtGuia
                }
            };

            // The URL comes from the executing contract's insurer.
            var urlConvenio = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30302);
            // The request XML is kept before the call, so it is set even when the call then
            // throws.
            guiaSpSadtVm.XmlEnvio = loteGuiasWs.ToXmlString();

            // This overload throws when the request fails, with the SOAP messages as the text. The
            // other methods record a denial status instead, or go on and read the response.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, loteGuiasWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                // The exception text is the joined SOAP messages, and the view model built so far
                // is not returned to the caller.
                throw new InvalidOperationException(_servicoSoap.Mensagens.ToStringList());
            }

            // The receipt is parsed before XmlRetorno is stored.
            var protocoloRecebimentoWs = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados separates a refusal of the batch from the protocol data.
            protocoloRecebimentoWs.GetDados(out ct_motivoGlosa glosaObj, out ct_protocoloRecebimento dadosProtocolo);

            if (glosaObj != null)
            {
                // A denial in the batch receipt is reported as a cancelled request and not just as
                // a denial, so callers can tell it apart from an authorised batch.
                guiaSpSadtVm.StatusSolicitacao = StatusSolicitacao.SolicitacaoCancelada;
                // The denial code is converted to a number before mapping.
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaObj.codigoGlosa.ToInt(), glosaObj.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // The protocol number is set before the guide loop, so a guide-level denial still
            // returns it.
            guiaSpSadtVm.NumeroProtocolo = dadosProtocolo.detalheProtocolo.numeroProtocolo;

            // The first guide with a glosaGuia marks the result Cancelada and returns at once.
            // Otherwise each guide in turn overwrites the status, the insurer guide number and the
            // date, so with several guides the last non-null one wins.
            foreach (ct_guiaDados itemArrayStatus in dadosProtocolo.detalheProtocolo.dadosGuiasProtocolo.Items)
            {
                // Null entries are skipped. Any other entry must be a ct_guiaDados, or the foreach
                // cast throws.
                if (itemArrayStatus != null)
                {
                    if (itemArrayStatus.glosaGuia != null)
                    {
                        // A guide-level denial marks the request cancelled and maps only the first
                        // entry of glosaGuia.
                        guiaSpSadtVm.StatusSolicitacao = StatusSolicitacao.SolicitacaoCancelada;
                        guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(itemArrayStatus.glosaGuia[0].codigoGlosa.ToInt(), itemArrayStatus.glosaGuia[0].descricaoGlosa);
                        return guiaSpSadtVm;
                    }

                    // A guide with no denial counts as authorised, and its realisation date is
                    // stored as the authorisation date.
                    guiaSpSadtVm.StatusSolicitacao = StatusSolicitacao.Autorizado;
                    // Each guide without a denial overwrites the insurer guide number set by the
                    // one before it.
                    guiaSpSadtVm.NumeroGuiaOperadora = itemArrayStatus.numeroGuiaOperadora;
                    // The realisation date is stored as the authorisation date, and DataValidade
                    // is not set on this path.
                    guiaSpSadtVm.DataAutorizacao = itemArrayStatus.dataRealizacao;

                    if (itemArrayStatus.procedimentosRealizados != null)
                    {
                        foreach (var procedimentoRealizado in itemArrayStatus.procedimentosRealizados)
                        {
                            // Unlike the multi-guide overload, this one also keeps the start and
                            // end hours.
                            guiaSpSadtVm.ServicosExecutadosVm.Add(new ServicoExecutadoVm
                            {
                                NumeroGuiaPrestador = itemArrayStatus.numeroGuiaPrestador,
                                CodigoTabela = Util.ToInt(procedimentoRealizado.procedimento.codigoTabela),
                                CodigoProcedimento = procedimentoRealizado.procedimento.codigoProcedimento,
                                QuantidadeExecutada = procedimentoRealizado.quantidadeExecutada,
                                HoraInicial = procedimentoRealizado.horaInicial,
                                HoraFinal = procedimentoRealizado.horaFinal
                            });
                        }
                    }
                }
            }

            // With no denial anywhere, the result is Autorizado with the last guide's number and
            // date.
            return guiaSpSadtVm;
        }

        /// <summary>
        /// Asks the insurer for the payment statement of a given payment date and returns the reply
        /// as XML text in the standard layout, or null when the call fails. No request or reply XML
        /// is kept on a view model here.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, DateTime dataPagamento)
        {
            // The sequence number is fixed at "1". The statement type is Item1, and the period is
            // the payment date itself.
            var solicitacaoDemonstrativoRetornoWs = new solicitacaoDemonstrativoRetornoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1", contratadoConvenio.CodigoNaOperadora,
                    contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao
                {
                    Item = new ct_demonstrativoSolicitacaoDemonstrativoPagamento
                    {
                        dadosPrestador = new ct_contratadoDados
                        {
                            Item = contratadoConvenio.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = contratadoConvenio.Contratado.Nome
                        },
                        dataSolicitacao = DateTime.Now,
                        periodo = new ct_demonstrativoSolicitacaoDemonstrativoPagamentoPeriodo
                        {
                            Item = dataPagamento
                        },
                        tipoDemonstrativo = dm_tipoDemonstrativoPagamento.Item1
                    }
                }
            };

            // The statement endpoint is taken from the insurer linked to the contract.
            var urlConvenio = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss.V30302);

            // Unlike the other calls, null is passed where the others pass an empty string. On
            // failure, the SOAP messages are exposed through Mensagens and null is returned.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, solicitacaoDemonstrativoRetornoWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, null, _xmlnSoap))
            {
                // Only this path writes the public Mensagens. A successful call leaves it holding
                // whatever it held before.
                Mensagens = _servicoSoap.Mensagens;
                // Null is the only failure signal, so callers must check for it before reading
                // Mensagens.
                return null;
            }

            // The body is parsed straight away with no check for a denial in the reply.
            var mensagemTiss = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();
            // The parsed response is written back out in the standard layout, so the caller gets
            // normalised XML and not the raw body.
            return mensagemTiss.ToXmlStringPadraoAns();
        }

        /// <summary>
        /// Asks for the payment statement of one title number and returns it wrapped as a full TISS
        /// message. Failure returns null and exposes the SOAP messages through Mensagens.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, string numeroTitulo)
        {
            // The request is built by a Util helper from the contract's name, code at the insurer,
            // ANS registry and the title number.
            var solicitacaoDemonstrativoRetornoWs =
                Util.GetSolicitacaoDemonstrativoRetorno(contratadoConvenio.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, numeroTitulo);

            // The same statement endpoint as the date-based overload is used.
            var urlConvenio = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss.V30302);

            // Null is passed in the same place as in the date-based overload, where the guide
            // calls pass an empty string.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, solicitacaoDemonstrativoRetornoWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, null, _xmlnSoap))
            {
                Mensagens = _servicoSoap.Mensagens;
                return null;
            }

            // The parsed reply supplies both the header and the statement for the wrapper built
            // below.
            var mensagemTiss = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();
            // The response is wrapped in a full TISS message addressed from insurer to provider,
            // with an empty epilogue hash.
            var mensagemTissXml = new mensagemTISS
            {
                cabecalho = mensagemTiss.cabecalho,
                Item = new operadoraPrestador
                {
                    ItemElementName = ItemChoiceType3.demonstrativosRetorno,
                    Item = mensagemTiss.demonstrativoRetorno
                },
                epilogo = new epilogo
                {
                    hash = string.Empty
                }
            };

            // The wrapper, not the bare reply, is serialised, so the caller gets a complete
            // message with its epilogue.
            return mensagemTissXml.ToXmlStringPadraoAns();
        }

        public GuiaInternacaoVm SolicitacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            // The calling system chooses the insurer through the requesting contract.
            var guiaInternacaoVm = new GuiaInternacaoVm();

            // O sistema que chama deve saber qual convênio indicar o atendimento.

            var solicitacaoProcedimentoWS = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS,
                    guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora)
            };

            // The admission request names the hospital asked for and the suggested date. OPME and
            // chemotherapy are always flagged N. The diagnosis array always holds one entry, which
            // is null when there is no main CID. Each procedure's quantity is written in the
            // invariant culture.
            var ctmInternacaoSolicitacaoGuia = new ctm_internacaoSolicitacaoGuia
            {
                registroANS = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                dadosBeneficiario = Util.RetornaCt_beneficiarioDados(guiaInternacao.BeneficiarioConvenio.NumeroCartao, guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome,
                    guiaInternacao.BeneficiarioConvenio.Beneficiario.NumeroCns, guiaInternacao.AtendimentoRn),
                identificacaoSolicitante = new ctm_internacaoSolicitacaoGuiaIdentificacaoSolicitante
                {
                    dadosDoContratado = new ct_contratadoDados
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome
                    },
                    dadosProfissionalContratado = new ct_contratadoProfissionalDados
                    {
                        nomeProfissional = guiaInternacao.ProfissionalSolicitante.Nome,
                        conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaInternacao.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaInternacao.ProfissionalSolicitante.NumeroConselhoProfissional,
                        UF = Util.IntToEnumUf(guiaInternacao.ProfissionalSolicitante.UfConselho.Codigo),
                        CBOS = Util.IntToEnumCbo(guiaInternacao.CboProfissionalSolicitante.Codigo)
                    }
                },
                dadosHospitalSolicitado = new ctm_internacaoSolicitacaoGuiaDadosHospitalSolicitado
                {
                    codigoIndicadonaOperadora = guiaInternacao.HospitalConvenioSolicitado.CodigoNaOperadora,
                    nomeContratadoIndicado = guiaInternacao.HospitalConvenioSolicitado.Contratado.Nome,
                    dataSugeridaInternacao = guiaInternacao.DataSugeridaInternacao
                },
                dadosInternacao = new ctm_internacaoSolicitacaoGuiaDadosInternacao
                {
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaInternacao.CaraterAtendimento),
                    tipoInternacao = Util.TipoInternacaoParse((int)guiaInternacao.TipoInternacao),
                    regimeInternacao = Util.RegimenternacaoParse((int)guiaInternacao.RegimeInternacao),
                    qtDiariasSolicitadas = guiaInternacao.QuantidadeDiariaSolicitada.ToString(),
                    indicadorOPME = dm_simNao.N,
                    indicadorQuimio = dm_simNao.N,
                    indicacaoClinica = guiaInternacao.IndicacaoClinica
                },
                dataSolicitacao = guiaInternacao.DataSolicitacao,
                observacao = guiaInternacao.Observacao,
                hipotesesDiagnosticas = new ctm_internacaoSolicitacaoGuiaHipotesesDiagnosticas
                {
                    indicadorAcidente = Util.IndicacaoAcidenteParse((int)guiaInternacao.IndicacaoAcidente),
                    diagnosticoCID = new List<string> { guiaInternacao.CidPrincipal?.Codigo }.ToArray()
                },
                procedimentosSolicitados = guiaInternacao.Procedimentos.Select(procedimentoSolicitado => new ctm_internacaoSolicitacaoGuiaProcedimentosSolicitados
                {
                    procedimento = new ct_procedimentoDados
                    {
                        codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                        descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                    },
                    quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
                }).ToArray()
            };

            // The admission guide is the only item of the procedure request.
            solicitacaoProcedimentoWS.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = ctmInternacaoSolicitacaoGuia
            };

            // The URL comes from the requesting contract's insurer.
            var urlConvenio = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30302);

            // The request XML is kept before the call.
            guiaInternacaoVm.XmlEnvio = solicitacaoProcedimentoWS.ToXmlString();
            // Failure is judged through Mensagens below.
            _servicoSoap.SoapRequest(urlConvenio, null, solicitacaoProcedimentoWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // Any message on the shared client stops processing here, even one left over from an
            // earlier call.
            if (_servicoSoap.Mensagens.Any())
            {
                // The joined SOAP messages become the denial text, with no code.
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // The body is parsed before XmlRetorno is stored, so a parse error leaves XmlRetorno
            // empty.
            var autorizacaoProcedimento = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();

            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // The admission accessor gives the authorisation wrapped in ctm_autorizacaoInternacao,
            // not the plain service authorisation.
            autorizacaoProcedimento.GetDadosInternacao(out ct_motivoGlosa glosaObj, out ctm_autorizacaoInternacao dadosAutorizacaoObj);

            if (glosaObj != null)
            {
                // A top-level denial returns with no status, dates or services.
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaObj.codigoGlosa.ToInt(), glosaObj.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Admission results sit one level deeper, under autorizacaoDosServicos.
            guiaInternacaoVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(dadosAutorizacaoObj.autorizacaoDosServicos.statusSolicitacao);
            // The insurer guide number is later sent back by the cancel and status calls as
            // numeroGuiaOperadora.
            guiaInternacaoVm.NumeroGuiaOperadora = dadosAutorizacaoObj.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            guiaInternacaoVm.DataAutorizacao = dadosAutorizacaoObj.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            guiaInternacaoVm.DataValidade = dadosAutorizacaoObj.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // A denial on the whole request returns after the status and dates have been copied,
            // but before the services are listed.
            if (dadosAutorizacaoObj.autorizacaoDosServicos.motivosNegativa != null)
            {
                // Only the first request-level reason is mapped.
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(dadosAutorizacaoObj.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                    dadosAutorizacaoObj.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // A null servicosAutorizados throws here.
            foreach (var servicoAutorizado in dadosAutorizacaoObj.autorizacaoDosServicos.servicosAutorizados)
            {
                // One entry is created per authorised service, with the table code converted to a
                // number.
                var chaveServicoAutorizadoExecutado = new ServicoAutorizadoVm
                {
                    CodigoTabela = Util.ToInt(servicoAutorizado.procedimento.codigoTabela),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };

                // Only the first reason of a service-level denial is kept.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    chaveServicoAutorizadoExecutado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                        servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                // Denied services are added too, each carrying its own StatusGlosa.
                guiaInternacaoVm.ServicosAutorizadosVm.Add(chaveServicoAutorizadoExecutado);
            }

            // The result holds both the request-level fields and the per-service list.
            return guiaInternacaoVm;
        }

        /// <summary>
        /// Asks the insurer to cancel an admission guide through the requesting contract. The
        /// result is a StatusCancelamento from the matching guide in the receipt, or a StatusGlosa
        /// on failure or refusal.
        /// </summary>
        public GuiaInternacaoVm CancelaGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            // Each path below returns this object.
            var guiaInternacaoVm = new GuiaInternacaoVm();

            // The guide is sent as tipoGuia Item1 with an empty protocol number, and it lists only
            // this guide.
            var cancelaGuiaWS = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaInternacao.SequencialTransacao,
                    guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                cancelaGuia = new ct_guiaCancelamento
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento
                        {
                            // Both guide numbers identify the admission, and the provider's number
                            // is also the key used to read the receipt.
                            numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaInternacao.NumeroGuiaOperadora
                        }
                    }
                }
            };

            // The URL comes from the requesting contract's insurer.
            var urlConvenio = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30302);

            // The request XML is kept before the call.
            guiaInternacaoVm.XmlEnvio = cancelaGuiaWS.ToXmlString();
            // A failed call becomes a denial built from the SOAP messages.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, cancelaGuiaWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // The receipt is parsed before XmlRetorno is stored.
            var reciboCancelaGuiaWs = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados separates a refusal from the receipt of cancelled guides.
            reciboCancelaGuiaWs.GetDados(out ct_motivoGlosa motivo, out ct_guiaCancelamentoRecibo reciboObj);

            if (motivo != null)
            {
                // A refusal returns with StatusCancelamento left at its default value.
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivo.codigoGlosa.ToInt(), motivo.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Only the guide whose provider number matches this one gives a cancellation status.
            var guiaCancelada = reciboObj.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaInternacao.NumeroGuiaPrestador);
            if (guiaCancelada != null)
            {
                // The status is cast by number, so StatusCancelamento must share the receipt's
                // codes.
                guiaInternacaoVm.StatusCancelamento = (StatusCancelamento)guiaCancelada.statusCancelamento.ToInt();
            }

            // A receipt without a matching guide also returns here, with the default status.
            return guiaInternacaoVm;
        }

        /// <summary>
        /// Asks for the current state of an admission request and reads the reply with the same
        /// rules as SolicitacaoGuiaInternacao. Failure is judged by the return value of
        /// SoapRequest.
        /// </summary>
        public GuiaInternacaoVm StatusAutorizacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            // Each path below returns this object.
            var guiaInternacaoVm = new GuiaInternacaoVm();

            // The identification uses the member's insurer registry, the header uses the
            // requesting contract's, and the newborn flag is always N.
            var solicitacaoStatusAutorizacaoWS = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                    guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho
                    {
                        registroANS = guiaInternacao.BeneficiarioConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaInternacao.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = dm_simNao.N,
                        nomeBeneficiario = guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaInternacao.BeneficiarioConvenio.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome
                    }
                }
            };

            // The URL comes from the requesting contract's insurer.
            var urlConvenio = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30302);

            // The request XML is kept before the call.
            guiaInternacaoVm.XmlEnvio = solicitacaoStatusAutorizacaoWS.ToXmlString();
            // A failed call becomes a denial from the SOAP messages.
            if (!_servicoSoap.SoapRequest(urlConvenio, null, solicitacaoStatusAutorizacaoWS.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // The body is parsed before XmlRetorno is stored, so a parse error leaves XmlRetorno
            // empty.
            var responseStatus = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();

            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // Status replies for admissions are read with the admission accessor, so the data sits
            // under autorizacaoDosServicos.
            responseStatus.GetDadosAutorizacaoInternacao(out ct_motivoGlosa glosaObj, out ctm_autorizacaoInternacao dadosAutorizacaoObj);

            if (glosaObj != null)
            {
                // A top-level denial returns with no status fields filled in.
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaObj.codigoGlosa.ToInt(), glosaObj.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Status and dates are copied before the denial check.
            guiaInternacaoVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(dadosAutorizacaoObj.autorizacaoDosServicos.statusSolicitacao);
            // The insurer guide number comes from the nested authorisation data.
            guiaInternacaoVm.NumeroGuiaOperadora = dadosAutorizacaoObj.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            guiaInternacaoVm.DataAutorizacao = dadosAutorizacaoObj.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            guiaInternacaoVm.DataValidade = dadosAutorizacaoObj.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            if (dadosAutorizacaoObj.autorizacaoDosServicos.motivosNegativa != null)
            {
                // Only the first request-level reason is kept, and the services are not listed.
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(dadosAutorizacaoObj.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                    dadosAutorizacaoObj.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // One entry is added per authorised service. A null list throws.
            foreach (var servicoAutorizado in dadosAutorizacaoObj.autorizacaoDosServicos.servicosAutorizados)
            {
                // The table code is converted to a number, and the procedure code and quantity are
                // copied as received.
                var chaveServicoAutorizadoExecutado = new ServicoAutorizadoVm
                {
                    CodigoTabela = Util.ToInt(servicoAutorizado.procedimento.codigoTabela),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };

                // A service-level denial keeps only its first reason.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    chaveServicoAutorizadoExecutado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                        servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                // Services are added in the insurer's order, denied ones included.
                guiaInternacaoVm.ServicosAutorizadosVm.Add(chaveServicoAutorizadoExecutado);
            }

            // The result holds both the request-level data and the per-service entries.
            return guiaInternacaoVm;
        }
    }
}
