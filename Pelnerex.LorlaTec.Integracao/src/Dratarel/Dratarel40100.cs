/*
 * Talks to one operator's TISS 4.01.00 SOAP endpoints for eligibility checks, authorization
 * requests and status queries, guide cancellations, billing batches and payment statements. Each
 * public method turns either domain entities (guides, contractors, professionals) or a generic
 * request view model into a generated TISS request object. It keeps that object's full XML on the
 * result, sends a declaration-less copy through the injected ServicoSoap, and reads the reply back
 * from that same service object. Authorization, cancellation and protocol replies are opened
 * through GetDados-style helpers that separate a message-level glosa from the payload, while
 * eligibility replies are told apart by the runtime type of their Item. Entity-based methods turn
 * glosas into StatusGlosa through ServicoGlosa, the generic view-model methods build StatusGlosa
 * themselves, and the two statement requests return XML strings instead of a view model.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100;
using Pelnerex.Ans.Tiss.Dominio.Extensoes;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    /// <summary>
    /// Client for one insurer's TISS 4.01.00 web services. Each public method builds the request
    /// object, keeps its serialized XML in XmlEnvio, posts it through the shared ServicoSoap with
    /// _xmlnSoap as the envelope namespace, then maps the parsed reply into a view model. Both the
    /// ServicoSoap and the returned view models are reused state: a method reads
    /// _servicoSoap.Mensagens and ResponseContentBody right after its own request, so two calls on
    /// one instance must not run at the same time.
    /// </summary>
    public class Dratarel40100
    {
        /// <summary>
        /// Used only by the methods that take domain entities, where it turns either a glosa code
        /// with its description, or a block of flattened transport messages with a null code, into
        /// a StatusGlosa. The eligibility methods, the statement requests and the generic
        /// view-model methods never call it.
        /// </summary>
        private readonly ServicoGlosa _servicoGlosa;
        /// <summary>
        /// Shared by every public method. Each one sends through SoapRequest and then reads
        /// Mensagens and ResponseContentBody from this same object, so whatever the last request
        /// left on it is what the next read sees.
        /// </summary>
        private readonly ServicoSoap _servicoSoap;

        /// <summary>
        /// Filled only by the statement requests when their SOAP call fails.
        /// </summary>
        public IList<string> Mensagens { get; set; }
        /// <summary>
        /// Envelope namespace passed to every SOAP request in this class.
        /// </summary>
        private string _xmlnSoap = @"http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// Both services are stored as given, without checks. Mensagens starts as an empty list so
        /// callers can read it safely even before any statement request has run.
        /// </summary>
        public Dratarel40100(ServicoGlosa servicoGlosa, ServicoSoap servicoSoap)
        {
            // The statement requests replace this list with the SOAP service's own list on failure
            // rather than adding to it, so a caller holding the old reference will not see those
            // messages.
            Mensagens = new List<string>();
            _servicoGlosa = servicoGlosa;
            _servicoSoap = servicoSoap;
        }

        #region Metodos da Versao TISS 4.01.00

        /// <summary>
        /// Asks the operator whether a card is eligible. Transport errors and unparsable recibos go
        /// into the caller's list; a denial comes back in MotivosNegativa.
        /// </summary>
        public VerificaElegibilidadeVm VerificaElegibilidade(string numeroCarteira, string sequencialTransacao, ContratadoConvenio contratadoConvenio, List<Retorno> mensagens)
        {
            // The view model is created before anything is serialized or sent, so every early
            // return below still hands back an object. Once serialization has run, that object
            // carries at least XmlEnvio.
            var retorno = new VerificaElegibilidadeVm();

            // The provider is named by its code at the operator both in the transaction header and
            // in dadosPrestador. validadeCarteira is filled with the current local time, not with
            // a validity read from the card.
            var xmlEnvio = new pedidoElegibilidadeWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.VERIFICA_ELEGIBILIDADE, sequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                pedidoElegibilidade = new ct_elegibilidadeVerifica
                {
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = contratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    },
                    numeroCarteira = numeroCarteira,
                    validadeCarteira = DateTime.Now
                }
            };

            // Two serializations are in play. ToXmlString is kept on the view model for the
            // caller, while ToXmlOmitXmlDeclaration produces the text that actually goes into the
            // SOAP body.
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            // The endpoint comes from the contractor's convênio and is chosen for version V40100.
            // The same convênio supplies the ANS registration placed in the header above.
            string url = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V40100);
            // Only this call's bool result is tested. When it is false the error is added to the
            // caller's list and the returned model has XmlEnvio but no XmlRetorno.
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                // The message joins the convênio's name with the SOAP service's messages flattened
                // by ToStringList, so a caller can tell which operator failed without opening
                // XmlEnvio.
                mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " + contratadoConvenio.Convenio.Nome + " - " + _servicoSoap.Mensagens.ToStringList()));
                return retorno;
            }

            // The body is parsed before it is stored. If XmlToObject throws, the exception leaves
            // this method before XmlRetorno is set, and the caller's list receives nothing.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<respostaElegibilidadeWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // A glosa in place of the recibo ends the call with only MotivosNegativa filled. Item
            // must not be null, since GetType is called on it.
            if (xmlRetorno.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
            {
                // The as-cast cannot yield null here, because the exact runtime type was checked
                // just above. A subclass of ct_motivoGlosa would fail that exact-type test and
                // fall through to the recibo branch.
                var motivoGlosa = xmlRetorno.respostaElegibilidade.Item as ct_motivoGlosa;
                // MotivoGlosaToString turns the single glosa into the text kept in
                // MotivosNegativa. On this path none of the card or beneficiary fields are filled.
                retorno.MotivosNegativa = motivoGlosa.MotivoGlosaToString();
                return retorno;
            }

            // Any Item that is neither a glosa nor a recibo yields null here and is reported as a
            // serialization error.
            var recibo = xmlRetorno.respostaElegibilidade.Item as ct_elegibilidadeRecibo;

            if (recibo == null)
            {
                mensagens.Add(new Exception("Erro na serialização do recibo de elegibilidade!"));
                return retorno;
            }

            // The card number stored on the result is the one returned in the recibo, not the
            // numeroCarteira argument the caller passed in.
            retorno.NumeroCarteira = recibo.numeroCarteira;
            retorno.ValidadeCarteira = recibo.validadeCarteira;
            retorno.NomeBeneficiario = recibo.nomeBeneficiario;
            // Even a successful recibo can carry refusal reasons, so MotivosNegativa is filled
            // from it as well.
            retorno.MotivosNegativa = recibo.motivosNegativa.MotivosGlosaToString();
            return retorno;
        }

        /// <summary>
        /// Requests authorization for a consultation as a procedure request built from the first
        /// appointment's urgency.
        /// </summary>
        public GuiaConsultaVm SolicitacaoConsulta(GuiaConsulta guiaConsulta)
        {
            // A consultation authorization travels in the same solicitacaoProcedimentoWS envelope
            // as an SP/SADT request. The Util helpers below build its pieces from the guide, the
            // contractor and the executing professional.
            var retorno = new GuiaConsultaVm();
            var xmlEnvio = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true)
            };
            // The guide header pairs the operator's ANS registration with the provider's own guide
            // number. The status and cancellation methods later send that same NumeroGuiaPrestador
            // to identify the guide.
            var guia = Util.RetornaCt_guiaCabecalho(guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, guiaConsulta.NumeroGuiaPrestador);
            // AtendimentoRn is handed to the helper as it is, while the methods that build
            // ct_beneficiarioDados inline convert it with BoolToSimNao themselves.
            var beneficiario = Util.RetornaCt_beneficiarioDados(guiaConsulta.BeneficiarioConvenio.NumeroCartao, guiaConsulta.AtendimentoRn);
            // The consultation's executing professional is sent as the requesting professional.
            // The helper also receives the contractor's operator code and name, and the CBO stored
            // on the guide.
            var solicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Contratado.Nome, guiaConsulta.ProfissionalExecutante.Nome, guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo, guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional, guiaConsulta.ProfissionalExecutante.UfConselho.Codigo, guiaConsulta.CboProfissionalExecutante.Codigo);
            // GetPrimeiroAtendimento must return an appointment; its CaraterAtendimento is read
            // below without a null check.
            var atendimento = guiaConsulta.GetPrimeiroAtendimento();
            // The consultation's single procedure, the contractor's CNES and the urgency cast to
            // int are handed to RetornaCt_solicitacaoProcedimento, which assembles the
            // solicitacaoProcedimento body.
            xmlEnvio.solicitacaoProcedimento = Util.RetornaCt_solicitacaoProcedimento(guia, beneficiario, solicitante, guiaConsulta.Procedimento.TabelaProcedimento.Codigo, guiaConsulta.Procedimento.Codigo, guiaConsulta.Procedimento.Descricao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Contratado.Cnes, (int)atendimento.CaraterAtendimento);

            // XmlEnvio is set before the call, so the request text survives any of the failure
            // paths below.
            retorno.XmlEnvio = xmlEnvio.ToXmlString();

            var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V40100);
            // The reply body, when there is one, is read from ResponseContentBody only after the
            // message check below has passed.
            _servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);
            // Failure here is detected by any message left on the SOAP service rather than by the
            // returned bool, so leftover messages from an earlier call on the same ServicoSoap
            // would also end this call.
            if (_servicoSoap.Mensagens.Any())
            {
                // With no glosa code available, null is passed as the code and the flattened
                // transport messages become the description.
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }

            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados splits the reply into either a message-level glosa or the service
            // authorization. The code below assumes that when glosa is null, autorizacaoServico is
            // set.
            xmlRetorno.GetDados(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);
            if (glosa != null)
            {
                // codigoGlosa arrives as text and is converted with ToInt before ServicoGlosa
                // pairs it with the operator's description.
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }
            // A refusal on the whole authorization uses only the first reason code. Otherwise only
            // the first authorized service is checked and its first glosa reported, so later
            // services are never inspected.
            if (autorizacaoServico.motivosNegativa != null)
            {
                // FirstOrDefault on the refusal list yields a null element when the list is empty;
                // ToInt then receives null.
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServico.motivosNegativa.FirstOrDefault().ToInt());
            }
            else
            {
                // servicosAutorizados must not be null on this path, because FirstOrDefault is
                // called on it directly. An empty list yields null, and the null-conditional test
                // then leaves StatusGlosa unset, so a reply with no services and no refusal
                // reports no glosa.
                var procedimentoAutorizado = autorizacaoServico.servicosAutorizados.FirstOrDefault();
                if (procedimentoAutorizado?.motivosNegativa != null)
                    retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }

            // The clock is read once, so hour, minute and second all come from the same instant.
            var dt = DateTime.Now;
            var dtAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;

            // The operator's status code is cast straight to StatusSolicitacao, so the enum's
            // numeric values have to match the codes the operator sends.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            // The operator's guide number returned here is what the cancellation methods later
            // send back as numeroGuiaOperadora.
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            // The date comes from the operator's dataAutorizacao, but the time of day comes from
            // the local clock at the moment the reply is processed, because the operator sends
            // only a date here. For example, an authorization dated 2 March that is read at
            // 14:05:09 on 3 March becomes 2 March 14:05:09. The other authorization methods copy
            // dataAutorizacao unchanged.
            retorno.DataAutorizacao = new DateTime(dtAutorizacao.Year, dtAutorizacao.Month, dtAutorizacao.Day, dt.Hour, dt.Minute, dt.Second);
            // The validity of the password is copied unchanged. Unlike DataAutorizacao above, it
            // gets no time-of-day adjustment.
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;
            return retorno;
        }

        /// <summary>
        /// Queries the current authorization status of a consultation guide by provider guide
        /// number.
        /// </summary>
        public GuiaConsultaVm StatusAutorizacaoGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            var retorno = new GuiaConsultaVm();
            // The header carries the contractor's convênio registration, while
            // identificacaoSolicitacao takes registroANS from the beneficiary's convênio. The two
            // agree only when beneficiary and contractor are linked to the same convênio.
            var xmlEnvio = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho
                    {
                        registroANS = guiaConsulta.BeneficiarioConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = guiaConsulta.AtendimentoRn.BoolToSimNao()
                    },
                    dadosContratado = new ct_contratadoDados
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    }
                }
            };

            retorno.XmlEnvio = xmlEnvio.ToXmlString();

            // Status queries have their own endpoint on the convênio, separate from the one used
            // for authorization requests.
            var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V40100);
            // A failed SoapRequest ends the call with the transport messages as a glosa; otherwise
            // parsing goes on with whatever ResponseContentBody holds after the call.
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }

            // The status reply is parsed as situacaoAutorizacaoWS, a different root type from the
            // authorization reply, even though it carries the same authorization payload.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDadosAutorizacaoServico reads the service authorization out of the status reply.
            // As in the request, a null glosa means the authorization object is used without
            // further checks.
            xmlRetorno.GetDadosAutorizacaoServico(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // Same order as the request: the global refusal wins; otherwise only the first
            // authorized service's first glosa is read.
            if (autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServico.motivosNegativa.FirstOrDefault().ToInt());
            }
            else
            {
                // As in the consultation request, servicosAutorizados must be non-null here, and
                // an empty list leaves StatusGlosa unset.
                var procedimentoAutorizado = autorizacaoServico.servicosAutorizados.FirstOrDefault();
                if (procedimentoAutorizado?.motivosNegativa != null)
                    retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }

            // These four fields are filled even when a refusal glosa was set just above, because
            // only the message-level glosa ends the method early.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            // The authorization date is copied as received, with its own time of day, unlike the
            // combination of local time and date built in SolicitacaoConsulta.
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            return retorno;
        }

        /// <summary>
        /// Cancels a consultation guide by provider and operator guide numbers and reports the
        /// operator's status for that guide.
        /// </summary>
        public GuiaConsultaVm CancelaGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            var retorno = new GuiaConsultaVm();

            // The guide to cancel is named by both the provider's and the operator's guide
            // numbers, each taken from the stored consultation guide. The provider code appears in
            // both the header and dadosPrestador.
            var xmlEnvio = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                cancelaGuia = new ct_guiaCancelamento
                {
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    },
                    tipoCancelamento = new ct_guiaCancelamentoTipoCancelamento
                    {
                        Items = new object[] {
                           new ct_guiaCancelamentoTipoCancelamentoTipoCancelamentoGuia
                           {
                               // Every cancellation in this class sends this same tipoGuia value,
                               // whether the guide is a consultation, SP/SADT or hospital stay.
                               tipoGuia = dm_tipoGuia.Item1,
                               numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador,
                               numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora
                           }
                        }
                    }
                }
            };
            retorno.XmlEnvio = xmlEnvio.ToXmlString();

            // Cancellation has its own endpoint on the convênio, also chosen by version V40100.
            var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V40100);
            // A failed SoapRequest ends the call with the transport messages as a glosa; otherwise
            // the reply body is parsed as a cancellation recibo directly.
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }

            // The reply is parsed as a cancellation recibo, whether or not the operator accepted
            // the cancellation. The glosa test below tells those cases apart.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados returns either a glosa for the whole cancellation or the recibo that lists
            // a status for each guide.
            xmlRetorno.GetDados(out ct_motivoGlosa motivoGlosa, out ct_guiaCancelamentoRecibo guiaCancelamento);
            if (motivoGlosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoGlosa.codigoGlosa.ToInt(), motivoGlosa.descricaoGlosa);
                return retorno;
            }

            // The recibo's retornoStatus must hold the canceled-guides type; any other type makes
            // this cast throw InvalidCastException. A reply whose guides do not include this
            // provider guide number leaves StatusCancelamento unset.
            var guiaCancelada = ((ct_guiaCancelamentoReciboRetornoStatusGuiasCanceladas)guiaCancelamento.retornoStatus.Item).dadosGuia.FirstOrDefault(x => x.numeroGuiaPrestador == guiaConsulta.NumeroGuiaPrestador);
            if (guiaCancelada != null)
            {
                // As with StatusSolicitacao, the operator's statusCancelamento code is cast
                // straight to StatusCancelamento, so that enum's numeric values must match the
                // codes the operator sends.
                retorno.StatusCancelamento = (StatusCancelamento)guiaCancelada.statusCancelamento.ToInt();
            }

            return retorno;
        }

        /// <summary>
        /// Sends one consultation as a one-guide billing batch and returns the protocol number.
        /// </summary>
        public GuiaConsultaVm LoteGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            var retorno = new GuiaConsultaVm();
            // The batch endpoint is looked up before the guide is built. Nothing is sent until the
            // guide and XmlEnvio are ready further down.
            var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V40100);
            // The header and lot number wrap a batch that holds exactly one guide. guiasTISS is
            // assigned inside whichever branch runs below.
            var xmlEnvio = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = guiaConsulta.NumeroLote
                }
            };
            // Contractors that are a Prestador with UtilizarProfissionalExecutante set bill a
            // consultation as an SP/SADT guide with one executed procedure. All others send a
            // consultation guide.
            var guiaProfissional = guiaConsulta.ContratadoConvenio.Contratado as Prestador;
            if (guiaProfissional != null && guiaProfissional.UtilizarProfissionalExecutante)
            {

                // Only the first appointment is used. An empty list ends the call with a glosa
                // message and nothing is sent.
                var atendimento = guiaConsulta.Atendimentos.FirstOrDefault();
                if (atendimento == null)
                {
                    retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, "Nenhum Atendimento foi encontrado!");
                    return retorno;
                }

                // The SP/SADT guide reuses the operator guide number as senha. Missing
                // authorization or validity dates fall back to the current time, so a consultation
                // with no stored authorization is still sent with the moment of sending as its
                // dates.
                var guia = new ctm_spsadtGuia
                {
                    cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia
                    {
                        registroANS = guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador
                    },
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
                        atendimentoRN = guiaConsulta.AtendimentoRn.BoolToSimNao()
                    },
                    dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante
                    {
                        contratadoSolicitante = new ct_contratadoDados
                        {
                            Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                        },
                        nomeContratadoSolicitante = guiaConsulta.ContratadoConvenio.Contratado.Nome,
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
                        caraterAtendimento = Util.CaraterAtendimentoParse((int)atendimento.CaraterAtendimento),
                        indicacaoClinica = atendimento.IndicacaoClinica
                    },
                    dadosExecutante = new ctm_spsadtGuiaDadosExecutante
                    {
                        contratadoExecutante = new ct_contratadoDados
                        {
                            Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                        },
                        CNES = guiaConsulta.ProfissionalExecutante.Cnes
                    },
                    dadosAtendimento = new ctm_spsadtAtendimento
                    {
                        tipoAtendimento = Util.TipoAtendimentoParse((int)atendimento.TipoAtendimento),
                        indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaConsulta.IndicacaoAcidente)
                    }
                };

                var procedimentoExecutados = new List<ct_procedimentoExecutadoSadt>();
                // The one team member is identified by the professional's CPF. CBO, council and UF
                // come from the same professional and from the guide's CBO.
                var equipeSadt = new List<ct_identEquipeSADT>()
                {
                    new ct_identEquipeSADT
                    {
                        // A single team entry is built with grauPart Item00 and reused for the one
                        // executed procedure. grauPartSpecified has to be true or the serializer
                        // leaves grauPart out.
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

                // Execution date, start and end are separate reads of the clock, so start and end
                // differ by at most a few ticks and no real duration is sent. quantidadeExecutada
                // goes through Convert.ToInt32; for a decimal or double quantity that rounds half
                // to even, so 2.5 is sent as "2" and 3.5 as "4".
                procedimentoExecutados.Add(new ct_procedimentoExecutadoSadt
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
                        descricaoProcedimento = guiaConsulta.Procedimento.Descricao
                    },
                    quantidadeExecutada = Convert.ToInt32(guiaConsulta.QuantidadeSolicitada).ToString(),
                    equipeSadt = equipeSadt.ToArray()
                });
                // The array always has exactly one element, built from guiaConsulta.Procedimento
                // rather than from the appointments.
                guia.procedimentosExecutados = procedimentoExecutados.ToArray();

                // Items is typed object[], which lets the same batch field hold either an SP/SADT
                // guide or a consultation guide.
                xmlEnvio.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
                {
                    Items = new object[] {
                        guia
                    }
                };
            }
            else
            {
                // The plain consultation guide sends the contractor's CNES, whereas the SP/SADT
                // branch above takes CNES from the executing professional. dataAtendimento falls
                // back to now when the guide has no authorization date.
                var guia = new ctm_consultaGuia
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
                        atendimentoRN = guiaConsulta.AtendimentoRn.BoolToSimNao()
                    },
                    contratadoExecutante = new ctm_consultaGuiaContratadoExecutante
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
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
                            codigoProcedimento = guiaConsulta.Procedimento.Codigo
                        }
                    }
                };

                xmlEnvio.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
                {
                    Items = new object[] {
                        guia
                    }
                };
            }

            // XmlEnvio is written only here, after either branch has filled guiasTISS. The early
            // return for a missing appointment therefore leaves XmlEnvio empty on the result.
            retorno.XmlEnvio = xmlEnvio.ToXmlString();

            // A failed SoapRequest ends the call with the transport messages as a glosa; otherwise
            // the body is parsed as a receipt protocol directly.
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }

            // The reply is parsed as a receipt protocol, the same root type the two SP/SADT batch
            // methods use.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados separates a batch-level glosa from the receipt protocol. Below, only
            // detalheProtocolo is read from the protocol.
            xmlRetorno.GetDados(out ct_motivoGlosa motivoGlosa, out ct_protocoloRecebimento prestadorEnvio);
            if (motivoGlosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoGlosa.codigoGlosa.ToInt(), motivoGlosa.descricaoGlosa);
                return retorno;
            }

            // On success only the protocol number is read; per-guide glosas in the protocol are
            // not examined here.
            retorno.NumeroProtocolo = prestadorEnvio.detalheProtocolo.numeroProtocolo;

            return retorno;
        }

        /// <summary>
        /// Requests SP/SADT authorization for all requested procedures in one guide.
        /// </summary>
        public GuiaSpSadtVm SolicitacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, ContratadoConvenio contratadoConvenioExecutante)
        {
            var retorno = new GuiaSpSadtVm();
            // The executing contractor, when given, takes precedence for the header, the guide
            // header, the requester data and the executante block. When it is null, the requesting
            // contractor is used.
            var contratadoConvenio = contratadoConvenioExecutante ?? guiaSpSadt.ContratadoConvenioSolicitante;
            // Only the header is set at construction. solicitacaoProcedimento is assigned once all
            // its parts below have been built.
            var xmlEnvio = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaSpSadt.SequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true)
            };
            // RegistroAns here comes from the chosen contractor's convênio, which is the executing
            // one whenever that contractor was passed.
            var guia = Util.RetornaCt_guiaCabecalho(contratadoConvenio.Convenio.RegistroAns, guiaSpSadt.NumeroGuiaPrestador);
            var beneficiario = Util.RetornaCt_beneficiarioDados(guiaSpSadt.BeneficiarioConvenio.NumeroCartao, guiaSpSadt.AtendimentoRn);
            // The requesting professional and the CBO always come from the guide, even when the
            // contractor fields come from the executing contractor.
            var solicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Contratado.Nome, guiaSpSadt.ProfissionalSolicitante.Nome, guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo, guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional, guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo, guiaSpSadt.CboProfissionalSolicitante.Codigo);
            // Each requested procedure becomes one element, in the guide's order. Quantities are
            // written with the invariant culture, so 1.5 is sent as "1.5" rather than the pt-BR
            // "1,5". An empty list sends an empty procedimentosSolicitados array.
            var procedimentos = guiaSpSadt.ProcedimentosSolicitados.Select(procedimentoSolicitado => new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
            {
                procedimento = new ct_procedimentoDados
                {
                    codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                    codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                    descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                },
                quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
            }).ToList();
            // numeroGuiaPrincipal ties the request to a main guide. The request date is the
            // current time rather than a stored date, and no clinical attachment or observation is
            // sent.
            xmlEnvio.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = guia,
                    numeroGuiaPrincipal = guiaSpSadt.NumeroGuiaPrincipal,
                    dadosBeneficiario = beneficiario,
                    dadosSolicitante = solicitante,
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = guiaSpSadt.IndicacaoClinica,
                    procedimentosSolicitados = procedimentos.ToArray(),
                    anexoClinico = null,
                    observacao = null
                }
            };

            // dadosExecutante is set only when an executing contractor is passed; otherwise the
            // element stays absent from the request.
            if (contratadoConvenioExecutante != null)
            {
                // The as-cast returns the ctm_spsadtSolicitacaoGuia assigned just above, so the
                // executor block is attached to that same request object before serialization.
                var spsadt = xmlEnvio.solicitacaoProcedimento.Item as ctm_spsadtSolicitacaoGuia;
                if (spsadt != null)
                {
                    // dadosExecutante carries only the executing contractor's operator code and
                    // CNES. Its name and professionals are not sent in this block.
                    spsadt.dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                    {
                        codigonaOperadora = contratadoConvenioExecutante.CodigoNaOperadora,
                        CNES = contratadoConvenioExecutante.Contratado.Cnes
                    };
                }
            }

            // The endpoint always comes from the requesting contractor's convênio, even when an
            // executing contractor supplied the header and provider codes.
            var url = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V40100);
            // XmlEnvio is captured after dadosExecutante was attached, so the stored XML matches
            // the final request.
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            _servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);
            if (_servicoSoap.Mensagens.Any())
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }
            // Parsing uses the same autorizacaoProcedimentoWS type as the consultation request, so
            // both methods read the same reply layout.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados fills exactly one side in the cases handled below: a message-level glosa,
            // or the service authorization used in the rest of the method.
            xmlRetorno.GetDados(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // Status, guide number and dates are filled before the refusal check, so a refused
            // request still returns them.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // A global refusal keeps only its first code and returns before the per-service list
            // is built, so ServicosAutorizadosVm stays empty.
            if (autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServico.motivosNegativa.FirstOrDefault().ToInt());
                return retorno;
            }

            // servicosAutorizados must be non-null when there is no global refusal; each service
            // reports only its first glosa.
            foreach (var procedimentoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                // Each authorized service becomes one ServicoAutorizadoVm carrying the table code
                // converted with ToInt, the procedure code, and the authorized quantity as
                // received.
                var servicoAutorizado = new ServicoAutorizadoVm
                {
                    CodigoTabela = procedimentoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = procedimentoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = procedimentoAutorizado.quantidadeAutorizada
                };
                // A refusal on a single service keeps its first glosa code and description. An
                // empty refusal list leaves both null through the null-conditional operators while
                // the service is still added.
                if (procedimentoAutorizado.motivosNegativa != null)
                    servicoAutorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                retorno.ServicosAutorizadosVm.Add(servicoAutorizado);
            }

            return retorno;
        }

        /// <summary>
        /// Queries the authorization status of an SP/SADT guide using the requesting contractor.
        /// </summary>
        public GuiaSpSadtVm StatusAutorizacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt)
        {
            var retorno = new GuiaSpSadtVm();
            // The header and dadosContratado use the requesting contractor only, since this query
            // has no executing-contractor parameter. registroANS in the identification again comes
            // from the beneficiary's convênio.
            var xmlEnvio = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaSpSadt.SequencialTransacao, guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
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
                        atendimentoRN = guiaSpSadt.AtendimentoRn.BoolToSimNao()
                    },
                    dadosContratado = new ct_contratadoDados
                    {
                        Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    }
                }
            };

            // The endpoint follows the requesting contractor's convênio, the same one that
            // supplies the header.
            var url = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V40100);
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            // Same helper as the consultation status query. When glosa is null, autorizacaoServico
            // is used without a null check.
            xmlRetorno.GetDadosAutorizacaoServico(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);

            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // Status, guide number and dates are copied before any refusal is examined, so they
            // reach the caller in every case except a message-level glosa.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // Same rule as the request: the global refusal returns early with an empty service
            // list.
            if (autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServico.motivosNegativa.FirstOrDefault().ToInt());
                return retorno;
            }

            // Each service is mapped exactly as in SolicitacaoGuiaSpSadt, so request and query
            // fill ServicosAutorizadosVm with the same shape.
            foreach (var procedimentoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                var servicoAutorizado = new ServicoAutorizadoVm
                {
                    CodigoTabela = procedimentoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = procedimentoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = procedimentoAutorizado.quantidadeAutorizada
                };
                if (procedimentoAutorizado.motivosNegativa != null)
                    servicoAutorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                retorno.ServicosAutorizadosVm.Add(servicoAutorizado);
            }

            return retorno;
        }

        /// <summary>
        /// Cancels an SP/SADT guide, choosing the contractor from the executed procedure linked to
        /// the given requested procedure.
        /// </summary>
        public GuiaSpSadtVm CancelaGuiaSpSadt(GuiaSpSadt guiaSpSadt, long procedimentoSolicitadoId)
        {
            var retorno = new GuiaSpSadtVm();
            // The predicate reads ProcedimentoSolicitado.Id on each executed procedure it visits,
            // so those links must be non-null. Among executed procedures tied to the same
            // requested procedure, the first in list order is chosen.
            var procedimentoExecutado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault(x => x.ProcedimentoSolicitado.Id == procedimentoSolicitadoId);
            // An executed procedure tied to the given requested procedure switches the
            // cancellation to its executing contractor. With no match, the guide's requesting
            // contractor is used. Either way the whole guide is cancelled, not the single
            // procedure.
            var contratadoConvenioSolicitante = procedimentoExecutado == null ? guiaSpSadt.ContratadoConvenioSolicitante : procedimentoExecutado.ContratadoConvenioExecutante;
            // The chosen contractor fills both the transaction header and dadosPrestador, so the
            // operator sees the cancellation coming from that contractor.
            var xmlEnvio =
                new cancelaGuiaWS
                {
                    cabecalho =
                        Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaSpSadt.SequencialTransacao,
                            contratadoConvenioSolicitante.CodigoNaOperadora,
                            contratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                    cancelaGuia =
                        new ct_guiaCancelamento
                        {
                            dadosPrestador = new ct_contratadoDados
                            {
                                Item = contratadoConvenioSolicitante.CodigoNaOperadora,
                                ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                            },
                            tipoCancelamento =
                                new ct_guiaCancelamentoTipoCancelamento
                                {
                                    Items =
                                        new object[]
                                        {
                                            new ct_guiaCancelamentoTipoCancelamentoTipoCancelamentoGuia
                                            {
                                                tipoGuia = dm_tipoGuia.Item1,
                                                numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                                                numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora
                                            }
                                        }
                                }
                        }
                };

            // The endpoint follows the chosen contractor's convênio, so cancelling through an
            // executing contractor uses that contractor's convênio endpoint, not necessarily the
            // one the guide was requested through.
            var url =
                contratadoConvenioSolicitante.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V40100);
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }

            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            // As in the other cancellations, a null glosa means the recibo is used without a null
            // check.
            xmlRetorno.GetDados(out ct_motivoGlosa glosa, out ct_guiaCancelamentoRecibo guiaCancelamento);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // The cast requires the canceled-guides type. Only the entry whose provider guide
            // number matches is read.
            var guiaCancelada =
                ((ct_guiaCancelamentoReciboRetornoStatusGuiasCanceladas)guiaCancelamento.retornoStatus.Item)
                .dadosGuia.FirstOrDefault(x => x.numeroGuiaPrestador == guiaSpSadt.NumeroGuiaPrestador);

            if (guiaCancelada != null)
            {
                retorno.StatusCancelamento = (StatusCancelamento)guiaCancelada.statusCancelamento.ToInt();
            }

            return retorno;
        }

        /// <summary>
        /// Builds one billing batch for several SP/SADT guides, all under the same executing
        /// contractor, and collects executed procedures per guide from the reply.
        /// </summary>
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, string sequencialTransacao, string numeroLote, IList<GuiaSpSadt> guiasSpSadt)
        {
            var retorno = new GuiaSpSadtVm();
            // The batch header names the executing contractor, which sends the whole lot no matter
            // which contractor requested each guide.
            var xmlEnvio = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, sequencialTransacao, contratadoConvenioExecutante.CodigoNaOperadora, contratadoConvenioExecutante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = numeroLote
                }
            };
            // Guides are collected as ctm_spsadtGuia so the list can be turned into the batch's
            // Items array once the loop ends.
            var listGuias = new List<ctm_spsadtGuia>();
            // Each input guide becomes one batch guide, in input order. An empty list still
            // produces and sends a batch with no guides.
            foreach (var guiaSpSadt in guiasSpSadt)
            {
                // Authorization dates fall back to the current time when missing, and senha
                // repeats the operator guide number. The request date is DataSolicitacao as
                // stored, and registroANS comes from each guide's own requesting contractor.
                var guia = new ctm_spsadtGuia
                {
                    cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia
                    {
                        registroANS = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador
                    },
                    dadosAutorizacao = new ct_autorizacaoSADT
                    {
                        numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora,
                        dataAutorizacao = guiaSpSadt.DataAutorizacao ?? DateTime.Now,
                        senha = guiaSpSadt.NumeroGuiaOperadora,
                        dataValidadeSenha = guiaSpSadt.DataValidade ?? DateTime.Now
                    },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = guiaSpSadt.AtendimentoRn.BoolToSimNao()
                    },
                    dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante
                    {
                        contratadoSolicitante = new ct_contratadoDados
                        {
                            Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                        },
                        nomeContratadoSolicitante = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome,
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
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                        },
                        CNES = contratadoConvenioExecutante.Contratado.Cnes
                    },
                    dadosAtendimento = new ctm_spsadtAtendimento
                    {
                        tipoAtendimento = Util.TipoAtendimentoParse((int)guiaSpSadt.TipoAtendimento),
                        indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaSpSadt.IndicacaoAcidente)
                    }
                };

                var procedimentoExecutados = new List<ct_procedimentoExecutadoSadt>();

                // Only executed procedures whose Id is 0 go into the batch, so items that already
                // carry a persisted Id are left out. A guide whose executed procedures all have an
                // Id is still sent, with an empty procedimentosExecutados array.
                foreach (var procedimentoSolicitado in guiaSpSadt.ProcedimentosExecutados.Where(x => x.Id == 0))
                {
                    // The execution date is the date part of DataExecucaoInicial, while the times
                    // keep the full start and end values; a start at 10:30 gives dataExecucao at
                    // midnight of that day and horaInicial at 10:30. No equipeSadt is sent for
                    // these procedures.
                    procedimentoExecutados.Add(new ct_procedimentoExecutadoSadt
                    {
                        dataExecucao = procedimentoSolicitado.DataExecucaoInicial.Date,
                        horaInicial = procedimentoSolicitado.DataExecucaoInicial,
                        horaInicialSpecified = true,
                        horaFinal = procedimentoSolicitado.DataExecucaoFinal,
                        horaFinalSpecified = true,
                        procedimento = new ct_procedimentoDados
                        {
                            codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                            codigoProcedimento = procedimentoSolicitado.ProcedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = procedimentoSolicitado.ProcedimentoSolicitado.Procedimento.Descricao
                        },
                        quantidadeExecutada = procedimentoSolicitado.QuantidadeExecutada.ToString(CultureInfo.InvariantCulture)
                    });
                }

                // The array is replaced on each guide, so each guide carries only its own new
                // executed procedures.
                guia.procedimentosExecutados = procedimentoExecutados.ToArray();

                listGuias.Add(guia);
            }

            // listGuias.ToArray() yields a ctm_spsadtGuia[] that is stored in an object[] field
            // through array covariance. Writing any other type into that array later would throw
            // ArrayTypeMismatchException.
            xmlEnvio.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
            {
                Items = listGuias.ToArray()
            };

            // The endpoint comes from the executing contractor's convênio, matching the header.
            var url = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V40100);

            retorno.XmlEnvio = xmlEnvio.ToXmlString();

            // A failed SoapRequest ends the call with the transport messages as a glosa; otherwise
            // the body is parsed as a receipt protocol directly.
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados separates a batch-level glosa from the protocol. Only a null glosa lets the
            // protocol's details be read below.
            xmlRetorno.GetDados(out ct_motivoGlosa glosa, out ct_protocoloRecebimento retornoRecebimento);

            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // The protocol number is set before the loop over guides, so it is still returned when
            // a guide's glosa ends the method.
            retorno.NumeroProtocolo = retornoRecebimento.detalheProtocolo.numeroProtocolo;

            // Cast<ct_guiaDados> throws InvalidCastException as soon as an item in the protocol is
            // some other type. A null item passes the cast, which is why the loop still checks for
            // null.
            foreach (var guiaDados in retornoRecebimento.detalheProtocolo.dadosGuiasProtocolo.Items.Cast<ct_guiaDados>())
            {
                if (guiaDados != null)
                {
                    if (guiaDados.glosaGuia != null)
                    {
                        // The first guide that carries a glosa stops the loop and only that
                        // guide's first glosa is reported. Procedures already added to
                        // ServicosExecutadosVm from earlier guides stay in the result.
                        retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(guiaDados.glosaGuia[0].codigoGlosa.ToInt(), guiaDados.glosaGuia[0].descricaoGlosa);
                        return retorno;
                    }

                    // procedimentosRealizados may be null for a guide, and such a guide adds
                    // nothing. Each realized procedure becomes one ServicoExecutadoVm tagged with
                    // its provider guide number, so callers can match the results back to their
                    // guides.
                    if (guiaDados.procedimentosRealizados != null)
                        foreach (var procedimentoRealizado in guiaDados.procedimentosRealizados)
                        {
                            retorno.ServicosExecutadosVm.Add(new ServicoExecutadoVm
                            {
                                NumeroGuiaPrestador = guiaDados.numeroGuiaPrestador,
                                CodigoTabela = procedimentoRealizado.procedimento.codigoTabela.ToInt(),
                                CodigoProcedimento = procedimentoRealizado.procedimento.codigoProcedimento,
                                QuantidadeExecutada = procedimentoRealizado.quantidadeExecutada
                            });
                        }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Bills a single SP/SADT guide, sending every requested procedure as executed by the given
        /// professional, and fills status, guide number and date from the reply.
        /// </summary>
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, Profissional profissionalExecutante, string sequencialTransacao, string numeroLote, GuiaSpSadt guiaSpSadt)
        {
            var retorno = new GuiaSpSadtVm();
            var xmlEnvio = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, sequencialTransacao, contratadoConvenioExecutante.CodigoNaOperadora, contratadoConvenioExecutante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = numeroLote
                }
            };
            // The guide block is built as in the list overload: requester data from the guide, and
            // executor data from contratadoConvenioExecutante.
            var guia = new ctm_spsadtGuia
            {
                cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia
                {
                    registroANS = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                    numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador
                },
                dadosAutorizacao = new ct_autorizacaoSADT
                {
                    numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora,
                    dataAutorizacao = guiaSpSadt.DataAutorizacao ?? DateTime.Now,
                    senha = guiaSpSadt.NumeroGuiaOperadora,
                    dataValidadeSenha = guiaSpSadt.DataValidade ?? DateTime.Now
                },
                dadosBeneficiario = new ct_beneficiarioDados
                {
                    numeroCarteira = guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                    atendimentoRN = guiaSpSadt.AtendimentoRn.BoolToSimNao()
                },
                dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante
                {
                    contratadoSolicitante = new ct_contratadoDados
                    {
                        Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    },
                    nomeContratadoSolicitante = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome,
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
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    },
                    CNES = contratadoConvenioExecutante.Contratado.Cnes
                },
                dadosAtendimento = new ctm_spsadtAtendimento
                {
                    tipoAtendimento = Util.TipoAtendimentoParse((int)guiaSpSadt.TipoAtendimento),
                    indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaSpSadt.IndicacaoAcidente)
                }
            };

            var procedimentoExecutados = new List<ct_procedimentoExecutadoSadt>();
            var equipeSadt = new List<ct_identEquipeSADT>()
                {
                    new ct_identEquipeSADT
                    {
                        // The team member is identified by the code the professional has on the
                        // convênio returned by RetornaIdConvenioDaldaren, sent as a CNPJ.
                        // GetContratadoConvenio must find that link, or the chained
                        // CodigoNaOperadora access fails.
                        grauPart = dm_grauPart.Item00,
                        grauPartSpecified = true,
                        codProfissional = new ct_identEquipeSADTCodProfissional
                        {
                            Item = profissionalExecutante.GetContratadoConvenio(Convenio.RetornaIdConvenioDaldaren()).CodigoNaOperadora,
                            ItemElementName = ItemChoiceType4.codigoPrestadorNaOperadora
                        },
                        CBOS = Util.IntToEnumCbo(profissionalExecutante.GetProfissionalCbo(null).Cbo.Codigo),
                        UF = Util.IntToEnumUf(profissionalExecutante.UfConselho.Codigo),
                        conselho = Util.IntToEnumConselhoProfissional(profissionalExecutante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = profissionalExecutante.NumeroConselhoProfissional,
                        nomeProf = profissionalExecutante.Nome
                    }
                };

            // Every requested procedure is billed as executed, timed from the clock and with its
            // quantity passed through Convert.ToInt32 as in LoteGuiaConsulta. Each entry gets a
            // fresh array from ToArray, but all the arrays hold the same team object.
            foreach (var procedimentoSolicitado in guiaSpSadt.ProcedimentosSolicitados)
            {
                procedimentoExecutados.Add(new ct_procedimentoExecutadoSadt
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
                    equipeSadt = equipeSadt.ToArray()
                });
            }
            // With no requested procedures, the guide is sent with an empty
            // procedimentosExecutados array.
            guia.procedimentosExecutados = procedimentoExecutados.ToArray();

            xmlEnvio.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
            {
                Items = new object[] {
                    guia
                }
            };

            // The batch endpoint comes from the executing contractor's convênio.
            var url = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V40100);

            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            // This overload throws InvalidOperationException with the transport messages when the
            // request fails, instead of returning a view model carrying a glosa as the other batch
            // overload does. Callers have to catch it.
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                throw new InvalidOperationException(_servicoSoap.Mensagens.ToStringList());
            }
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            // Unlike the list overload, failures after this point are reported through the result
            // rather than by throwing.
            xmlRetorno.GetDados(out ct_motivoGlosa glosa, out ct_protocoloRecebimento retornoRecebimento);

            if (glosa != null)
            {
                // A glosa on the whole batch, or on any guide, is reported as NegadoBeneficiario,
                // whatever the glosa code is.
                retorno.StatusSolicitacao = StatusSolicitacao.Negado;
                // Negado is set before the glosa is mapped through ServicoGlosa, so the caller
                // sees both a refused status and its reason, with no protocol number.
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // As in the list overload, the protocol number survives a later guide glosa because it
            // is set before the loop.
            retorno.NumeroProtocolo = retornoRecebimento.detalheProtocolo.numeroProtocolo;

            // Each protocol item is cast to ct_guiaDados as in the list overload, so an item of
            // any other type throws.
            foreach (var guiaDados in retornoRecebimento.detalheProtocolo.dadosGuiasProtocolo.Items.Cast<ct_guiaDados>())
            {

                if (guiaDados != null)
                {
                    if (guiaDados.glosaGuia != null)
                    {
                        // A guide glosa stops the loop at once. Procedures already copied from
                        // earlier guides stay in ServicosExecutadosVm, while StatusSolicitacao
                        // becomes Negado.
                        retorno.StatusSolicitacao = StatusSolicitacao.Negado;
                        retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(guiaDados.glosaGuia[0].codigoGlosa.ToInt(), guiaDados.glosaGuia[0].descricaoGlosa);
                        return retorno;
                    }

                    // Each guide without a glosa overwrites the status, the operator guide number
                    // and the date. With several guides in the protocol, the last one processed
                    // decides these fields.
                    retorno.StatusSolicitacao = StatusSolicitacao.Autorizado;
                    // The operator guide number comes from the protocol entry, not from the guide
                    // that was sent.
                    retorno.NumeroGuiaOperadora = guiaDados.numeroGuiaOperadora;
                    // The realization date of the guide is stored as the authorization date.
                    retorno.DataAutorizacao = guiaDados.dataRealizacao;

                    // Unlike the list overload, each realized procedure also carries its start and
                    // end times.
                    if (guiaDados.procedimentosRealizados != null)
                        foreach (var procedimentoRealizado in guiaDados.procedimentosRealizados)
                        {
                            retorno.ServicosExecutadosVm.Add(new ServicoExecutadoVm
                            {
                                NumeroGuiaPrestador = guiaDados.numeroGuiaPrestador,
                                CodigoTabela = procedimentoRealizado.procedimento.codigoTabela.ToInt(),
                                CodigoProcedimento = procedimentoRealizado.procedimento.codigoProcedimento,
                                QuantidadeExecutada = procedimentoRealizado.quantidadeExecutada,
                                HoraInicial = procedimentoRealizado.horaInicial,
                                HoraFinal = procedimentoRealizado.horaFinal
                            });
                        }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Requests the payment statement for one payment date and returns it as XML, or null with
        /// Mensagens set on failure.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, DateTime dataPagamento)
        {
            // The header's transaction sequence is the literal "1". The request asks for a payment
            // statement whose period is the single dataPagamento, stamped with the current time as
            // the request date.
            var xmlEnvio = new solicitacaoDemonstrativoRetornoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1", contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao
                {
                    Item = new ct_demonstrativoSolicitacaoDemonstrativoPagamento
                    {
                        dadosPrestador = new ct_contratadoDados
                        {
                            Item = contratadoConvenio.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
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

            // The statement endpoint comes from the contractor's convênio for version V40100.
            var url = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss.V40100);

            // This call passes null where the other methods pass string.Empty, and it writes the
            // namespace literal instead of _xmlnSoap. The value of that literal is the same.
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, null, @"http://www.w3.org/2003/05/soap-envelope"))
            {
                // On failure the public Mensagens property is replaced by the service's own
                // message list and null is returned. Callers must test for null and then read
                // Mensagens.
                Mensagens = _servicoSoap.Mensagens;
                return null;
            }

            // The parsed reply is serialized again rather than returning ResponseContentBody as
            // received, and a message-level glosa in it is not checked.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();
            // The statement is returned as serialized XML through ToXmlStringPadraoAns rather than
            // as a view model, and no glosa in the reply is inspected.
            return xmlRetorno.ToXmlStringPadraoAns();
        }

        /// <summary>
        /// Requests the statement for a title number and returns it inside a full TISS message.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, string numeroTitulo)
        {
            // Util.GetSolicitacaoDemonstrativoRetorno builds the whole request from the
            // contractor's operator code, the ANS registration and the title number. The header is
            // not built here.
            var xmlEnvio = Util.GetSolicitacaoDemonstrativoRetorno(contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, numeroTitulo);

            // This is the same endpoint as the payment-date overload.
            var url = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss.V40100);

            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, null, @"http://www.w3.org/2003/05/soap-envelope"))
            {
                // The failure contract is the same as in the other overload: Mensagens is replaced
                // and null is returned.
                Mensagens = _servicoSoap.Mensagens;
                return null;
            }
            // Only cabecalho and demonstrativoRetorno are taken from the parsed reply.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();

            // The reply is wrapped again in a mensagemTISS with the operator's header and an empty
            // epilogue hash, so the string returned has the full message layout rather than the
            // bare web-service response.
            var mensagemTiss = new mensagemTISS
            {
                cabecalho = xmlRetorno.cabecalho,
                Item = new operadoraPrestador
                {
                    ItemElementName = ItemChoiceType3.demonstrativosRetorno,
                    Item = xmlRetorno.demonstrativoRetorno
                },
                epilogo = new epilogo
                {
                    hash = string.Empty
                }
            };

            return mensagemTiss.ToXmlStringPadraoAns();
        }

        /// <summary>
        /// Método de Solicitação de Guias de Internação
        /// </summary>
        public GuiaInternacaoVm SolicitacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            var retorno = new GuiaInternacaoVm();
            // The header and guide fields use the requesting contractor. The hospital where the
            // stay should take place is sent separately in dadosHospitalSolicitado.
            var xmlEnvio = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true)
            };
            // indicadorOPME and indicadorQuimio are both sent as S for every stay request,
            // whatever the guide holds. diagnosticoCID always has one element, which is null when
            // CidPrincipal is missing.
            var guia = new ctm_internacaoSolicitacaoGuia
            {
                registroANS = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                dadosBeneficiario = Util.RetornaCt_beneficiarioDados(guiaInternacao.BeneficiarioConvenio.NumeroCartao, guiaInternacao.AtendimentoRn),
                identificacaoSolicitante = new ctm_internacaoSolicitacaoGuiaIdentificacaoSolicitante
                {
                    dadosDoContratado = new ct_contratadoDados
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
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
                    indicadorOPME = dm_simNao.S,
                    indicadorQuimio = dm_simNao.S,
                    indicacaoClinica = guiaInternacao.IndicacaoClinica
                },
                dataSolicitacao = guiaInternacao.DataSolicitacao,
                observacao = guiaInternacao.Observacao,
                hipotesesDiagnosticas = new ctm_internacaoSolicitacaoGuiaHipotesesDiagnosticas
                {
                    indicadorAcidente = Util.IndicacaoAcidenteParse((int)guiaInternacao.IndicacaoAcidente),
                    diagnosticoCID = new List<string>() { guiaInternacao.CidPrincipal?.Codigo }.ToArray()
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
            // The stay guide becomes the request's Item, so the same solicitacaoProcedimentoWS
            // envelope carries SP/SADT, stay and extension requests.
            xmlEnvio.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = guia
            };

            // The endpoint comes from the requesting contractor's convênio.
            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V40100);
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            _servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);
            if (_servicoSoap.Mensagens.Any())
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }

            // The reply type is the same autorizacaoProcedimentoWS used for SP/SADT, and only the
            // helper called next decides how it is read.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDadosInternacao reads the reply as a stay authorization instead of a service
            // authorization.
            xmlRetorno.GetDadosInternacao(out ct_motivoGlosa glosa, out ctm_autorizacaoInternacao autorizacaoInternacao);

            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // For a stay, status, guide number and dates sit under autorizacaoDosServicos. They
            // are copied before the refusal check, so a refused stay still returns them.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoInternacao.autorizacaoDosServicos.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // A global refusal on the stay returns with only its first code and no service list.
            if (autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault().ToInt());
                return retorno;
            }

            // servicosAutorizados must be non-null when there is no global refusal. Each entry
            // maps like the SP/SADT services.
            foreach (var procedimentoAutorizado in autorizacaoInternacao.autorizacaoDosServicos.servicosAutorizados)
            {
                var servicoAutorizado = new ServicoAutorizadoVm
                {
                    CodigoTabela = procedimentoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = procedimentoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = procedimentoAutorizado.quantidadeAutorizada
                };
                if (procedimentoAutorizado.motivosNegativa != null)
                    servicoAutorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                retorno.ServicosAutorizadosVm.Add(servicoAutorizado);
            }
            return retorno;
        }

        /// <summary>
        /// Cancels a hospital stay guide through the requesting contractor.
        /// </summary>
        public GuiaInternacaoVm CancelaGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            var retorno = new GuiaInternacaoVm();

            // Built like the other cancellations, with the requesting contractor in both the
            // header and dadosPrestador.
            var xmlEnvio = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                cancelaGuia = new ct_guiaCancelamento
                {
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    },
                    tipoCancelamento = new ct_guiaCancelamentoTipoCancelamento
                    {
                        Items = new object[] {
                           new ct_guiaCancelamentoTipoCancelamentoTipoCancelamentoGuia
                           {
                               tipoGuia = dm_tipoGuia.Item1,
                               numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                               numeroGuiaOperadora = guiaInternacao.NumeroGuiaOperadora
                           }
                        }
                    }
                }
            };

            // The endpoint follows the requesting contractor's convênio.
            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V40100);
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }

            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            // A null glosa means guiaCancelamento is used without a null check.
            xmlRetorno.GetDados(out ct_motivoGlosa glosa, out ct_guiaCancelamentoRecibo guiaCancelamento);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // Same rule as the other cancellations: the cast requires the canceled-guides type,
            // and no matching provider guide number leaves StatusCancelamento at its default.
            var guiaCancelada = ((ct_guiaCancelamentoReciboRetornoStatusGuiasCanceladas)guiaCancelamento.retornoStatus.Item).dadosGuia.FirstOrDefault(x => x.numeroGuiaPrestador == guiaInternacao.NumeroGuiaPrestador);

            if (guiaCancelada != null)
            {
                retorno.StatusCancelamento = (StatusCancelamento)guiaCancelada.statusCancelamento.ToInt();
            }

            return retorno;
        }

        /// <summary>
        /// Queries the authorization status of a hospital stay guide.
        /// </summary>
        public GuiaInternacaoVm StatusAutorizacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            var retorno = new GuiaInternacaoVm();
            // Same query shape as the SP/SADT status query, with the identification's registroANS
            // taken from the beneficiary's convênio.
            var xmlEnvio = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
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
                        atendimentoRN = guiaInternacao.AtendimentoRn.BoolToSimNao()
                    },
                    dadosContratado = new ct_contratadoDados
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    }
                }
            };

            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V40100);
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDadosAutorizacaoInternacao reads the status reply as a stay authorization, whose
            // services sit under autorizacaoDosServicos.
            xmlRetorno.GetDadosAutorizacaoInternacao(out ct_motivoGlosa glosa, out ctm_autorizacaoInternacao autorizacaoInternacao);

            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // These four fields are set before the refusal check, so a refused stay still reports
            // its status and dates.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoInternacao.autorizacaoDosServicos.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // Same early return as the stay request when the whole authorization is refused.
            if (autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault().ToInt());
                return retorno;
            }

            // Each authorized service of the stay is mapped as in SolicitacaoGuiaInternacao.
            foreach (var procedimentoAutorizado in autorizacaoInternacao.autorizacaoDosServicos.servicosAutorizados)
            {
                var servicoAutorizado = new ServicoAutorizadoVm
                {
                    CodigoTabela = procedimentoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = procedimentoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = procedimentoAutorizado.quantidadeAutorizada
                };
                if (procedimentoAutorizado.motivosNegativa != null)
                    servicoAutorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                retorno.ServicosAutorizadosVm.Add(servicoAutorizado);
            }
            return retorno;
        }

        /// <summary>
        /// Same flow as the SP/SADT request but from a generic view model, returning procedures in
        /// ProcedimentoAutorizadoVm.
        /// </summary>
        public AutorizacaoProcedimentoVm SolicitacaoProcedimento(SolicitacaoProcedimentoVm solicitacaoProcedimento)
        {
            var retorno = new AutorizacaoProcedimentoVm();
            // All operator identifiers come from the view model's Convenio.NumeroRegistroAns and
            // ContratadoSolicitante, not from domain entities.
            var xmlEnvio = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, solicitacaoProcedimento.NumeroSequencialTransacao, solicitacaoProcedimento.ContratadoSolicitante.CodigoNaOperadora, solicitacaoProcedimento.Convenio.NumeroRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true)
            };
            var guia = Util.RetornaCt_guiaCabecalho(solicitacaoProcedimento.Convenio.NumeroRegistroAns, solicitacaoProcedimento.NumeroGuiaPrestador);
            var beneficiario = Util.RetornaCt_beneficiarioDados(solicitacaoProcedimento.Beneficiario.NumeroCartao, solicitacaoProcedimento.Beneficiario.AtendimentoRn);
            // Professional data, including CBO and council UF, come from ProfissionalSolicitante
            // on the view model.
            var solicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(solicitacaoProcedimento.ContratadoSolicitante.CodigoNaOperadora, solicitacaoProcedimento.ContratadoSolicitante.Nome, solicitacaoProcedimento.ProfissionalSolicitante.Nome, solicitacaoProcedimento.ProfissionalSolicitante.ConselhoProfissional.Codigo, solicitacaoProcedimento.ProfissionalSolicitante.NumeroConselhoProfissional, solicitacaoProcedimento.ProfissionalSolicitante.UfConselhoProfissional.Codigo, solicitacaoProcedimento.ProfissionalSolicitante.Cbo.Codigo);
            // As in the SP/SADT request, quantities use the invariant culture, so a quantity of
            // 2.5 is sent as "2.5".
            var procedimentosSolicitados = solicitacaoProcedimento.ProcedimentosSolicitados.Select(procedimentoSolicitado => new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
            {
                procedimento = new ct_procedimentoDados
                {
                    codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                    codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                    descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                },
                quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
            }).ToList();
            // No numeroGuiaPrincipal is sent here, unlike SolicitacaoGuiaSpSadt. The request date
            // is the current time.
            xmlEnvio.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = guia,
                    dadosBeneficiario = beneficiario,
                    dadosSolicitante = solicitante,
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)solicitacaoProcedimento.CaraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = solicitacaoProcedimento.IndicacaoClinica,
                    procedimentosSolicitados = procedimentosSolicitados.ToArray(),
                    anexoClinico = null,
                    observacao = null
                }
            };

            // dadosExecutante is added only when an executing contractor exists on the request.
            if (solicitacaoProcedimento.ContratadoExecutante != null)
            {
                var spsadt = xmlEnvio.solicitacaoProcedimento.Item as ctm_spsadtSolicitacaoGuia;
                if (spsadt != null)
                {
                    spsadt.dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                    {
                        codigonaOperadora = solicitacaoProcedimento.ContratadoExecutante.CodigoNaOperadora,
                        CNES = solicitacaoProcedimento.ContratadoExecutante.Cnes
                    };
                }
            }

            // The endpoint comes from the view model's Convenio.
            var url = solicitacaoProcedimento.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V40100);
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            _servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);
            if (_servicoSoap.Mensagens.Any())
            {
                // These generic-view-model methods build StatusGlosa directly instead of going
                // through ServicoGlosa, so the operator's code and text are kept as received.
                retorno.StatusGlosa = new StatusGlosa { GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList() };
                return retorno;
            }
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            xmlRetorno.GetDados(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);
            if (glosa != null)
            {
                // The code is converted with ToInt, and the description is kept exactly as the
                // operator sent it.
                retorno.StatusGlosa = new StatusGlosa { GlosaCodigoWs = glosa.codigoGlosa.ToInt(), GlosaDescricaoWs = glosa.descricaoGlosa };
                return retorno;
            }

            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // Only the first refusal code is kept and the procedure list is left empty.
            if (autorizacaoServico.motivosNegativa != null)
            {
                // Only GlosaCodigoWs is filled here, and no description is attached to the global
                // refusal.
                retorno.StatusGlosa = new StatusGlosa { GlosaCodigoWs = autorizacaoServico.motivosNegativa.FirstOrDefault().ToInt() };
                return retorno;
            }

            foreach (var procedimentoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                // Each authorized service is nested as a Procedimento carrying its table code, and
                // the authorized quantity is converted with Convert.ToDecimal.
                var procedimento = new ProcedimentoAutorizadoVm
                {
                    Procedimento = new ProcedimentoVm
                    {
                        TabelaProcedimento = new TabelaProcedimentoVm
                        {
                            Codigo = procedimentoAutorizado.procedimento.codigoTabela.ToInt()
                        },
                        Codigo = procedimentoAutorizado.procedimento.codigoProcedimento
                    },
                    QuantidadeAutorizada = Convert.ToDecimal(procedimentoAutorizado.quantidadeAutorizada)
                };
                if (procedimentoAutorizado.motivosNegativa != null)
                {
                    // The first refusal's code and text are kept, both null when the list is
                    // empty.
                    procedimento.StatusGlosa = new StatusGlosa { GlosaCodigoWs = procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), GlosaDescricaoWs = procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa };
                }
                retorno.ProcedimentosAutorizados.Add(procedimento);
            }
            return retorno;
        }

        /// <summary>
        /// Generic-view-model status query; the reply is mapped into ProcedimentosAutorizados.
        /// </summary>
        public SituacaoAutorizacaoVm SolicitacaoStatusAutorizacao(SolicitacaoStatusAutorizacaoVm solicitacaoStatusAutorizazacao)
        {
            var retorno = new SituacaoAutorizacaoVm();

            // Unlike the entity-based status queries, registroANS in both the header and the
            // identification comes from the same Convenio.
            var xmlEnvio = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, solicitacaoStatusAutorizazacao.NumeroSequencialTransacao, solicitacaoStatusAutorizazacao.ContratadoSolicitante.CodigoNaOperadora, solicitacaoStatusAutorizazacao.Convenio.NumeroRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho
                    {
                        registroANS = solicitacaoStatusAutorizazacao.Convenio.NumeroRegistroAns,
                        numeroGuiaPrestador = solicitacaoStatusAutorizazacao.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = solicitacaoStatusAutorizazacao.Beneficiario.NumeroCartao,
                        atendimentoRN = solicitacaoStatusAutorizazacao.Beneficiario.AtendimentoRn.BoolToSimNao()
                    },
                    dadosContratado = new ct_contratadoDados
                    {
                        Item = solicitacaoStatusAutorizazacao.ContratadoSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    }
                }
            };

            var url = solicitacaoStatusAutorizazacao.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V40100);
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                retorno.StatusGlosa = new StatusGlosa { GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList() };
                return retorno;
            }
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            // When glosa is null, autorizacaoServico is used directly below.
            xmlRetorno.GetDadosAutorizacaoServico(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);

            if (glosa != null)
            {
                retorno.StatusGlosa = new StatusGlosa { GlosaCodigoWs = glosa.codigoGlosa.ToInt(), GlosaDescricaoWs = glosa.descricaoGlosa };
                return retorno;
            }

            // As in SolicitacaoProcedimento, the fields are copied before the refusal check, and
            // the refusal keeps only its code.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            if (autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = new StatusGlosa { GlosaCodigoWs = autorizacaoServico.motivosNegativa.FirstOrDefault().ToInt() };
                return retorno;
            }

            // Each authorized service maps exactly as in SolicitacaoProcedimento.
            foreach (var procedimentoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                var procedimento = new ProcedimentoAutorizadoVm
                {
                    Procedimento = new ProcedimentoVm
                    {
                        TabelaProcedimento = new TabelaProcedimentoVm
                        {
                            Codigo = procedimentoAutorizado.procedimento.codigoTabela.ToInt()
                        },
                        Codigo = procedimentoAutorizado.procedimento.codigoProcedimento
                    },
                    QuantidadeAutorizada = Convert.ToDecimal(procedimentoAutorizado.quantidadeAutorizada)
                };
                if (procedimentoAutorizado.motivosNegativa != null)
                {
                    procedimento.StatusGlosa = new StatusGlosa { GlosaCodigoWs = procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), GlosaDescricaoWs = procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa };
                }
                retorno.ProcedimentosAutorizados.Add(procedimento);
            }
            return retorno;
        }

        /// <summary>
        /// Generic-view-model cancellation of a guide by provider and operator numbers.
        /// </summary>
        public ReciboCancelaGuiaVm CancelaGuia(CancelaGuiaVm cancelaGuia)
        {
            var retorno = new ReciboCancelaGuiaVm();
            // The provider code and ANS registration come from the view model. The guide is named
            // by both guide numbers it carries.
            var xmlEnvio = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, cancelaGuia.NumeroSequencialTransacao, cancelaGuia.ContratadoSolicitante.CodigoNaOperadora, cancelaGuia.Convenio.NumeroRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                cancelaGuia = new ct_guiaCancelamento
                {
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = cancelaGuia.ContratadoSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    },
                    tipoCancelamento = new ct_guiaCancelamentoTipoCancelamento
                    {
                        Items = new object[] {
                           new ct_guiaCancelamentoTipoCancelamentoTipoCancelamentoGuia
                           {
                               tipoGuia = dm_tipoGuia.Item1,
                               numeroGuiaPrestador = cancelaGuia.NumeroGuiaPrestador,
                               numeroGuiaOperadora = cancelaGuia.NumeroGuiaOperadora
                           }
                        }
                    }
                }
            };

            // The endpoint comes from the view model's Convenio.
            var url = cancelaGuia.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V40100);
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                retorno.StatusGlosa = new StatusGlosa { GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList() };
                return retorno;
            }
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            xmlRetorno.GetDados(out ct_motivoGlosa glosa, out ct_guiaCancelamentoRecibo guiaCancelamento);

            if (glosa != null)
            {
                // As in the other generic methods, the glosa is stored without going through
                // ServicoGlosa.
                retorno.StatusGlosa = new StatusGlosa { GlosaCodigoWs = glosa.codigoGlosa.ToInt(), GlosaDescricaoWs = glosa.descricaoGlosa };
                return retorno;
            }
            // The cast requires the canceled-guides type. Without a matching provider guide number
            // the recibo carries no StatusCancelamento.
            var guiaCancelada = ((ct_guiaCancelamentoReciboRetornoStatusGuiasCanceladas)guiaCancelamento.retornoStatus.Item).dadosGuia.FirstOrDefault(x => x.numeroGuiaPrestador == cancelaGuia.NumeroGuiaPrestador);

            if (guiaCancelada != null)
            {
                retorno.StatusCancelamento = (StatusCancelamento)guiaCancelada.statusCancelamento.ToInt();
            }

            return retorno;
        }

        /// <summary>
        /// Builds and handles the eligibility request exactly as VerificaElegibilidade does.
        /// </summary>
        public VerificaElegibilidadeVm PedidoElegibilidade(string numeroCarteira, string sequencialTransacao, ContratadoConvenio contratadoConvenio, List<Retorno> mensagens)
        {
            var retorno = new VerificaElegibilidadeVm();

            // The request is built exactly as in VerificaElegibilidade, including the current time
            // as validadeCarteira.
            var xmlEnvio = new pedidoElegibilidadeWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.VERIFICA_ELEGIBILIDADE, sequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                pedidoElegibilidade = new ct_elegibilidadeVerifica
                {
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = contratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    },
                    numeroCarteira = numeroCarteira,
                    validadeCarteira = DateTime.Now
                }
            };

            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            string url = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V40100);
            // A failed call adds an error to the caller's list and returns with only XmlEnvio
            // filled.
            if (!_servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap))
            {
                mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " + contratadoConvenio.Convenio.Nome + " - " + _servicoSoap.Mensagens.ToStringList()));
                return retorno;
            }

            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<respostaElegibilidadeWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // Same handling as VerificaElegibilidade: a glosa returns early with only
            // MotivosNegativa, and Item must be non-null for GetType.
            if (xmlRetorno.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
            {
                var motivoGlosa = xmlRetorno.respostaElegibilidade.Item as ct_motivoGlosa;
                retorno.MotivosNegativa = motivoGlosa.MotivoGlosaToString();
                return retorno;
            }

            var recibo = xmlRetorno.respostaElegibilidade.Item as ct_elegibilidadeRecibo;

            // An Item of neither expected type is reported as a serialization error, with nothing
            // but the XML filled on the result.
            if (recibo == null)
            {
                mensagens.Add(new Exception("Erro na serialização do recibo de elegibilidade!"));
                return retorno;
            }

            retorno.NumeroCarteira = recibo.numeroCarteira;
            retorno.ValidadeCarteira = recibo.validadeCarteira;
            retorno.NomeBeneficiario = recibo.nomeBeneficiario;
            retorno.MotivosNegativa = recibo.motivosNegativa.MotivosGlosaToString();
            return retorno;
        }

        /// <summary>
        /// Requests extra days and procedures for an existing stay referenced by
        /// NumeroGuiaReferenciada.
        /// </summary>
        public GuiaInternacaoVm SolicitacaoProrrogacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            var retorno = new GuiaInternacaoVm();
            var xmlEnvio = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true)
            };
            // The extension points at the existing stay through nrGuiaReferenciada while carrying
            // its own provider guide number. QuantidadeDiariaSolicitada is sent as the additional
            // days, and the beneficiary block has only the card number, without the newborn flag
            // the other requests send.
            var prorrogacao = new ctm_prorrogacaoSolicitacaoGuia
            {
                registroANS = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                nrGuiaReferenciada = guiaInternacao.NumeroGuiaReferenciada,
                dadosBeneficiario = new ctm_prorrogacaoSolicitacaoGuiaDadosBeneficiario
                {
                    numeroCarteira = guiaInternacao.BeneficiarioConvenio.NumeroCartao
                },
                dadosContratadoSolicitante = new ct_contratadoDados
                {
                    Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                },
                nomeContratadoSolicitante = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome,
                dadosProfissionalSolicitante = new ct_contratadoProfissionalDados
                {
                    nomeProfissional = guiaInternacao.ProfissionalSolicitante.Nome,
                    conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaInternacao.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                    numeroConselhoProfissional = guiaInternacao.ProfissionalSolicitante.NumeroConselhoProfissional,
                    UF = Util.IntToEnumUf(guiaInternacao.ProfissionalSolicitante.UfConselho.Codigo),
                    CBOS = Util.IntToEnumCbo(guiaInternacao.CboProfissionalSolicitante.Codigo)
                },
                dadosInternacao = new ctm_prorrogacaoSolicitacaoGuiaDadosInternacao
                {
                    qtDiariasAdicionais = guiaInternacao.QuantidadeDiariaSolicitada.ToString(),
                    indicacaoClinica = guiaInternacao.IndicacaoClinica
                },
                procedimentosAdicionais = guiaInternacao.Procedimentos.Select(x => new ctm_prorrogacaoSolicitacaoGuiaProcedimentosAdicionais
                {
                    procedimento = new ct_procedimentoDados
                    {
                        codigoTabela = Util.IntToEnumTabela(x.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = x.Procedimento.Codigo,
                        descricaoProcedimento = x.Procedimento.Descricao
                    },
                    quantidadeSolicitada = x.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
                }).ToArray(),
                observacao = guiaInternacao.Observacao,
                dataSolicitacao = guiaInternacao.DataSolicitacao
            };
            // Like the stay request, the extension becomes the Item of solicitacaoProcedimentoWS.
            xmlEnvio.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = prorrogacao
            };

            // The endpoint is the same request endpoint used for SP/SADT and stay requests.
            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V40100);
            retorno.XmlEnvio = xmlEnvio.ToXmlString();
            _servicoSoap.SoapRequest(url, null, xmlEnvio.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);
            if (_servicoSoap.Mensagens.Any())
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return retorno;
            }

            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDadosProrrogacao reads the reply as an extension authorization; the same
            // autorizacaoProcedimentoWS type serves requests, stays and extensions.
            xmlRetorno.GetDadosProrrogacao(out ct_motivoGlosa glosa, out ctm_autorizacaoProrrogacao autorizacaoProrrogacao);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // Status, guide number and dates come from autorizacaoDosServicos of the extension
            // authorization and are set before the refusal check.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoProrrogacao.autorizacaoDosServicos.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoProrrogacao.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoProrrogacao.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoProrrogacao.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // Same early return for an extension refused as a whole.
            if (autorizacaoProrrogacao.autorizacaoDosServicos.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoProrrogacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault().ToInt());
                return retorno;
            }

            // servicosAutorizados must be non-null here. Each added procedure maps as in the stay
            // request, with its first glosa when refused.
            foreach (var procedimentoAutorizado in autorizacaoProrrogacao.autorizacaoDosServicos.servicosAutorizados)
            {
                var servicoAutorizado = new ServicoAutorizadoVm
                {
                    CodigoTabela = procedimentoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = procedimentoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = procedimentoAutorizado.quantidadeAutorizada
                };
                if (procedimentoAutorizado.motivosNegativa != null)
                    servicoAutorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                retorno.ServicosAutorizadosVm.Add(servicoAutorizado);
            }
            return retorno;
        }

        #endregion
    }
}
