/*
 * Builds requests for three exchanges with a health insurer's TISS web service at version V30401:
 * procedure authorization, authorization status query and guide cancellation. Each method follows
 * the same path. It fills a generated request type with a transaction header from Util and the
 * data from the incoming view model, and keeps that XML in XmlEnvio. It then sends the request
 * through the shared _servicoSoap field and reads Mensagens and ResponseContentBody from that same
 * field. Each method returns early with a StatusGlosa on the first failure level it finds:
 * transport messages, a top-level denial, then denial reasons. Otherwise it maps the parsed
 * response into the return model.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30401
    {
        /// <summary>
        /// Sends one SP/SADT procedure request and returns the insurer's decision. When the call
        /// succeeds, the result carries the status, guide number, dates and one
        /// ProcedimentoAutorizadoVm per authorized service. On failure only StatusGlosa is set,
        /// plus XmlRetorno when a response body was parsed.
        /// </summary>
        public AutorizacaoProcedimentoVm SolicitacaoProcedimento(SolicitacaoProcedimentoVm solicitacaoProcedimento)
        {
            var ret = new AutorizacaoProcedimentoVm();
            // The header uses the requesting provider's operator code as the sender identifier, so
            // ContratadoSolicitante and Convenio must be non-null before anything is built.
            var solicitacaoProcedimentoWS = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS,
                    solicitacaoProcedimento.NumeroSequencialTransacao,
                    solicitacaoProcedimento.ContratadoSolicitante.CodigoNaOperadora,
                    solicitacaoProcedimento.Convenio.NumeroRegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora,
                    true),
            };

            var cabecalhoGuia = Util.RetornaCt_guiaCabecalho(solicitacaoProcedimento.Convenio.NumeroRegistroAns,
                solicitacaoProcedimento.NumeroGuiaPrestador);

            var dadosBeneficiario = Util.RetornaCt_beneficiarioDados(solicitacaoProcedimento.Beneficiario.NumeroCartao,
                solicitacaoProcedimento.Beneficiario.Nome,
                solicitacaoProcedimento.Beneficiario.NumeroCns,
                solicitacaoProcedimento.Beneficiario.AtendimentoRn);

            var dadosSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(solicitacaoProcedimento.ContratadoSolicitante.CodigoNaOperadora,
                solicitacaoProcedimento.ContratadoSolicitante.Nome,
                solicitacaoProcedimento.ProfissionalSolicitante.Nome,
                solicitacaoProcedimento.ProfissionalSolicitante.ConselhoProfissional.Codigo,
                solicitacaoProcedimento.ProfissionalSolicitante.NumeroConselhoProfissional,
                solicitacaoProcedimento.ProfissionalSolicitante.UfConselhoProfissional.Codigo,
                solicitacaoProcedimento.ProfissionalSolicitante.Cbo.Codigo);

            // The requested quantity is formatted with the invariant culture, so 1.5 becomes "1.5"
            // in the XML rather than "1,5" under a Portuguese culture. Each source item maps to
            // exactly one requested procedure, keeping the input order.
            var procedimentosSolicitados = solicitacaoProcedimento.ProcedimentosSolicitados.Select(procedimentoSolicitado =>
                    new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
                    {
                        procedimento = new ct_procedimentoDados
                        {
                            codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                            codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                        },
                        quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
                    })
                .ToList();

            // The request carries the clinical indication but no clinical attachment or
            // observation.
            solicitacaoProcedimentoWS.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = cabecalhoGuia,
                    dadosBeneficiario = dadosBeneficiario,
                    dadosSolicitante = dadosSolicitante,
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)solicitacaoProcedimento.CaraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = solicitacaoProcedimento.IndicacaoClinica,
                    procedimentosSolicitados = procedimentosSolicitados.ToArray(),
                    anexoClinico = null,
                    observacao = null
                },
            };

            // The executing provider block is optional and is only added when ContratadoExecutante
            // is present. The type test recovers Item as its concrete guide type, which was
            // assigned just above, so dadosExecutante can be set on it.
            if (solicitacaoProcedimento.ContratadoExecutante != null
                && solicitacaoProcedimentoWS.solicitacaoProcedimento.Item is ctm_spsadtSolicitacaoGuia guia1)
            {
                guia1.dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                {
                    codigonaOperadora = solicitacaoProcedimento.ContratadoExecutante.CodigoNaOperadora,
                    nomeContratado = solicitacaoProcedimento.ContratadoExecutante.Nome,
                    CNES = solicitacaoProcedimento.ContratadoExecutante.Cnes
                };
            }
            // The endpoint comes from the insurer's configuration for this version and operation.
            var url = solicitacaoProcedimento.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30401);

            // XmlEnvio is filled before sending, so the outgoing XML is still available to the
            // caller when the request fails.
            ret.XmlEnvio = solicitacaoProcedimentoWS.ToXmlString();

            _servicoSoap.SoapRequest(url, null,
                solicitacaoProcedimentoWS.ToXmlOmitXmlDeclaration(true, true, true),
                contentType: ContentType.TextXml,
                xmlnSoap: _xmlnSoap);

            // Any message from the SOAP call ends the method before parsing. These messages are
            // joined into the denial description with no code, and XmlRetorno stays unset.
            if (_servicoSoap.Mensagens.Any())
            {
                ret.StatusGlosa = new StatusGlosa
                {
                    GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList()
                };
                return ret;
            }

            // The raw body is deserialized into the generated response type and also kept verbatim
            // in XmlRetorno.
            var authorizationResponse = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            ret.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados splits the response into its two alternatives: a top-level denial or the
            // authorization data. The code then tests which one was returned.
            authorizationResponse.GetDados(out var glosa, out var authorization);

            // A top-level denial means the request was rejected as a whole, so no status or
            // procedures are filled.
            if (glosa != null)
            {
                ret.StatusGlosa = new StatusGlosa
                {
                    GlosaCodigoWs = glosa.codigoGlosa.ToInt(),
                    GlosaDescricaoWs = glosa.descricaoGlosa
                };
                return ret;
            }

            // The status code text is turned into an int and cast to StatusSolicitacao. A status
            // of "2", for example, becomes the enum member whose value is 2.
            ret.StatusSolicitacao = (StatusSolicitacao)authorization.statusSolicitacao.ToInt();
            ret.NumeroGuiaOperadora = authorization.dadosAutorizacao.numeroGuiaOperadora;
            ret.DataAutorizacao = authorization.dadosAutorizacao.dataAutorizacao;
            ret.DataValidade = authorization.dadosAutorizacao.dataValidadeSenha;

            // Only the first denial reason is reported. If the array is present but empty,
            // FirstOrDefault yields null, the null-conditional operator stops the chain, and both
            // glosa fields become null. The guide number and dates filled above are still returned
            // in that case.
            if (authorization.motivosNegativa != null)
            {
                ret.StatusGlosa = new StatusGlosa
                {
                    GlosaCodigoWs = authorization.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                    GlosaDescricaoWs = authorization.motivosNegativa.FirstOrDefault()?.descricaoGlosa
                };
                return ret;
            }

            // Each authorized service maps to one entry. Only the table code, procedure code and
            // quantity are copied back; the description is not.
            foreach (var servicoAutorizado in authorization.servicosAutorizados)
            {
                var procedimentoVm = new ProcedimentoAutorizadoVm
                {
                    Procedimento = new ProcedimentoVm
                    {
                        TabelaProcedimento = new TabelaProcedimentoVm
                        {
                            Codigo = servicoAutorizado.procedimento.codigoTabela.ToInt()
                        },
                        Codigo = servicoAutorizado.procedimento.codigoProcedimento
                    },
                    QuantidadeAutorizada = Convert.ToDecimal(servicoAutorizado.quantidadeAutorizada)
                };

                // A per-procedure denial is attached to that item only. The loop continues, so a
                // partly authorized request returns both approved and denied items.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    procedimentoVm.StatusGlosa = new StatusGlosa
                    {
                        GlosaCodigoWs = servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                        GlosaDescricaoWs = servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa
                    };
                }

                ret.ProcedimentosAutorizados.Add(procedimentoVm);
            }

            return ret;
        }

        /// <summary>
        /// Queries the current state of an earlier authorization request, identified by registry
        /// number and the provider's guide number. It returns the same fields as
        /// SolicitacaoProcedimento. Unlike that method, it builds the guide, beneficiary and
        /// contractor blocks inline rather than through Util helpers.
        /// </summary>
        public SituacaoAutorizacaoVm SolicitacaoStatusAutorizacao(SolicitacaoStatusAutorizacaoVm solicitacaoStatusAutorizazacao)
        {
            var ret = new SituacaoAutorizacaoVm();

            var solicitacaoStatusAutorizacaoWS = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO,
                    solicitacaoStatusAutorizazacao.NumeroSequencialTransacao,
                    solicitacaoStatusAutorizazacao.ContratadoSolicitante.CodigoNaOperadora,
                    solicitacaoStatusAutorizazacao.Convenio.NumeroRegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora,
                    true),
            };

            // The provider's guide number and the insurer's ANS registry together identify which
            // earlier request is being queried.
            solicitacaoStatusAutorizacaoWS.solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus
            {
                identificacaoSolicitacao = new ct_guiaCabecalho
                {
                    registroANS = solicitacaoStatusAutorizazacao.Convenio.NumeroRegistroAns,
                    numeroGuiaPrestador = solicitacaoStatusAutorizazacao.NumeroGuiaPrestador
                },
                dadosBeneficiario = new ct_beneficiarioDados
                {
                    numeroCarteira = solicitacaoStatusAutorizazacao.Beneficiario.NumeroCartao,
                    atendimentoRN = solicitacaoStatusAutorizazacao.Beneficiario.AtendimentoRn.BoolToSimNao(),
                    nomeBeneficiario = solicitacaoStatusAutorizazacao.Beneficiario.Nome,
                    numeroCNS = solicitacaoStatusAutorizazacao.Beneficiario.NumeroCns
                },
                dadosContratado = new ct_contratadoDados
                {
                    Item = solicitacaoStatusAutorizazacao.ContratadoSolicitante.CodigoNaOperadora,
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                    nomeContratado = solicitacaoStatusAutorizazacao.ContratadoSolicitante.Nome
                }
            };
            
            // This endpoint is distinct from the one used for new requests.
            var url = solicitacaoStatusAutorizazacao.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30401);
            ret.XmlEnvio = solicitacaoStatusAutorizacaoWS.ToXmlString();

            // As in SolicitacaoProcedimento, any message left by the SOAP call is reported as the
            // denial description and no response body is parsed.
            _servicoSoap.SoapRequest(url, null,
                solicitacaoStatusAutorizacaoWS.ToXmlOmitXmlDeclaration(true, true, true),
                contentType: ContentType.TextXml,
                xmlnSoap: _xmlnSoap);

            if (_servicoSoap.Mensagens.Any())
            {
                ret.StatusGlosa = new StatusGlosa
                {
                    GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList()
                };
                return ret;
            }

            // The status response has its own generated type. GetDadosAutorizacaoServico then
            // separates a denial from the authorization data in the same way GetDados does for a
            // new request.
            var situacaoAutorizacaoWs = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            ret.XmlRetorno = _servicoSoap.ResponseContentBody;

            situacaoAutorizacaoWs.GetDadosAutorizacaoServico(out var glosa, out var autorizacaoServico);

            if (glosa != null)
            {
                ret.StatusGlosa = new StatusGlosa
                {
                    GlosaCodigoWs = glosa.codigoGlosa.ToInt(),
                    GlosaDescricaoWs = glosa.descricaoGlosa
                };
                return ret;
            }

            // This mapping mirrors the one in SolicitacaoProcedimento line for line. A change to
            // how status, dates or denials are read should be made in both places.
            ret.StatusSolicitacao = (StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            ret.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            ret.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            ret.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // As for a new request, only the first denial reason is reported. The method returns
            // before any procedure is listed.
            if (autorizacaoServico.motivosNegativa != null)
            {
                ret.StatusGlosa = new StatusGlosa
                {
                    GlosaCodigoWs = autorizacaoServico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                    GlosaDescricaoWs = autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa

                };
                return ret;
            }

            // Each service found in the status response is mapped the same way as in a new
            // request, including the denial attached to a single item.
            foreach (var servicoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                var procedimentoVm = new ProcedimentoAutorizadoVm
                {
                    Procedimento = new ProcedimentoVm
                    {
                        TabelaProcedimento = new TabelaProcedimentoVm
                        {
                            Codigo = servicoAutorizado.procedimento.codigoTabela.ToInt()
                        },
                        Codigo = servicoAutorizado.procedimento.codigoProcedimento
                    },
                    QuantidadeAutorizada = Convert.ToDecimal(servicoAutorizado.quantidadeAutorizada)
                };

                if (servicoAutorizado.motivosNegativa != null)
                {
                    procedimentoVm.StatusGlosa = new StatusGlosa
                    {
                        GlosaCodigoWs = servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                        GlosaDescricaoWs = servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa
                    };
                }

                ret.ProcedimentosAutorizados.Add(procedimentoVm);
            }

            return ret;
        }

        /// <summary>
        /// Asks the insurer to cancel one guide and reports that guide's cancellation status from
        /// the receipt. If the receipt does not list the guide, StatusCancelamento keeps its
        /// default value.
        /// </summary>
        public ReciboCancelaGuiaVm CancelaGuia(CancelaGuiaVm cancelaGuia)
        {
            var ret = new ReciboCancelaGuiaVm();
            
            var cancelaGuiaWs = new cancelaGuiaWS();
            cancelaGuiaWs.cabecalho = Util.RetornaCabecalhoTransacao(
                dm_tipoTransacao.CANCELA_GUIA,
                cancelaGuia.NumeroSequencialTransacao,
                cancelaGuia.ContratadoSolicitante.CodigoNaOperadora,
                cancelaGuia.Convenio.NumeroRegistroAns,
                ItemChoiceType.codigoPrestadorNaOperadora,
                true);

            // The cancellation always targets a single guide, identified by both the provider's
            // and the insurer's guide numbers. The guide type is fixed to dm_tipoGuia.Item1.
            cancelaGuiaWs.cancelaGuia = new ct_guiaCancelamento
            {
                tipoGuia = dm_tipoGuia.Item1,
                dadosPrestador = new ct_contratadoDados
                {
                    Item = cancelaGuia.ContratadoSolicitante.CodigoNaOperadora,
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                    nomeContratado = cancelaGuia.ContratadoSolicitante.Nome
                },
                numeroProtocolo = "",
                guiasCancelamento = new ct_guiaCancelamentoGuiasCancelamento[]
                {
                    new ct_guiaCancelamentoGuiasCancelamento
                    {
                        numeroGuiaPrestador = cancelaGuia.NumeroGuiaPrestador,
                        numeroGuiaOperadora = cancelaGuia.NumeroGuiaOperadora
                    }
                }
            };

            // The endpoint is specific to cancellation.
            var url = cancelaGuia.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30401);
            ret.XmlEnvio = cancelaGuiaWs.ToXmlString();

            // As with the status query, service messages are checked before the response body
            // is parsed.
            _servicoSoap.SoapRequest(url, null,
                cancelaGuiaWs.ToXmlOmitXmlDeclaration(true, true, true),
                contentType: ContentType.TextXml,
                xmlnSoap: _xmlnSoap);

            if (_servicoSoap.Mensagens.Any())
            {
                ret.StatusGlosa = new StatusGlosa
                {
                    GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList()
                };
                return ret;
            }
            
            // The receipt is parsed only after the message check, so XmlRetorno is set only when a
            // response body was actually read.
            var reciboCancelaGuiaWs = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            ret.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados on the receipt yields either a denial of the whole cancellation or the
            // receipt with its list of cancelled guides.
            reciboCancelaGuiaWs.GetDados(out var glosa, out var cancelamentoRecibo);

            if (glosa != null)
            {
                ret.StatusGlosa = new StatusGlosa
                {
                    GlosaCodigoWs = glosa.codigoGlosa.ToInt(),
                    GlosaDescricaoWs = glosa.descricaoGlosa
                };
                return ret;
            }

            // The receipt is matched back to the request by the provider's guide number alone,
            // taking the first entry with that number. Entries for other guides are ignored.
            var guia = cancelamentoRecibo.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == cancelaGuia.NumeroGuiaPrestador);

            if (guia != null)
            {
                // The status code is turned into an int and cast to StatusCancelamento, in the
                // same way the authorization status is read.
                ret.StatusCancelamento = (StatusCancelamento)guia.statusCancelamento.ToInt();
            }
            
            return ret;
        }
    }
}
