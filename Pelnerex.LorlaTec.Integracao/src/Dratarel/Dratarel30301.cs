/*
 * Builds TISS 3.03.01 requests for a provider contract, sends them to the health plan's web
 * service and maps the answers into view models: card eligibility, procedure authorization and
 * status, guide cancellation, batch billing and payment statements. The guide operations share one
 * order: build the header from a contract, serialize the request (storing XmlEnvio), call a
 * generated proxy at the plan's V30301 URL, serialize the response (storing XmlRetorno), then
 * split it with GetDados. A transaction denial is mapped through ServicoGlosa and ends the method;
 * otherwise status, guide numbers, dates and per-service denials are copied. Statement requests
 * post raw XML through ServicoSoap instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301;
using Pelnerex.Ans.Tiss.Dominio.Extensoes;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;


namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    /// <summary>
    /// Holds nothing per guide: every method builds its own request and result objects, so the only
    /// things kept between calls are the two injected services and the Mensagens list.
    /// </summary>
    public class Dratarel30301
    {
        /// <summary>
        /// Turns a denial code and description into the status object stored in every StatusGlosa,
        /// whether the denial is for the transaction, the whole request or a single service.
        /// </summary>
        private readonly ServicoGlosa _servicoGlosa;
        /// <summary>
        /// Used only by the two statement methods, which post raw XML through it and then read
        /// either ResponseContentBody or Mensagens from it right after SoapRequest returns.
        /// </summary>
        private readonly ServicoSoap _servicoSoap;

        /// <summary>
        /// On a failed demonstrative request this property is replaced by the SOAP service's own
        /// list, so it then shares that list instead of holding the one created in the constructor.
        /// </summary>
        public IList<string> Mensagens { get; set; }

        /// <summary>
        /// Both services are stored as given with no null check, so a null service only fails once
        /// a method that uses it runs.
        /// </summary>
        public Dratarel30301(ServicoGlosa servicoGlosa, ServicoSoap servicoSoap)
        {
            // Starts as an empty list so callers can read Mensagens before any statement request
            // has run.
            Mensagens = new List<string>();
            _servicoGlosa = servicoGlosa;
            _servicoSoap = servicoSoap;
        }

        /// <summary>
        /// Checks one card against the operator. Failures are reported through the mensagens list,
        /// never as exceptions from the call itself; serializing the response or reading a denial
        /// can still throw.
        /// </summary>
        public VerificaElegibilidadeVm VerificaElegibilidade(string numeroCarteira, string sequencialTransacao, ContratadoConvenio contratadoConvenio, List<Fenbetec.Dominio.ViewModels.Retorno> mensagens)
        {
            // Created first so that whatever is filled before an early return still reaches the
            // caller: only the sent XML if the call fails, and both XML strings on a denial.
            VerificaElegibilidadeVm retorno = new VerificaElegibilidadeVm();

            // The header and the provider block both identify the sender by its code at the
            // operator. The beneficiary name goes out empty, so the name the caller sees comes
            // only from the receipt copied below. The card validity sent is the current moment,
            // not a stored date.
            var pedidoElegibilidadeWS = new pedidoElegibilidadeWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.VERIFICA_ELEGIBILIDADE, sequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                pedidoElegibilidade = new ct_elegibilidadeVerifica
                {
                    dadosPrestador = new ct_contratadoDados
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

            // Serialization fills xmlEnvio before any network traffic, so the request XML is
            // recorded whatever the outcome of the call.
            var pedidoElegibilidadeWsSerializado = pedidoElegibilidadeWS.Serialize<WsDratarel30301.VerificaElegibilidade.pedidoElegibilidadeWS>(out string xmlEnvio);
            retorno.XmlEnvio = xmlEnvio;
            // The endpoint comes from the plan of the provider contract for version V30301; the
            // proxy below is created for this call only, with that URL.
            var url = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30301);
            var tissVerificaElegibilidade = new WsDratarel30301.VerificaElegibilidade.tissVerificaElegibilidade { Url = url };
            // Declared outside the try so it can be used after the catch, which returns whenever
            // the call throws.
            WsDratarel30301.VerificaElegibilidade.respostaElegibilidadeWS respostaElegibilidadeWS;
            // Only the remote call is guarded. The XML sent is already on retorno, so callers
            // still have it when the operator cannot be reached.
            try
            {
                // Any exception thrown by the proxy call lands in the catch below.
                respostaElegibilidadeWS = tissVerificaElegibilidade.tissVerificaElegibilidade_Operation(pedidoElegibilidadeWsSerializado);

            }
            catch (Exception ex)
            {
                // The failure goes into the caller's list rather than being thrown, and the
                // partially filled result is returned.
                mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " + contratadoConvenio.Convenio.Nome + " - " + ex.Message), HttpStatusCode.InternalServerError, null);
                // At this point only XmlEnvio is filled; XmlRetorno, the card data and
                // MotivosNegativa stay at their defaults.
                return retorno;
            }
            // The proxy's response is serialized into the respostaElegibilidadeWS type from the
            // TISS entity namespace, which also produces the XML text kept on the result. Item is
            // then read from that type.
            var respostaElegibilidade = respostaElegibilidadeWS.SerializePadraoTiss<respostaElegibilidadeWS>(out string xmlRetorno);
            // Set before the response is inspected, so XmlRetorno holds the operator's full answer
            // even for a denial.
            retorno.XmlRetorno = xmlRetorno;
            // Only an exact ct_motivoGlosa type counts as a transaction-level denial; any other
            // Item type falls through to the receipt cast below.
            if (respostaElegibilidade.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
            {
                // This as-cast cannot give null because the exact type was checked just above.
                var itemGlosa = respostaElegibilidade.respostaElegibilidade.Item as ct_motivoGlosa;
                // The denial reasons become text in MotivosNegativa. The card fields stay unset,
                // so a card denied at transaction level shows MotivosNegativa with no
                // NumeroCarteira.
                retorno.MotivosNegativa = itemGlosa.MotivoGlosaToString();
                return retorno;
            }

            // When the Item is neither a denial nor a receipt, the cast yields null and the caller
            // gets only the two XML strings plus an error message.
            var recibo = respostaElegibilidade.respostaElegibilidade.Item as ct_elegibilidadeRecibo;
            if (recibo == null)
            {
                // This is reported with InternalServerError in the same way as a failed call. Both
                // XML strings are already on retorno, so the unexpected response can still be
                // inspected.
                mensagens.Add(new Exception("Erro na serialização do recibo de elegibilidade!"), HttpStatusCode.InternalServerError, null);
                return retorno;
            }

            // Card number, validity, name and CNS are taken from the receipt, not from the
            // request, so callers see the operator's version of each.
            retorno.NumeroCarteira = recibo.numeroCarteira;
            retorno.ValidadeCarteira = recibo.validadeCarteira;
            retorno.NomeBeneficiario = recibo.nomeBeneficiario;
            retorno.NumeroCns = recibo.numeroCNS;
            // A receipt can carry denial reasons of its own. They are copied even when the card
            // data above is present, so callers must check MotivosNegativa and not rely only on
            // NumeroCarteira.
            retorno.MotivosNegativa = recibo.motivosNegativa.MotivosGlosaToString();
            return retorno;
        }

        /// <summary>
        /// Requests authorization for a consultation guide, sent as a procedure request under the
        /// contracted provider's operator code.
        /// </summary>
        public GuiaConsultaVm SolicitacaoConsulta(GuiaConsulta guiaConsulta)
        {
            // Starts empty; on a transaction denial it is returned with only the two XML strings
            // and StatusGlosa.
            GuiaConsultaVm retorno = new GuiaConsultaVm();

            // Only the header is set here. The body is assigned further down, once the Util
            // helpers have built the beneficiary, solicitant and procedure blocks.
            var solicitacaoProcedimentoWS = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao
                (
                    dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS,
                    guiaConsulta.SequencialTransacao,
                    guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora
                ),
            };

            // The guide header pairs the plan's ANS registration with the provider's own guide
            // number. The status and cancel calls later identify the same guide by that provider
            // number.
            var identificacaoSolicitacao = Util.RetornaCt_guiaCabecalho(guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, guiaConsulta.NumeroGuiaPrestador);
            // AtendimentoRn is passed to the helper, which fills the atendimentoRN flag from it;
            // the consultation status query instead always sends N.
            var dadosBeneficiario = Util.RetornaCt_beneficiarioDados(
                guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                guiaConsulta.Beneficiario.Nome,
                guiaConsulta.Beneficiario.NumeroCns,
                guiaConsulta.AtendimentoRn);

            // A consultation has no separate solicitant, so the executing professional and that
            // professional's CBO are sent as the requesting professional, under the provider's
            // operator code.
            var dadosProfissionalSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante
            (
                guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                guiaConsulta.ContratadoConvenio.Contratado.Nome,
                guiaConsulta.ProfissionalExecutante.Nome,
                guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo,
                guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                guiaConsulta.ProfissionalExecutante.UfConselho.Codigo,
                guiaConsulta.CboProfissionalExecutante.Codigo
            );

            // The consultation goes out as a single-procedure request with one table code,
            // procedure code and description. The provider is named again as the executing
            // contractor, together with its CNES.
            solicitacaoProcedimentoWS.solicitacaoProcedimento = Util.RetornaCt_solicitacaoProcedimento
            (
                identificacaoSolicitacao,
                dadosBeneficiario,
                dadosProfissionalSolicitante,
                guiaConsulta.Procedimento.TabelaProcedimento.Codigo,
                guiaConsulta.Procedimento.Codigo,
                guiaConsulta.Procedimento.Descricao,
                guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                guiaConsulta.ContratadoConvenio.Contratado.Nome,
                guiaConsulta.ContratadoConvenio.Contratado.Cnes
            );

            // A new proxy is created for each call, so the URL set on the next line applies only
            // to this request.
            var tissSolicitacaoProcedimento = new WsDratarel30301.SolicitacaoProcedimento.tissSolicitacaoProcedimento();
            tissSolicitacaoProcedimento.Url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30301);
            // This serialization converts the domain object into the proxy's request type and also
            // captures the XML text, which is stored on retorno before the call.
            var solicitacaoProcedimentoWsSerializado = solicitacaoProcedimentoWS.Serialize<WsDratarel30301.SolicitacaoProcedimento.solicitacaoProcedimentoWS>(out string xmlEnvio);
            retorno.XmlEnvio = xmlEnvio;
            // No try/catch surrounds this call. A network or SOAP failure therefore propagates to
            // the caller, XmlRetorno stays unset, and, unlike VerificaElegibilidade, nothing is
            // added to a message list.
            var autorizacaoProcedimentoWS = tissSolicitacaoProcedimento.tissSolicitacaoProcedimento_Operation(solicitacaoProcedimentoWsSerializado).SerializePadraoTiss<autorizacaoProcedimentoWS>(out string xmlRetorno);
            retorno.XmlRetorno = xmlRetorno;

            // The response holds either a transaction-level denial or an authorization, never
            // both; a denial ends processing with only StatusGlosa set.
            autorizacaoProcedimentoWS.GetDados(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);
            // This check comes first, so when glosa is set autorizacaoServico is never read.
            if (glosa != null)
            {
                // A transaction-level denial has one code and one description. The code text is
                // converted with ToInt before the lookup, and none of the authorization fields
                // below are read.
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // Only the first denial reason is mapped. If the array is empty, FirstOrDefault gives
            // null and both code and description reach RetornaStatusGlosa as null.
            if (autorizacaoServico.motivosNegativa != null)
            {
                // Request-level reasons are checked before per-service ones, so when the request
                // itself carries reasons the first authorized service is not examined.
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }
            else
            {
                // With no request-level denial, only the first authorized service is checked for
                // its own denial; any later services are ignored for consultations.
                var procedimentoAutorizado = autorizacaoServico.servicosAutorizados.FirstOrDefault();
                // The null-conditional covers an empty servicosAutorizados list: FirstOrDefault
                // gives null, the test is false and StatusGlosa stays unset.
                if (procedimentoAutorizado?.motivosNegativa != null)
                {
                    retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }
            }
            // The numeric status code from the operator is cast straight to StatusSolicitacao, so
            // the enum values must match the standard's codes.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            // These assignments run whether or not a denial was mapped above, so one result can
            // carry both a StatusGlosa and an operator guide number with dates.
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            return retorno;
        }

        /// <summary>
        /// Queries the authorization status of a consultation guide and reads the response the same
        /// way as the original request.
        /// </summary>
        public GuiaConsultaVm StatusAutorizacaoGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            // Filled in the same order as in SolicitacaoConsulta: XmlEnvio, then XmlRetorno, then
            // either StatusGlosa alone or the status, denial and authorization data.
            GuiaConsultaVm retorno = new GuiaConsultaVm();

            // The status query finds the guide only by its provider guide number under
            // registroANS. The beneficiary and contractor blocks are built inline instead of
            // through the Util helpers. registroANS is read from the beneficiary's plan while the
            // header uses the provider contract's plan, and atendimentoRN is always sent as N.
            var aguardoAutorizacaoWS = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO,
                    guiaConsulta.SequencialTransacao,
                    guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora),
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
                        atendimentoRN = dm_simNao.N,
                        nomeBeneficiario = guiaConsulta.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaConsulta.BeneficiarioConvenio.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                    }
                }
            };
            var tissSolicitacaoStatusAutorizacao = new WsDratarel30301.SolicitacaoStatusAutorizacao.tissSolicitacaoStatusAutorizacao();
            // Uses the status-query endpoint of the provider contract's plan for version V30301.
            tissSolicitacaoStatusAutorizacao.Url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30301);
            var aguardoAutorizacaoWsSerializado = aguardoAutorizacaoWS.Serialize<WsDratarel30301.SolicitacaoStatusAutorizacao.solicitacaoStatusAutorizacaoWS>(out string xmlEnvio);
            retorno.XmlEnvio = xmlEnvio;
            // As in the request, the call has no guard. The response is serialized into
            // situacaoAutorizacaoWS, and GetDados splits it into a denial or an authorization
            // below.
            var aguardoAutorizacaoRetorno = tissSolicitacaoStatusAutorizacao.tissSolicitacaoStatusAutorizacao_Operation(aguardoAutorizacaoWsSerializado).SerializePadraoTiss<situacaoAutorizacaoWS>(out string xmlRetorno);
            retorno.XmlRetorno = xmlRetorno;

            aguardoAutorizacaoRetorno.GetDados(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // Denials are taken in the same order as in SolicitacaoConsulta: request-level reasons
            // first, then the reasons of the first authorized service only.
            if (autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }
            else
            {
                var procedimentoAutorizado = autorizacaoServico.servicosAutorizados.FirstOrDefault();
                if (procedimentoAutorizado?.motivosNegativa != null)
                {
                    retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }
            }
            // Copied after the denial mapping, so a denied status query still returns the
            // operator's status code, guide number and dates.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            return retorno;
        }

        /// <summary>
        /// Cancels a single consultation guide, identified by both the provider's and the
        /// operator's guide numbers.
        /// </summary>
        public GuiaConsultaVm CancelaGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            // Only the XML strings and either StatusGlosa or StatusCancelamento are filled; the
            // authorization fields stay at their defaults.
            GuiaConsultaVm retorno = new GuiaConsultaVm();

            // The cancellation lists exactly one guide. It identifies the provider by its operator
            // code in both the header and dadosPrestador.
            var cancelaGuiaWS = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.CANCELA_GUIA,
                    guiaConsulta.SequencialTransacao,
                    guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora),
                cancelaGuia = new ct_guiaCancelamento
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome,
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new ct_guiaCancelamentoGuiasCancelamento[]{
                        new ct_guiaCancelamentoGuiasCancelamento
                        {
                            // Both guide numbers are sent, but the receipt is later searched by
                            // the provider number only.
                            numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora
                        }
                    }

                }
            };
            var tissCancelaGuia = new WsDratarel30301.CancelaGuia.tissCancelaGuia();
            tissCancelaGuia.Url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30301);
            var cancelaGuiaWsSerializado = cancelaGuiaWS.Serialize<WsDratarel30301.CancelaGuia.cancelaGuiaWS>(out string xmlEnvio);
            retorno.XmlEnvio = xmlEnvio;
            // This call has no guard, like the other proxy calls. The receipt is serialized into
            // reciboCancelaGuiaWS for GetDados.
            var reciboCancelaGuiaWS = tissCancelaGuia.tissCancelaGuia_Operation(cancelaGuiaWsSerializado).SerializePadraoTiss<reciboCancelaGuiaWS>(out string xmlRetorno);
            retorno.XmlRetorno = xmlRetorno;

            reciboCancelaGuiaWS.GetDados(out ct_motivoGlosa glosa, out ct_guiaCancelamentoRecibo recibo);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // The receipt may list several guides; only the one matching this provider guide
            // number is read. With no match, StatusCancelamento stays unset.
            var guia = recibo.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaConsulta.NumeroGuiaPrestador);
            if (guia != null)
            {
                // The operator's status code is cast directly to StatusCancelamento, so a code
                // with no matching enum member still gives a value of that enum type.
                retorno.StatusCancelamento = (StatusCancelamento)guia.statusCancelamento.ToInt();
            }

            // StatusGlosa is never set on this path. A result with neither StatusGlosa nor
            // StatusCancelamento therefore means the receipt did not list this guide.
            return retorno;
        }

        /// <summary>
        /// Sends one consultation guide as a billing batch of one and returns the protocol number
        /// the operator assigns.
        /// </summary>
        public GuiaConsultaVm LoteGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            GuiaConsultaVm retorno = new GuiaConsultaVm();

            // The batch number comes from the guide itself, and the header names the provider
            // contract as sender.
            var loteGuiasWs = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.ENVIO_LOTE_GUIAS,
                    guiaConsulta.SequencialTransacao,
                    guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = guiaConsulta.NumeroLote,
                }
            };

            // The guide is rebuilt from stored data: the operator guide number from the earlier
            // authorization, the provider as executing contractor with its CNES, and the
            // professional's council, state and CBO converted from integer codes to TISS enums.
            // dataAtendimento falls back to the current time when DataAutorizacao is null, so a
            // guide with no authorization date is billed as attended at the moment of sending.
            var guiaConsultaWS = new ctm_consultaGuia
            {
                cabecalhoConsulta = new ct_guiaCabecalho
                {
                    numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador,
                    registroANS = guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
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
                    conselhoProfissional = guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo.IntToEnumConselhoProfissional(),
                    numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                    UF = guiaConsulta.ProfissionalExecutante.UfConselho.Codigo.IntToEnumUf(),
                    CBOS = guiaConsulta.CboProfissionalExecutante.Codigo.IntToEnumCbo(),
                },
                indicacaoAcidente = ((int)guiaConsulta.IndicacaoAcidente).IndicacaoAcidenteParse(),
                dadosAtendimento = new ctm_consultaAtendimento
                {
                    dataAtendimento = guiaConsulta.DataAutorizacao ?? DateTime.Now,
                    tipoConsulta = ((int)guiaConsulta.TipoConsulta).TipoConsultaParse(),
                    procedimento = new ctm_consultaAtendimentoProcedimento
                    {
                        codigoTabela = guiaConsulta.Procedimento.TabelaProcedimento.Codigo.IntToEnumTabela(),
                        codigoProcedimento = guiaConsulta.Procedimento.Codigo
                    }
                }
            };

            // The batch always holds exactly this one guide.
            loteGuiasWs.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
            {
                Items = new object[]{ guiaConsultaWS }
            };
            var tissLoteGuias = new WsDratarel30301.LoteGuias.tissLoteGuias();
            // Billing goes to the batch endpoint of the provider contract's plan.
            tissLoteGuias.Url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30301);
            var loteGuiasWsSerializado = loteGuiasWs.Serialize<WsDratarel30301.LoteGuias.loteGuiasWS>(out string xmlEnvio);
            retorno.XmlEnvio = xmlEnvio;
            // This call has no guard. The protocol receipt is serialized into
            // protocoloRecebimentoWS and split by GetDados.
            var protocoloRecebimentoWS = tissLoteGuias.tissLoteGuias_Operation(loteGuiasWsSerializado).SerializePadraoTiss<protocoloRecebimentoWS>(out string xmlRetorno);
            retorno.XmlRetorno = xmlRetorno;

            protocoloRecebimentoWS.GetDados(out ct_motivoGlosa glosa, out ct_protocoloRecebimento recibo);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // A successful response is expected to carry protocol details; only the protocol
            // number is kept.
            retorno.NumeroProtocolo = recibo.detalheProtocolo.numeroProtocolo;

            // For consultations the protocol number is the only data taken from a successful
            // batch; no per-guide results are read.
            return retorno;
        }

        /// <summary>
        /// When an executing provider is given, it identifies the sender in the header and in the
        /// solicitant data, and it is also added as executor. Otherwise the solicitant's contract
        /// is used throughout.
        /// </summary>
        public GuiaSpSadtVm SolicitacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, ContratadoConvenio contratadoConvenioExecutante)
        {
            // The result comes back in one of three forms. After a transaction denial it has only
            // the XML and StatusGlosa. After a request-level denial it also has the authorization
            // data. Otherwise it adds one entry per authorized service.
            GuiaSpSadtVm retorno = new GuiaSpSadtVm();

            // For example, with an executing contract the header, the guide header's registroANS
            // and the solicitant block all use the executor's code and plan. Passing null makes
            // every one of them use ContratadoConvenioSolicitante instead.
            var contratadoConvenio = contratadoConvenioExecutante ?? guiaSpSadt.ContratadoConvenioSolicitante;
            var solicitacaoProcedimentoWS = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS,
                    guiaSpSadt.SequencialTransacao,
                    contratadoConvenio.CodigoNaOperadora,
                    contratadoConvenio.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora
                ),
            };

            // registroANS follows the plan of the same chosen contract.
            var cabecalhoSolicitacao = Util.RetornaCt_guiaCabecalho(contratadoConvenio.Convenio.RegistroAns, guiaSpSadt.NumeroGuiaPrestador);
            var dadosBeneficiario = Util.RetornaCt_beneficiarioDados(
                guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                guiaSpSadt.Beneficiario.Nome,
                guiaSpSadt.Beneficiario.NumeroCns,
                guiaSpSadt.AtendimentoRn);

            // The contractor in the solicitant block is the chosen contract. The professional and
            // the CBO always come from the guide's solicitant professional.
            var dadosSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(
                contratadoConvenio.CodigoNaOperadora,
                contratadoConvenio.Contratado.Nome,
                guiaSpSadt.ProfissionalSolicitante.Nome,
                guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo,
                guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo,
                guiaSpSadt.CboProfissionalSolicitante.Codigo);

            // Builds one requested-procedure entry per item, in list order; an empty list gives an
            // empty array. Quantities use the invariant culture, so a fractional quantity such as
            // 1.5 is sent as 1.5, never 1,5, under a culture with a decimal comma.
            var procedimentosSolicitados = guiaSpSadt.ProcedimentosSolicitados.Select(procedimentoSolicitado => new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
            {
                procedimento = new ct_procedimentoDados
                {
                    codigoTabela = procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo.IntToEnumTabela(),
                    codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                    descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                },
                quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture),
            }).ToList();

            // dataSolicitacao is the moment the request is built, not a stored date. anexoClinico
            // and observacao are sent as null.
            solicitacaoProcedimentoWS.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = cabecalhoSolicitacao,
                    numeroGuiaPrincipal = guiaSpSadt.NumeroGuiaPrincipal,
                    dadosBeneficiario = dadosBeneficiario,
                    dadosSolicitante = dadosSolicitante,
                    caraterAtendimento = ((int)guiaSpSadt.CaraterAtendimento).CaraterAtendimentoParse(),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = guiaSpSadt.IndicacaoClinica,
                    procedimentosSolicitados = procedimentosSolicitados.ToArray(),
                    anexoClinico = null,
                    observacao = null
                }
            };

            // The executor block is attached only when an executing provider was passed in, so
            // requests from the solicitant alone omit it.
            if (contratadoConvenioExecutante != null)
            {
                // Item holds the guide assigned just above, so the match succeeds and
                // dadosExecutante is set on that same instance.
                if (solicitacaoProcedimentoWS.solicitacaoProcedimento.Item is ctm_spsadtSolicitacaoGuia ctmSpsadtSolicitacaoGuia)
                {
                    // The executor is identified by its operator code, name and CNES.
                    ctmSpsadtSolicitacaoGuia.dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                    {
                        codigonaOperadora = contratadoConvenioExecutante.CodigoNaOperadora,
                        nomeContratado = contratadoConvenioExecutante.Contratado.Nome,
                        CNES = contratadoConvenioExecutante.Contratado.Cnes
                    };
                }
            }

            var tissSolicitacaoProcedimento = new WsDratarel30301.SolicitacaoProcedimento.tissSolicitacaoProcedimento();
            // The endpoint always comes from the solicitant's plan, even when the header
            // identifies the executing provider.
            tissSolicitacaoProcedimento.Url = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30301);
            var solicitacaoProcedimentoWsSerializado = solicitacaoProcedimentoWS.Serialize<WsDratarel30301.SolicitacaoProcedimento.solicitacaoProcedimentoWS>(out string xmlEnvio);
            retorno.XmlEnvio = xmlEnvio;
            // This call has no guard. The response is serialized into autorizacaoProcedimentoWS,
            // the same type used for consultation requests.
            var autorizacaoProcedimento = tissSolicitacaoProcedimento.tissSolicitacaoProcedimento_Operation(solicitacaoProcedimentoWsSerializado).SerializePadraoTiss<autorizacaoProcedimentoWS>(out string xmlRetorno);
            retorno.XmlRetorno = xmlRetorno;

            autorizacaoProcedimento.GetDados(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // Status, guide number and dates are copied before the denial check, so a denied
            // request still returns whatever authorization data the operator sent.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // A request-level denial skips the per-service list, leaving ServicosAutorizadosVm
            // empty.
            if (autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return retorno;
            }

            // Each authorized service keeps its own first denial reason, so partial authorizations
            // can be told apart service by service.
            foreach (var servicoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                // Each entry keeps the table code as an integer, and the procedure code and
                // authorized quantity as the operator returned them.
                var autorizado = new ServicoAutorizadoVm
                {
                    CodigoTabela = servicoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };
                // A service with no reasons is added with StatusGlosa left unset.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    autorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }
                // Entries keep the operator's order. Only their table and procedure codes link
                // them back to the requested procedures.
                retorno.ServicosAutorizadosVm.Add(autorizado);
            }
            return retorno;
        }

        /// <summary>
        /// Queries the authorization status of an SP/SADT guide, always as the solicitant.
        /// </summary>
        public GuiaSpSadtVm StatusAutorizacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt)
        {
            GuiaSpSadtVm retorno = new GuiaSpSadtVm();

            // Queries with the solicitant contract in the header. registroANS in the
            // identification comes from the beneficiary's plan and atendimentoRN is always N, as
            // in the consultation status query.
            var aguardoAutorizacaoWS = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO,
                    guiaSpSadt.SequencialTransacao,
                    guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                    guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora
                ),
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
            var tissSolicitacaoStatusAutorizacao = new WsDratarel30301.SolicitacaoStatusAutorizacao.tissSolicitacaoStatusAutorizacao();
            // The solicitant contract's plan gives the endpoint, even for guides that were
            // requested through an executing provider.
            tissSolicitacaoStatusAutorizacao.Url = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30301);
            var aguardoAutorizacaoWsSerializado = aguardoAutorizacaoWS.Serialize<WsDratarel30301.SolicitacaoStatusAutorizacao.solicitacaoStatusAutorizacaoWS>(out string xmlEnvio);
            retorno.XmlEnvio = xmlEnvio;
            // This call has no guard. The response is read as situacaoAutorizacaoWS, like the
            // consultation status query.
            var aguardoAutorizacaoRetorno = tissSolicitacaoStatusAutorizacao.tissSolicitacaoStatusAutorizacao_Operation(aguardoAutorizacaoWsSerializado).SerializePadraoTiss<situacaoAutorizacaoWS>(out string xmlRetorno);
            retorno.XmlRetorno = xmlRetorno;

            aguardoAutorizacaoRetorno.GetDados(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // As in the request, authorization data is kept even when a request-level denial
            // follows.
            retorno.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            if (autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return retorno;
            }

            // Uses the same per-service mapping as SolicitacaoGuiaSpSadt: one ServicoAutorizadoVm
            // per authorized service, each with its own first denial reason.
            foreach (var servicoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                var autorizado = new ServicoAutorizadoVm
                {
                    CodigoTabela = servicoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };
                if (servicoAutorizado.motivosNegativa != null)
                {
                    autorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }
                retorno.ServicosAutorizadosVm.Add(autorizado);
            }
            return retorno;
        }

        /// <summary>
        /// Cancels an SP/SADT guide on behalf of whoever executed the given requested procedure. If
        /// nothing was executed for it, the solicitant's contract is used.
        /// </summary>
        public GuiaSpSadtVm CancelaGuiaSpSadt(GuiaSpSadt guiaSpSadt, long procedimentoSolicitadoId)
        {
            GuiaSpSadtVm retorno = new GuiaSpSadtVm();
            // When several executions point to the same requested procedure, the first one in
            // ProcedimentosExecutados decides the contract. When none matches, the result is null.
            var procedimentoExecutado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault(x => x.ProcedimentoSolicitado.Id == procedimentoSolicitadoId);
            // The chosen contract sets both the header identity and the endpoint, so cancellation
            // goes to the plan of the provider that actually executed the procedure.
            var contratadoConvenio = procedimentoExecutado == null ? guiaSpSadt.ContratadoConvenioSolicitante : procedimentoExecutado.ContratadoConvenioExecutante;
            // This is the same single-guide cancellation as for consultations, with the header and
            // dadosPrestador both taken from the chosen contract.
            var cancelaGuiaWS = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.CANCELA_GUIA,
                    guiaSpSadt.SequencialTransacao,
                    contratadoConvenio.CodigoNaOperadora,
                    contratadoConvenio.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora),
                cancelaGuia = new ct_guiaCancelamento
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = contratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoConvenio.Contratado.Nome,
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new ct_guiaCancelamentoGuiasCancelamento[]{
                        new ct_guiaCancelamentoGuiasCancelamento
                        {
                            // The guide numbers belong to the SP/SADT guide as a whole, so the
                            // procedure id only chooses the sender, not what is cancelled.
                            numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora
                        }
                    }

                }
            };
            var tissCancelaGuia = new WsDratarel30301.CancelaGuia.tissCancelaGuia();
            tissCancelaGuia.Url = contratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30301);
            var cancelaGuiaWsSerializado = cancelaGuiaWS.Serialize<WsDratarel30301.CancelaGuia.cancelaGuiaWS>(out string xmlEnvio);
            retorno.XmlEnvio = xmlEnvio;
            // This call has no guard. The receipt is serialized into reciboCancelaGuiaWS for
            // GetDados.
            var reciboCancelaGuiaWS = tissCancelaGuia.tissCancelaGuia_Operation(cancelaGuiaWsSerializado).SerializePadraoTiss<reciboCancelaGuiaWS>(out string xmlRetorno);
            retorno.XmlRetorno = xmlRetorno;

            reciboCancelaGuiaWS.GetDados(out ct_motivoGlosa glosa, out ct_guiaCancelamentoRecibo recibo);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // Only the guide with this provider number is read from the receipt; with no match,
            // the cancellation status stays unset.
            var guia = recibo.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaSpSadt.NumeroGuiaPrestador);
            if (guia != null)
            {
                // The operator's code is cast straight to StatusCancelamento, as in
                // CancelaGuiaConsulta.
                retorno.StatusCancelamento = (StatusCancelamento)guia.statusCancelamento.ToInt();
            }

            return retorno;
        }

        /// <summary>
        /// Bills several SP/SADT guides in one batch under a single executing provider, whose
        /// contract supplies the header, the executor block and the endpoint.
        /// </summary>
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, string sequencialTransacao, string numeroLote, IList<GuiaSpSadt> guiasSpSadt)
        {
            GuiaSpSadtVm retorno = new GuiaSpSadtVm();

            // The header and batch number come from the parameters, not from any guide, so every
            // guide in the list is billed under this one sender and sequence.
            var loteGuiasWs = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.ENVIO_LOTE_GUIAS,
                    sequencialTransacao,
                    contratadoConvenioExecutante.CodigoNaOperadora,
                    contratadoConvenioExecutante.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = numeroLote,
                }
            };

            // Filled one guide at a time and assigned as a single array after the loop; an empty
            // guiasSpSadt list sends a batch with no guides.
            var spsadtGuias = new List<ctm_spsadtGuia>();
            foreach (var guiaSpSadt in guiasSpSadt)
            {
                // Each guide draws on several sources. registroANS and the solicitant data come
                // from the solicitant contract, and the executor block from
                // contratadoConvenioExecutante. The authorization and validity dates fall back to
                // the current time when null. senha is filled with the operator guide number.
                var spsadtGuia = new ctm_spsadtGuia
                {
                    cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia
                    {
                        registroANS = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,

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
                            conselhoProfissional = guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo.IntToEnumConselhoProfissional(),
                            numeroConselhoProfissional = guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo.IntToEnumUf(),
                            CBOS = guiaSpSadt.CboProfissionalSolicitante.Codigo.IntToEnumCbo()
                        }
                    },
                    dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao
                    {
                        dataSolicitacao = guiaSpSadt.DataSolicitacao,
                        caraterAtendimento = ((int)guiaSpSadt.CaraterAtendimento).CaraterAtendimentoParse(),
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
                        tipoAtendimento = ((int)guiaSpSadt.TipoAtendimento).TipoAtendimentoParse(),
                        indicacaoAcidente = ((int)guiaSpSadt.IndicacaoAcidente).IndicacaoAcidenteParse()
                    }
                };

                var procedimentosExecutados = new List<ct_procedimentoExecutadoSadt>();
                // Only executed procedures with Id 0 are sent, so procedures already stored with
                // an identifier are left out of this batch. A guide with none is still sent with
                // an empty array.
                foreach (var procedimentoExecutado in guiaSpSadt.ProcedimentosExecutados.Where(x => x.Id == 0))
                {
                    // dataExecucao keeps only the date part of DataExecucaoInicial, while
                    // horaInicial keeps the whole value. For a start at 14:30 on some day,
                    // dataExecucao is midnight of that day and horaInicial is 14:30.
                    // quantidadeExecutada uses the invariant culture, like the requested
                    // quantities.
                    procedimentosExecutados.Add(new ct_procedimentoExecutadoSadt
                    {
                        dataExecucao = procedimentoExecutado.DataExecucaoInicial.Date,
                        horaInicial = procedimentoExecutado.DataExecucaoInicial,
                        horaFinal = procedimentoExecutado.DataExecucaoFinal,
                        procedimento = new ct_procedimentoDados
                        {
                            codigoTabela = procedimentoExecutado.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo.IntToEnumTabela(),
                            codigoProcedimento = procedimentoExecutado.ProcedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = procedimentoExecutado.ProcedimentoSolicitado.Procedimento.Descricao
                        },
                        quantidadeExecutada = procedimentoExecutado.QuantidadeExecutada.ToString(CultureInfo.InvariantCulture)
                    });
                }
                // Assigned even when empty, so every guide in the input list appears in the batch.
                spsadtGuia.procedimentosExecutados = procedimentosExecutados.ToArray();
                spsadtGuias.Add(spsadtGuia);
            }

            // Items receives the SP/SADT guides in input order.
            loteGuiasWs.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
            {
                Items = spsadtGuias.ToArray()
            };

            var tissLoteGuias = new WsDratarel30301.LoteGuias.tissLoteGuias();
            // The executor's plan gives the endpoint for the whole batch.
            tissLoteGuias.Url = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30301);
            var loteGuiasWsSerializado = loteGuiasWs.Serialize<WsDratarel30301.LoteGuias.loteGuiasWS>(out string xmlEnvio);
            retorno.XmlEnvio = xmlEnvio;
            // This call has no guard. The protocol receipt is serialized into
            // protocoloRecebimentoWS and split by GetDados.
            var protocoloRecebimentoWS = tissLoteGuias.tissLoteGuias_Operation(loteGuiasWsSerializado).SerializePadraoTiss<protocoloRecebimentoWS>(out string xmlRetorno);
            retorno.XmlRetorno = xmlRetorno;

            protocoloRecebimentoWS.GetDados(out ct_motivoGlosa glosa, out ct_protocoloRecebimento recibo);
            if (glosa != null)
            {
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // Stored before the per-guide loop, so the protocol number stays on the result even
            // when a guide-level denial ends the method early.
            retorno.NumeroProtocolo = recibo.detalheProtocolo.numeroProtocolo;

            // Protocol items are cast to ct_guiaDados, so a response holding any other guide type
            // makes the loop throw; null entries are skipped.
            foreach (ct_guiaDados dadosGuiaProtocolo in recibo.detalheProtocolo.dadosGuiasProtocolo.Items)
            {
                if (dadosGuiaProtocolo == null)
                    continue;

                // The first guide-level denial ends processing and is returned. Executed services
                // collected from earlier guides stay in the result, and later guides are not read.
                if (dadosGuiaProtocolo.glosaGuia != null)
                {
                    // Only the first denial of the guide is mapped.
                    retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(dadosGuiaProtocolo.glosaGuia[0].codigoGlosa.ToInt(), dadosGuiaProtocolo.glosaGuia[0].descricaoGlosa);
                    return retorno;
                }

                // Executed services are tagged with the provider guide number so callers can match
                // them back to their own guides.
                if (dadosGuiaProtocolo.procedimentosRealizados != null)
                {
                    // Read in the operator's order, giving one ServicoExecutadoVm per entry with
                    // the code and quantity as returned.
                    foreach (var procedimentoRealizado in dadosGuiaProtocolo.procedimentosRealizados)
                    {
                        retorno.ServicosExecutadosVm.Add(new ServicoExecutadoVm
                        {
                            NumeroGuiaPrestador = dadosGuiaProtocolo.numeroGuiaPrestador,
                            CodigoTabela = procedimentoRealizado.procedimento.codigoTabela.ToInt(),
                            CodigoProcedimento = procedimentoRealizado.procedimento.codigoProcedimento,
                            QuantidadeExecutada = procedimentoRealizado.quantidadeExecutada
                        });
                    }
                }
            }

            // Reached only when no guide in the protocol carried a denial. ServicosExecutadosVm
            // then holds the executed services of every guide.
            return retorno;
        }

        /// <summary>
        /// Requests the payment statement for a payment date by a raw SOAP call rather than a
        /// generated proxy. Returns null on failure, with the reasons left in Mensagens.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, DateTime dataPagamento)
        {
            // The header uses the fixed sequence text "1" rather than a value from the caller. The
            // period holds the single payment date passed in, and dataSolicitacao is the moment of
            // the call.
            var solicitacaoDemonstrativoRetornoWS = new solicitacaoDemonstrativoRetornoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao
                (
                    dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO,
                    "1",
                    contratadoConvenio.CodigoNaOperadora,
                    contratadoConvenio.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora
                ),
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

            // The statement endpoint of the provider contract's plan for V30301.
            var url = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss.V30301);
            // The request object is turned into XML text by ToXmlOmitXmlDeclaration and posted as
            // text/xml with the SOAP 1.2 envelope namespace. SoapRequest reports success as a bool
            // and leaves the body in ResponseContentBody.
            if (!_servicoSoap.SoapRequest(
                   url,
                   null,
                   solicitacaoDemonstrativoRetornoWS.ToXmlOmitXmlDeclaration(true, true, true),
                   ContentType.TextXml,
                   null, null, "http://www.w3.org/2003/05/soap-envelope", null, 100000)
               )
            {
                Mensagens = _servicoSoap.Mensagens;
                // Callers tell a failed post from a successful one by this null return; no
                // exception is thrown for the failure itself.
                return null;
            }

            // The raw response body is parsed into demonstrativoRetornoWS. Nothing here catches a
            // body that fails to parse.
            var demonstrativoRetornoWS = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();
            // The response body is rewrapped as a full TISS message with the operator's header and
            // an empty epilogue hash, then serialized in the standard ANS format.
            return new mensagemTISS
            {
                cabecalho = demonstrativoRetornoWS.cabecalho,
                Item = new operadoraPrestador
                {
                    ItemElementName = ItemChoiceType3.demonstrativosRetorno,
                    Item = demonstrativoRetornoWS.demonstrativoRetorno
                },
                epilogo = new epilogo { hash = string.Empty }
            }.ToXmlStringPadraoAns();
        }

        /// <summary>
        /// Requests the statement by title number. The request body is built by the v3.02.01 helper
        /// but posted to the v3.03.01 endpoint.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, string numeroTitulo)
        {
            // Only the title number differs from the date overload's request. The contractor name,
            // operator code and ANS registration all come from the same contract.
            var solicitacaoDemonstrativoRetornoWS = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.GetSolicitacaoDemonstrativoRetorno(
                contratadoConvenio.Contratado.Nome, contratadoConvenio.CodigoNaOperadora,
                contratadoConvenio.Convenio.RegistroAns, numeroTitulo);

            var url = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss.V30301);
            // Posted with the same content type, envelope namespace and other arguments as the
            // date overload.
            if (!_servicoSoap.SoapRequest(
                   url,
                   null,
                   solicitacaoDemonstrativoRetornoWS.ToXmlOmitXmlDeclaration(true, true, true),
                   ContentType.TextXml,
                   null, null, "http://www.w3.org/2003/05/soap-envelope", null, 100000)
               )
            {
                // Mensagens is replaced in the same way as in the date overload, and null signals
                // the failure.
                Mensagens = _servicoSoap.Mensagens;
                return null;
            }

            // The raw body is parsed into demonstrativoRetornoWS before it is serialized again in
            // the ANS format.
            var demonstrativoRetornoWS = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();
            // Unlike the date-based overload, the response is serialized as received, without the
            // TISS message wrapper.
            return demonstrativoRetornoWS.ToXmlStringPadraoAns();
        }
    }
}
