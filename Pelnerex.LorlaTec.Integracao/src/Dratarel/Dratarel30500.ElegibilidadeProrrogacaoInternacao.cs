/*
 * Builds TISS 3.05.00 SOAP requests for two operator calls, a beneficiary eligibility check and an
 * extension request for a hospitalization guide, and maps the operator's XML reply into view
 * models. Both methods follow the same path: they build the typed request with a header from
 * Util.RetornaCabecalhoTransacao, store the serialized XML on the result, post it through the
 * shared _servicoSoap client to a URL the Convenio resolves for V30500, then read that client's
 * ResponseContentBody and Mensagens. They report errors differently: the eligibility check adds to
 * the caller's mensagens list, while the extension turns problems into a StatusGlosa through
 * _servicoGlosa.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ViewModels;
using Pelnerex.WebService.Dominio.Servicos;
using Pelnerex.WebService.Dominio.ObjetosValor;
using ProcedimentoSolicitadoVm = Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.ProcedimentoSolicitadoVm;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30500
    {
        /// <summary>
        /// Returns a result that always carries XmlEnvio; XmlRetorno and the beneficiary fields are
        /// set only when the SOAP call succeeds, and on failure the reason goes into mensagens
        /// instead.
        /// </summary>
        public VerificaElegibilidadeVm PedidoElegibilidade(String numeroCarteira, String sequencialTransacao, ContratadoConvenio contratadoConvenio, List<Retorno> mensagens)
        {
            var result = new VerificaElegibilidadeVm();
            // The provider is identified twice by its code at the operator, in the header and in
            // dadosPrestador. The card number is the only beneficiary data sent: the name is blank
            // and the card validity is the current time.
            var elegibilidade = new pedidoElegibilidadeWS
            {
                cabecalho = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.Util.RetornaCabecalhoTransacao(dm_tipoTransacao.VERIFICA_ELEGIBILIDADE, 
                sequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                pedidoElegibilidade = new ct_elegibilidadeVerifica
                {
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = contratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoConvenio.Contratado.Nome
                    },
                    nomeBeneficiario = String.Empty,
                    numeroCarteira = numeroCarteira,
                    validadeCarteira = DateTime.Now
                }
            };

            // Captured before sending so the caller still has the request XML when the call fails.
            result.XmlEnvio = elegibilidade.ToXmlString();

            var url = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30500);
            // What is sent is a second serialization without the XML declaration, not the XmlEnvio
            // string; a false return from SoapRequest is the failure signal here.
            if (!_servicoSoap.SoapRequest(url, null, elegibilidade.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml,
                    null, String.Empty, _xmlnSoap, null, 100000))
            {
                mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " + contratadoConvenio.Convenio.Nome + " - " +
                                        _servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError);
                return result;
            }

            var resultado = _servicoSoap.ResponseContentBody.XmlToObject<respostaElegibilidadeWS>();
            result.XmlRetorno = _servicoSoap.ResponseContentBody;

            // The reply's Item is a choice. A ct_motivoGlosa means the operator rejected the
            // request itself, and this comparison matches that exact type only.
            if (resultado.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
            {
                var motivoGlosa = resultado.respostaElegibilidade.Item as ct_motivoGlosa;
                result.MotivosNegativa = motivoGlosa.MotivoGlosaToString();
            }
            else
            {
                // Any other Item type that is not a receipt becomes null through "as" and is
                // reported as a serialization error.
                var elegibilidadeRecibo = resultado.respostaElegibilidade.Item as ct_elegibilidadeRecibo;
                if (elegibilidadeRecibo == null)
                {
                    mensagens.Add(new Exception("Erro na serialização do recibo de elegibilidade!"), HttpStatusCode.InternalServerError);
                    return result;
                }

                result.NumeroCarteira = elegibilidadeRecibo.numeroCarteira;
                result.ValidadeCarteira = elegibilidadeRecibo.validadeCarteira;
                result.NomeBeneficiario = elegibilidadeRecibo.nomeBeneficiario;
                result.NumeroCns = elegibilidadeRecibo.numeroCNS;
                // Denial reasons are copied even from a receipt, so a reply can carry beneficiary
                // data and reasons together.
                result.MotivosNegativa = elegibilidadeRecibo.motivosNegativa.MotivosGlosaToString();
            }

            return result;
        }

        /// <summary>
        /// Sends an extension of an existing hospitalization guide, linked through
        /// nrGuiaReferenciada, asking for extra daily stays and procedures. It takes no message
        /// list: every outcome, including transport errors, ends up in the returned
        /// GuiaInternacaoVm.
        /// </summary>
        public GuiaInternacaoVm SolicitacaoProrrogacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            var resultado = new GuiaInternacaoVm();

            // The generic procedure-request envelope carries the extension variant as its Item.
            // Domain integer codes for council, UF, CBO and procedure table are turned into TISS
            // enums by the IntToEnum extensions. Procedure quantities are formatted with the
            // invariant culture, so a fractional value is written with a dot, while the daily-stay
            // count uses the plain ToString.
            var prorrogacaoInternacao = new solicitacaoProcedimentoWS
            {
                cabecalho = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS,
                guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                solicitacaoProcedimento = new ct_solicitacaoProcedimento
                {
                    Item = new ctm_prorrogacaoSolicitacaoGuia()
                    {
                        registroANS = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                        nrGuiaReferenciada = guiaInternacao.NumeroGuiaReferenciada,
                        dadosBeneficiario = new ctm_prorrogacaoSolicitacaoGuiaDadosBeneficiario()
                        {
                            numeroCarteira = guiaInternacao.BeneficiarioConvenio.NumeroCartao,
                            nomeBeneficiario = guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome
                        },
                        dadosContratadoSolicitante = new ct_contratadoDados
                        {
                            Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome
                        },
                        dadosProfissionalSolicitante = new ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guiaInternacao.ProfissionalSolicitante.Nome,
                            conselhoProfissional = guiaInternacao.ProfissionalSolicitante.ConselhoProfissional.Codigo.IntToEnumConselhoProfissional(),
                            numeroConselhoProfissional = guiaInternacao.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = guiaInternacao.ProfissionalSolicitante.UfConselho.Codigo.IntToEnumUf(),
                            CBOS = guiaInternacao.CboProfissionalSolicitante.Codigo.IntToEnumCbo()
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
                                codigoTabela = x.Procedimento.TabelaProcedimento.Codigo.IntToEnumTabela(),
                                codigoProcedimento = x.Procedimento.Codigo,
                                descricaoProcedimento = x.Procedimento.Descricao
                            },
                            quantidadeSolicitada = x.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
                        }).ToArray(),
                        observacao = guiaInternacao.Observacao,
                        dataSolicitacao = guiaInternacao.DataSolicitacao
                    }
                }
            };

            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30500);
            resultado.XmlEnvio = prorrogacaoInternacao.ToXmlString();
            // The boolean result is ignored; failure is detected through Mensagens below.
            _servicoSoap.SoapRequest(url, null, prorrogacaoInternacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml,
                    null, String.Empty, _xmlnSoap, null, 100000);

            // Any message at all counts as failure. The status is built from the message text with
            // no code, and XmlRetorno stays unset.
            if (_servicoSoap.Mensagens.Any())
            {
                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return resultado;
            }

            var autorizacaoDosServicos = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            resultado.XmlRetorno = _servicoSoap.ResponseContentBody;
            // Splits the reply into either a rejection of the whole request or the extension
            // authorization; a non-null motivoGlosa takes precedence.
            autorizacaoDosServicos.GetDadosProrrogacao(out ct_motivoGlosa motivoGlosa, out ctm_autorizacaoProrrogacao autorizacaoProrrogacao);

            if (motivoGlosa != null)
            {
                // The reply's glosa code is converted with ToInt before the lookup in
                // _servicoGlosa.
                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoGlosa.codigoGlosa.ToInt(), motivoGlosa.descricaoGlosa);
                return resultado;
            }

            // The status code is cast straight to StatusSolicitacao, so the enum's numeric values
            // decide the mapping; a number with no matching member still casts without error.
            resultado.StatusSolicitacao = (StatusSolicitacao)autorizacaoProrrogacao.autorizacaoDosServicos.statusSolicitacao.ToInt();
            resultado.NumeroGuiaOperadora = autorizacaoProrrogacao.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            resultado.DataAutorizacao = autorizacaoProrrogacao.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            resultado.DataValidade = autorizacaoProrrogacao.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;
            // When the guide as a whole has denial reasons, only the first is passed to
            // _servicoGlosa. The status, guide number and dates already set stay on the result,
            // but the per-procedure services are not read.
            if (autorizacaoProrrogacao.autorizacaoDosServicos.motivosNegativa != null)
            {
                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa
                    (autorizacaoProrrogacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                    autorizacaoProrrogacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return resultado;
            }

            // Each returned service is added, whether approved or denied, with its own status set
            // only when it carries reasons.
            foreach (var item in autorizacaoProrrogacao.autorizacaoDosServicos.servicosAutorizados)
            {
                var servicoAutorizado = new ServicoAutorizadoVm
                {
                    CodigoTabela = item.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = item.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = item.quantidadeAutorizada
                };

                // If the reasons array is empty, FirstOrDefault yields null and the ?. operators
                // pass null for both the code and the description.
                if (item.motivosNegativa != null)
                {
                    servicoAutorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa
                        (item.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                        item.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                resultado.ServicosAutorizadosVm.Add(servicoAutorizado);
            }

            return resultado;
        }
    }
}
