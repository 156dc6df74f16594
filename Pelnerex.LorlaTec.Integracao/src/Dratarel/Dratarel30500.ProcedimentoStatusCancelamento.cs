/*
 * Builds TISS 3.05.00 web-service requests for three operations: asking for a procedure
 * authorization, asking for the status of an authorization, and cancelling a guide. Each method
 * fills the generated TISS types from a view model, stores the serialized request as XmlEnvio and
 * posts the XML to a URL taken from the health plan. It then reads the result from the shared
 * _servicoSoap field rather than from a return value, so Mensagens and ResponseContentBody must be
 * read right after that method's own SoapRequest call. Transport messages, a header-level glosa,
 * or the payload are then mapped into the returned view model. The two authorization methods share
 * the same mapping of status, dates, denial reasons and authorized services.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using TissV30500 = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30500
    {
        #region Solicitar Autorização
        /// <summary>
        /// Solicitar uma autorização de procedimento
        /// </summary>
        /// <param name="solicitacaoProcedimento"></param>
        /// <returns></returns>
        public AutorizacaoProcedimentoVm SolicitacaoProcedimento(SolicitacaoProcedimentoVm solicitacaoProcedimento)
        {

            // The same retorno object is returned on every exit path, so callers always get an
            // object back; which properties are filled tells them how far the call got.
            var retorno = new AutorizacaoProcedimentoVm();
            var solicitacaoProcedimentoWS = new solicitacaoProcedimentoWS();

            // The transaction header identifies the provider by its code at the operator (the
            // codigoPrestadorNaOperadora choice) and the operator by its ANS registration number.
            // The same choice is used in all three methods.
            solicitacaoProcedimentoWS.cabecalho = TissV30500.Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, solicitacaoProcedimento.NumeroSequencialTransacao, solicitacaoProcedimento.ContratadoSolicitante.CodigoNaOperadora, solicitacaoProcedimento.Convenio.NumeroRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true);

            var guiaCabecalho = TissV30500.Util.RetornaCt_guiaCabecalho(solicitacaoProcedimento.Convenio.NumeroRegistroAns, solicitacaoProcedimento.NumeroGuiaPrestador);

            var beneficiarioDados = TissV30500.Util.RetornaCt_beneficiarioDados(solicitacaoProcedimento.Beneficiario.NumeroCartao, solicitacaoProcedimento.Beneficiario.Nome, solicitacaoProcedimento.Beneficiario.NumeroCns, solicitacaoProcedimento.Beneficiario.AtendimentoRn);

            var dadosSolicitante = TissV30500.Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(solicitacaoProcedimento.ContratadoSolicitante.CodigoNaOperadora, solicitacaoProcedimento.ContratadoSolicitante.Nome, solicitacaoProcedimento.ProfissionalSolicitante.Nome, solicitacaoProcedimento.ProfissionalSolicitante.ConselhoProfissional.Codigo, solicitacaoProcedimento.ProfissionalSolicitante.NumeroConselhoProfissional, solicitacaoProcedimento.ProfissionalSolicitante.UfConselhoProfissional.Codigo, solicitacaoProcedimento.ProfissionalSolicitante.Cbo.Codigo);

            // Each requested procedure becomes one guide item. The table code goes through
            // IntToEnumTabela. The quantity is formatted with the invariant culture, so a value
            // such as 1.5 is sent as "1.5" and not "1,5" under a Brazilian server culture.
            var procedimentosSolicitados = solicitacaoProcedimento.ProcedimentosSolicitados.Select(procedimentoSolicitado => new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados()
            {
                procedimento = new ct_procedimentoDados()
                {
                    codigoTabela = TissV30500.Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                    codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                    descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao,
                },
                quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
            }).ToList();

            // The request is always built as an SP/SADT request guide. dataSolicitacao takes the
            // local clock at the moment of the call, not a date from the view model. The clinical
            // annex and observation are sent empty.
            solicitacaoProcedimentoWS.solicitacaoProcedimento = new ct_solicitacaoProcedimento()
            {
                Item = new ctm_spsadtSolicitacaoGuia()
                {
                    cabecalhoSolicitacao = guiaCabecalho,
                    dadosBeneficiario = beneficiarioDados,
                    dadosSolicitante = dadosSolicitante,
                    caraterAtendimento = TissV30500.Util.CaraterAtendimentoParse(((int)solicitacaoProcedimento.CaraterAtendimento)),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = solicitacaoProcedimento.IndicacaoClinica,
                    procedimentosSolicitados = procedimentosSolicitados.ToArray(),
                    anexoClinico = null,
                    observacao = null
                }
            };

            // The executing contractor is optional. Only when it is present is a dadosExecutante
            // block added to the guide.
            if (solicitacaoProcedimento.ContratadoExecutante != null)
            {
                // This pattern test always matches, because Item was assigned a
                // ctm_spsadtSolicitacaoGuia just above. It only gives typed access for setting
                // dadosExecutante.
                if (solicitacaoProcedimentoWS.solicitacaoProcedimento.Item is ctm_spsadtSolicitacaoGuia guiaSadtExec)
                {
                    guiaSadtExec.dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante()
                    {
                        codigonaOperadora = solicitacaoProcedimento.ContratadoExecutante.CodigoNaOperadora,
                        nomeContratado = solicitacaoProcedimento.ContratadoExecutante.Nome,
                        CNES = solicitacaoProcedimento.ContratadoExecutante.Cnes,
                    };
                }
            }

            // The endpoint is resolved from the health plan for the 3.05.00 version, so each plan
            // can point to its own service.
            string urlServico = solicitacaoProcedimento.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30500);

            // XmlEnvio is filled by ToXmlString. That is a different serialization call from the
            // one that produces the body actually posted on the next line.
            retorno.XmlEnvio = solicitacaoProcedimentoWS.ToXmlString();

            // The outcome of this call is read back from _servicoSoap. Any other request made on
            // the same instance before those reads would replace what is read here.
            _servicoSoap.SoapRequest(urlServico, null, solicitacaoProcedimentoWS.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // When the SOAP layer reports any message, the messages are joined into the glosa
            // description with no code. The reply is not parsed, so XmlRetorno stays unset.
            if (_servicoSoap.Mensagens.Any())
            {
                retorno.StatusGlosa = new StatusGlosa()
                {
                    GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList()
                };
                return retorno;
            }

            // The raw reply body is deserialized into the generated response type. It is also kept
            // verbatim in XmlRetorno.
            var autorizacaoProcedimento = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();

            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados splits the reply into either a glosa reason for the whole message or the
            // authorization payload. The code below checks the glosa first.
            autorizacaoProcedimento.GetDados(out var motivoGlosa, out var autorizacaoServico);

            // A glosa for the whole message ends the call. Its code is converted to int through
            // ToInt, and no status or procedures are mapped.
            if (motivoGlosa != null)
            {
                retorno.StatusGlosa = new StatusGlosa()
                {
                    GlosaCodigoWs = TissV30500.Util.ToInt(motivoGlosa.codigoGlosa),
                    GlosaDescricaoWs = motivoGlosa.descricaoGlosa
                };
                return retorno;
            }

            // The status code is converted to int and cast straight to the StatusSolicitacao enum.
            // The operator guide number, authorization date and password expiry date come from
            // dadosAutorizacao.
            retorno.StatusSolicitacao = (StatusSolicitacao)TissV30500.Util.ToInt(autorizacaoServico.statusSolicitacao);
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;
            // Any non-null list of denial reasons ends the call, and only the first reason is
            // reported. The authorized services are then skipped. An empty array still takes this
            // branch and produces a glosa whose code and description are both null.
            if(autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = new StatusGlosa()
                {
                    GlosaCodigoWs = autorizacaoServico.motivosNegativa.FirstOrDefault() is ct_motivoGlosa motivoNegativa ? TissV30500.Util.ToInt(motivoNegativa.codigoGlosa) : (int?)null,
                    GlosaDescricaoWs = autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa,
                };
                return retorno;
            }

            // Each authorized service is turned into a ProcedimentoAutorizadoVm with its table
            // code, procedure code and quantity. The quantity is converted with Convert.ToDecimal.
            foreach (var servicoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                var procedimentoAutorizado = new ProcedimentoAutorizadoVm()
                {
                    Procedimento = new ProcedimentoVm()
                    {
                        TabelaProcedimento = new TabelaProcedimentoVm()
                        {
                            Codigo = TissV30500.Util.ToInt(servicoAutorizado.procedimento.codigoTabela)
                        },
                        Codigo = servicoAutorizado.procedimento.codigoProcedimento,
                    },
                    QuantidadeAutorizada = Convert.ToDecimal(servicoAutorizado.quantidadeAutorizada)
                };

                // A denial on a single service attaches only the first reason to that procedure.
                // Unlike the denial for the whole authorization, the loop continues with the
                // remaining services.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    procedimentoAutorizado.StatusGlosa = new StatusGlosa()
                    {
                        GlosaCodigoWs = servicoAutorizado.motivosNegativa.FirstOrDefault() is ct_motivoGlosa motivoNegativa ? TissV30500.Util.ToInt(motivoNegativa.codigoGlosa) : (int?)null,
                        GlosaDescricaoWs = servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa,
                    };
                }

                retorno.ProcedimentosAutorizados.Add(procedimentoAutorizado);
            }

            return retorno;

        }

        #endregion

        #region Solicitar Status da Autorização
        /// <summary>
        /// Solicita o status de uma autorização
        /// </summary>
        /// <param name="solicitacaoStatusAutorizazacao"></param>
        /// <returns></returns>
        public SituacaoAutorizacaoVm SolicitacaoStatusAutorizacao(SolicitacaoStatusAutorizacaoVm solicitacaoStatusAutorizazacao)
        {
            // Queries the status of a previously requested authorization. The request identifies
            // the guide by the ANS registration plus the provider's guide number. The beneficiary
            // and contractor blocks are built inline here instead of through the Util helpers used
            // by SolicitacaoProcedimento.
            var retorno = new SituacaoAutorizacaoVm();
            var solicitacaoStatusAutorizacaoWS = new solicitacaoStatusAutorizacaoWS()
            {
                cabecalho = TissV30500.Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, solicitacaoStatusAutorizazacao.NumeroSequencialTransacao, solicitacaoStatusAutorizazacao.ContratadoSolicitante.CodigoNaOperadora, solicitacaoStatusAutorizazacao.Convenio.NumeroRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus()
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho()
                    {
                        registroANS = solicitacaoStatusAutorizazacao.Convenio.NumeroRegistroAns,
                        numeroGuiaPrestador = solicitacaoStatusAutorizazacao.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados()
                    {
                        numeroCarteira = solicitacaoStatusAutorizazacao.Beneficiario.NumeroCartao,
                        atendimentoRN = TissV30500.Util.BoolToSimNao(solicitacaoStatusAutorizazacao.Beneficiario.AtendimentoRn),
                        nomeBeneficiario = solicitacaoStatusAutorizazacao.Beneficiario.Nome,
                        numeroCNS = solicitacaoStatusAutorizazacao.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados()
                    {
                        Item = solicitacaoStatusAutorizazacao.ContratadoSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = solicitacaoStatusAutorizazacao.ContratadoSolicitante.Nome
                    },
                }
            };
            // The status query has its own endpoint per health plan, resolved for the 3.05.00
            // version.
            var urlServico = solicitacaoStatusAutorizazacao.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30500);
            retorno.XmlEnvio = solicitacaoStatusAutorizacaoWS.ToXmlString();

            // As in SolicitacaoProcedimento, transport or SOAP messages end the call before the
            // reply body is parsed.
            _servicoSoap.SoapRequest(urlServico, null, solicitacaoStatusAutorizacaoWS.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap);

            if (_servicoSoap.Mensagens.Any())
            {
                retorno.StatusGlosa = new StatusGlosa()
                {
                    GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList()
                };
                return retorno;
            }

            // The reply is deserialized as situacaoAutorizacaoWS, not as the authorization reply
            // type used by SolicitacaoProcedimento.
            var situacaoAutorizacao = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDadosAutorizacaoServico yields either a glosa for the whole message or the
            // authorization payload, which is then mapped the same way as in
            // SolicitacaoProcedimento.
            situacaoAutorizacao.GetDadosAutorizacaoServico(out var motivoGlosa, out var autorizacaoServico);

            if (motivoGlosa != null)
            {
                retorno.StatusGlosa = new StatusGlosa()
                {
                    GlosaCodigoWs = TissV30500.Util.ToInt(motivoGlosa.codigoGlosa),
                    GlosaDescricaoWs = motivoGlosa.descricaoGlosa
                };
                return retorno;
            }

            // Status, operator guide number and dates are copied exactly as in
            // SolicitacaoProcedimento. A change to one mapping usually needs the same change in
            // the other.
            retorno.StatusSolicitacao = (StatusSolicitacao)TissV30500.Util.ToInt(autorizacaoServico.statusSolicitacao);
            retorno.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;
            // As in SolicitacaoProcedimento, a non-null denial list returns with only its first
            // reason, and an empty list yields a glosa with null fields.
            if (autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = new StatusGlosa()
                {
                    GlosaCodigoWs = autorizacaoServico.motivosNegativa.FirstOrDefault() is ct_motivoGlosa motivoNegativa ? TissV30500.Util.ToInt(motivoNegativa.codigoGlosa) : (int?)null,
                    GlosaDescricaoWs = autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa,
                };
                return retorno;
            }

            // Authorized services are mapped one by one. A per-service denial keeps the first
            // reason and does not stop the loop.
            foreach (var servicoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                var procedimentoAutorizado = new ProcedimentoAutorizadoVm()
                {
                    Procedimento = new ProcedimentoVm()
                    {
                        TabelaProcedimento = new TabelaProcedimentoVm()
                        {
                            Codigo = TissV30500.Util.ToInt(servicoAutorizado.procedimento.codigoTabela)
                        },
                        Codigo = servicoAutorizado.procedimento.codigoProcedimento,
                    },
                    QuantidadeAutorizada = Convert.ToDecimal(servicoAutorizado.quantidadeAutorizada)
                };

                if (servicoAutorizado.motivosNegativa != null)
                {
                    procedimentoAutorizado.StatusGlosa = new StatusGlosa()
                    {
                        GlosaCodigoWs = servicoAutorizado.motivosNegativa.FirstOrDefault() is ct_motivoGlosa motivoNegativa ? TissV30500.Util.ToInt(motivoNegativa.codigoGlosa) : (int?)null,
                        GlosaDescricaoWs = servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa,
                    };
                }

                retorno.ProcedimentosAutorizados.Add(procedimentoAutorizado);
            }

            return retorno;
        }
        #endregion

        #region Cancelar Guia
        /// <summary>
        /// Cancela uma guia de solicitação
        /// </summary>
        /// <param name="cancelaGuia"></param>
        /// <returns></returns>
        public ReciboCancelaGuiaVm CancelaGuia(CancelaGuiaVm cancelaGuia)
        {
            // Cancels one guide and reports the cancellation status that the operator returns for
            // it.
            var retorno = new ReciboCancelaGuiaVm();

            var cancelaGuiaWS = new cancelaGuiaWS
            {
                cabecalho = TissV30500.Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, cancelaGuia.NumeroSequencialTransacao, cancelaGuia.ContratadoSolicitante.CodigoNaOperadora, cancelaGuia.Convenio.NumeroRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),

                cancelaGuia = new ct_guiaCancelamento
                {
                    tipoGuia = dm_tipoGuia.Item1,

                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = cancelaGuia.ContratadoSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = cancelaGuia.ContratadoSolicitante.Nome
                    },
                    numeroProtocolo = "",

                    guiasCancelamento = new ct_guiaCancelamentoGuiasCancelamento[]{ new ct_guiaCancelamentoGuiasCancelamento{
                        // Exactly one guide is sent per request. It is identified by both the
                        // provider's and the operator's guide numbers.
                        numeroGuiaPrestador = cancelaGuia.NumeroGuiaPrestador,
                        numeroGuiaOperadora = cancelaGuia.NumeroGuiaOperadora
                    } },
                }
            };

            // The cancellation endpoint is resolved from the health plan for the 3.05.00 version.
            string urlServico = cancelaGuia.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30500);

            retorno.XmlEnvio = cancelaGuiaWS.ToXmlString();

            _servicoSoap.SoapRequest(urlServico, null, cancelaGuiaWS.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap);



            // Transport or SOAP messages end the call before the reply is parsed.
            if (_servicoSoap.Mensagens.Any())
            {
                retorno.StatusGlosa = new StatusGlosa()
                {
                    GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList()
                };
                return retorno;
            }

            // The receipt is deserialized, and the raw body is kept in XmlRetorno after the
            // transport check.
            var reciboCancelaGuia = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados returns either a glosa for the whole message or the cancellation receipt.
            reciboCancelaGuia.GetDados(out var motivoGlosa, out var cancelaGuiaRecibo);
            if (motivoGlosa != null)
            {
                retorno.StatusGlosa = new StatusGlosa()
                {
                    GlosaCodigoWs = TissV30500.Util.ToInt(motivoGlosa.codigoGlosa),
                    GlosaDescricaoWs = motivoGlosa.descricaoGlosa
                };
                return retorno;
            }

            // The returned guide is matched by the provider guide number sent in the request. If
            // the receipt has no matching entry, StatusCancelamento keeps its default value and no
            // glosa is set. Otherwise the status code is converted to int and cast to the
            // StatusCancelamento enum.
            var guiaCancelada = cancelaGuiaRecibo.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == cancelaGuia.NumeroGuiaPrestador);
            if (guiaCancelada != null)
                retorno.StatusCancelamento = (StatusCancelamento)TissV30500.Util.ToInt(guiaCancelada.statusCancelamento);

            return retorno;
        }
        #endregion
    }
}
