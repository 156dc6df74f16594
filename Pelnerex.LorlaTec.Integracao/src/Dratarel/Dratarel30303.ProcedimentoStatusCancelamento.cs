/*
 * Sends three kinds of guide transactions (procedure authorization, authorization status query and
 * guide cancellation) to an insurer's web service and maps each reply back into a view model. Each
 * method builds a web-service object from its view model, serializes it, and posts it through the
 * shared _servicoSoap. It then reads that object's Mensagens and ResponseContentBody, so
 * SoapRequest must run before either is read. Replies are checked in a fixed order: transport
 * messages first, then a message-level glosa, then guide-level denial reasons, and finally
 * per-procedure results.
 */
#region

using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Linq;

#endregion

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30303
    {
        /// <summary>
        /// Builds an SP/SADT authorization request from the view model, posts it, and fills the
        /// result from the reply. The result takes one of four shapes, depending on where
        /// processing stops: transport messages only, a message-level glosa, guide data with the
        /// first denial reason, or guide data plus one entry for each authorized procedure.
        /// </summary>
        public AutorizacaoProcedimentoVm SolicitacaoProcedimento(SolicitacaoProcedimentoVm solicitacaoProcedimento)
        {
            // This object is filled step by step, and every early return hands back only what was
            // set so far. For example, a transport failure leaves XmlEnvio set but XmlRetorno
            // empty.
            var retorno = new AutorizacaoProcedimentoVm();

            // The transaction header identifies the provider by its code at the insurer, not by
            // another document. ItemChoiceType.codigoPrestadorNaOperadora tells the serializer
            // which element that value is written into.
            var solicitacaoProcedimentoWs = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS,
                    solicitacaoProcedimento.NumeroSequencialTransacao,
                    solicitacaoProcedimento.ContratadoSolicitante.CodigoNaOperadora, /* Regra PDF Tamanho do conteúdo do campo "codigoPrestadorNaOperadora" --> Se ANS não informar, 'codigoPrestadorNaOperadora' = Código adotado pelo contratado na operadora. Máximo 15 caracteres */
                    solicitacaoProcedimento.Convenio.NumeroRegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora,
                    true)
            };

            // The guide header pairs the insurer's ANS registration with the provider's own guide
            // number. CancelaGuia later uses that same number to find the guide in a cancellation
            // receipt.
            var ct_guiaCabecalho = Util.RetornaCt_guiaCabecalho(solicitacaoProcedimento.Convenio.NumeroRegistroAns, solicitacaoProcedimento.NumeroGuiaPrestador);
            var ct_beneficiarioDados = Util.RetornaCt_beneficiarioDados(solicitacaoProcedimento.Beneficiario.NumeroCartao, solicitacaoProcedimento.Beneficiario.Nome, solicitacaoProcedimento.Beneficiario.NumeroCns, solicitacaoProcedimento.Beneficiario.AtendimentoRn);
            var ctm_spsadtSolicitacaoGuiaDadosSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(solicitacaoProcedimento.ContratadoSolicitante.CodigoNaOperadora, solicitacaoProcedimento.ContratadoSolicitante.Nome, solicitacaoProcedimento.ProfissionalSolicitante.Nome, solicitacaoProcedimento.ProfissionalSolicitante.ConselhoProfissional.Codigo, solicitacaoProcedimento.ProfissionalSolicitante.NumeroConselhoProfissional, solicitacaoProcedimento.ProfissionalSolicitante.UfConselhoProfissional.Codigo, solicitacaoProcedimento.ProfissionalSolicitante.Cbo.Codigo);

            // Each requested procedure becomes exactly one entry, in the same order. The quantity
            // is formatted with InvariantCulture, so a fractional value is written with a period
            // whatever the thread culture is.
            var ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados = solicitacaoProcedimento.ProcedimentosSolicitados.Select(procedimentoSolicitado => new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
            {
                procedimento = new ct_procedimentoDados
                {
                    codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                    codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                    descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                },
                quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(System.Globalization.CultureInfo.InvariantCulture)
            }).ToList();

            // The guide date comes from the local clock at the moment the request is built, not
            // from the view model. No clinical attachment or observation is sent.
            solicitacaoProcedimentoWs.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = ct_guiaCabecalho,
                    dadosBeneficiario = ct_beneficiarioDados,
                    dadosSolicitante = ctm_spsadtSolicitacaoGuiaDadosSolicitante,
                    caraterAtendimento = Util.CaraterAtendimentoParse(
                        (int)solicitacaoProcedimento.CaraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = solicitacaoProcedimento.IndicacaoClinica,
                    procedimentosSolicitados = ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados.ToArray(),
                    anexoClinico = null,
                    observacao = null
                }
            };

            /* Regra PDF:Não preenchido para execução de procedimento (Guias com [caraterAtendimento] igual a R ou G) */
            if (solicitacaoProcedimento.ContratadoExecutante != null)
            {
                // Item was assigned a ctm_spsadtSolicitacaoGuia just above, so this match succeeds
                // whenever an executing provider is given. Executant data is sent only in that
                // case.
                if (solicitacaoProcedimentoWs.solicitacaoProcedimento.Item is ctm_spsadtSolicitacaoGuia guia)
                    guia.dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                    {
                        codigonaOperadora = solicitacaoProcedimento.ContratadoExecutante.CodigoNaOperadora,
                        nomeContratado = solicitacaoProcedimento.ContratadoExecutante.Nome,
                        CNES = solicitacaoProcedimento.ContratadoExecutante.Cnes
                    };
            }

            // The endpoint comes from the insurer's configuration and is chosen by the TISS
            // version this class serializes.
            var urlTiss = solicitacaoProcedimento.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30303);

            // XmlEnvio stores the full document including the XML declaration. The SOAP body
            // instead gets the form without a declaration, because that document is embedded
            // inside an envelope.
            retorno.XmlEnvio = Fenbetec.Dominio.Extensoes.XmlTools.ToXmlString(solicitacaoProcedimentoWs);

            // After this call, the outcome is read from _servicoSoap's Mensagens and
            // ResponseContentBody rather than from a return value.
            _servicoSoap.SoapRequest(urlTiss, null, Fenbetec.Dominio.Extensoes.XmlTools.ToXmlOmitXmlDeclaration(solicitacaoProcedimentoWs), WebService.Dominio.ObjetosValor.ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // Any message from the SOAP layer counts as a failure, and the response body is not
            // parsed. The messages are joined into the description, and the glosa code is left
            // unset.
            if (_servicoSoap.Mensagens.Any())
            {
                retorno.StatusGlosa = new StatusGlosa
                {
                    GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList()
                };
                return retorno;
            }

            // The body is deserialized before it is stored. This line and XmlRetorno both read the
            // same ResponseContentBody of the last request.
            var autorizacaoProcedimento = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados splits the reply into either a message-level glosa or authorization data.
            // The authorization data is used only when no glosa came back.
            autorizacaoProcedimento.GetDados(out ct_motivoGlosa ct_MotivoGlosa, out ctm_autorizacaoServico ctm_AutorizacaoServico);

            if (ct_MotivoGlosa != null)
            {
                retorno.StatusGlosa = new StatusGlosa
                {
                    GlosaCodigoWs = ct_MotivoGlosa.codigoGlosa.ToInt(),
                    GlosaDescricaoWs = ct_MotivoGlosa.descricaoGlosa
                };
                return retorno;
            }

            // The service's status code is converted to an integer and cast directly, so
            // StatusSolicitacao values must equal the codes the service sends.
            retorno.StatusSolicitacao = (StatusSolicitacao)ctm_AutorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = ctm_AutorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = ctm_AutorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = ctm_AutorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // A guide-level denial keeps the status, guide number and dates set above. Only the
            // first denial reason is reported, and ProcedimentosAutorizados stays empty.
            if (ctm_AutorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = new StatusGlosa
                {
                    GlosaCodigoWs = ctm_AutorizacaoServico.motivosNegativa?.FirstOrDefault()?.codigoGlosa.ToInt(),
                    GlosaDescricaoWs = ctm_AutorizacaoServico.motivosNegativa?.FirstOrDefault()?.descricaoGlosa
                };
                return retorno;
            }

            // Each authorized service is mapped back using only its table code, procedure code and
            // authorized quantity. The description sent in the request is not read back.
            foreach (var ct_procedimentoAutorizado in ctm_AutorizacaoServico.servicosAutorizados)
            {
                var procedimentoAutorizado = new ProcedimentoAutorizadoVm
                {
                    Procedimento = new ProcedimentoVm
                    {
                        TabelaProcedimento = new TabelaProcedimentoVm
                        {
                            Codigo = ct_procedimentoAutorizado.procedimento.codigoTabela.ToInt()
                        },
                        Codigo = ct_procedimentoAutorizado.procedimento.codigoProcedimento
                    },
                    QuantidadeAutorizada = Convert.ToDecimal(ct_procedimentoAutorizado.quantidadeAutorizada)
                };

                // A denied procedure still goes into the list, carrying the first of its denial
                // reasons. A caller therefore has to check StatusGlosa on each entry, not just the
                // list's length.
                if (ct_procedimentoAutorizado.motivosNegativa != null)
                {
                    procedimentoAutorizado.StatusGlosa = new StatusGlosa
                    {
                        GlosaCodigoWs = ct_procedimentoAutorizado.motivosNegativa?.FirstOrDefault()?.codigoGlosa.ToInt(),
                        GlosaDescricaoWs = ct_procedimentoAutorizado.motivosNegativa?.FirstOrDefault()?.descricaoGlosa
                    };
                }

                retorno.ProcedimentosAutorizados.Add(procedimentoAutorizado);
            }

            return retorno;
        }

        /// <summary>
        /// Asks the insurer for the current state of a guide already requested. As in
        /// SolicitacaoProcedimento, a transport failure returns only the service messages.
        /// </summary>
        public SituacaoAutorizacaoVm SolicitacaoStatusAutorizacao(SolicitacaoStatusAutorizacaoVm solicitacaoStatusAutorizazacao)
        {
            // The result follows the same early-return rule as in SolicitacaoProcedimento, so
            // fields after the point of return stay unset.
            var retorno = new SituacaoAutorizacaoVm();

            // The query carries no procedures. The guide is identified by the ANS registration
            // plus the provider's guide number, along with beneficiary and provider data. The
            // newborn-care flag is converted from bool by BoolToSimNao, not serialized as a bool.
            var solicitacaoStatusAutorizacao = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO,
                    solicitacaoStatusAutorizazacao.NumeroSequencialTransacao,
                    solicitacaoStatusAutorizazacao.ContratadoSolicitante.CodigoNaOperadora, /* Regra PDF Tamanho do conteúdo do campo "codigoPrestadorNaOperadora" --> Se ANS não informar, 'codigoPrestadorNaOperadora' = Código adotado pelo contratado na operadora. Máximo 15 caracteres */
                    solicitacaoStatusAutorizazacao.Convenio.NumeroRegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora,
                    true
                    ),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho()
                    {
                        registroANS = solicitacaoStatusAutorizazacao.Convenio.NumeroRegistroAns,
                        numeroGuiaPrestador = solicitacaoStatusAutorizazacao.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados()
                    {
                        numeroCarteira = solicitacaoStatusAutorizazacao.Beneficiario.NumeroCartao,
                        atendimentoRN = Util.BoolToSimNao(solicitacaoStatusAutorizazacao.Beneficiario.AtendimentoRn),
                        nomeBeneficiario = solicitacaoStatusAutorizazacao.Beneficiario.Nome,
                        numeroCNS = solicitacaoStatusAutorizazacao.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados()
                    {
                        Item = solicitacaoStatusAutorizazacao.ContratadoSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = solicitacaoStatusAutorizazacao.ContratadoSolicitante.Nome,
                    },
                }
            }; 

            // This uses a separate endpoint for status queries, taken from the same insurer
            // configuration.
            var urlTiss = solicitacaoStatusAutorizazacao.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30303);

            // The logged copy keeps the XML declaration, and the posted body omits it, as in the
            // authorization request.
            retorno.XmlEnvio = Fenbetec.Dominio.Extensoes.XmlTools.ToXmlString(solicitacaoStatusAutorizacao);
            _servicoSoap.SoapRequest(urlTiss, null, Fenbetec.Dominio.Extensoes.XmlTools.ToXmlOmitXmlDeclaration(solicitacaoStatusAutorizacao), WebService.Dominio.ObjetosValor.ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // Any SOAP-layer message ends processing here, with the messages joined into the
            // description and no code.
            if (_servicoSoap.Mensagens.Any())
            {
                retorno.StatusGlosa = new StatusGlosa
                {
                    GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList()
                };
                return retorno;
            }

            var situacaoAutorizacaoWs = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // The reply is split into either a glosa or authorization data, as in
            // SolicitacaoProcedimento. From here on, the mapping repeats that method's mapping
            // line for line, so a change to one usually belongs in both.
            situacaoAutorizacaoWs.GetDadosAutorizacaoServico(out var ct_motivoGlosa, out var ctm_autorizacaoServico);

            if (ct_motivoGlosa != null)
            {
                retorno.StatusGlosa = new StatusGlosa
                {
                    GlosaCodigoWs = ct_motivoGlosa.codigoGlosa.ToInt(),
                    GlosaDescricaoWs = ct_motivoGlosa.descricaoGlosa
                };
                return retorno;
            }

            // The status is an integer cast into StatusSolicitacao, so the enum values must match
            // the service codes.
            retorno.StatusSolicitacao = (StatusSolicitacao)ctm_autorizacaoServico.statusSolicitacao.ToInt();
            retorno.NumeroGuiaOperadora = ctm_autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            retorno.DataAutorizacao = ctm_autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            retorno.DataValidade = ctm_autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // On a guide-level denial, only the first reason is kept, and the procedure list stays
            // empty.
            if (ctm_autorizacaoServico.motivosNegativa != null)
            {
                retorno.StatusGlosa = new StatusGlosa
                {
                    GlosaCodigoWs = ctm_autorizacaoServico.motivosNegativa?.FirstOrDefault()?.codigoGlosa.ToInt(),
                    GlosaDescricaoWs = ctm_autorizacaoServico.motivosNegativa?.FirstOrDefault()?.descricaoGlosa
                };
                return retorno;
            }

            // This rebuilds the current per-procedure authorization. Denied items remain in the
            // list with their first reason attached.
            foreach (var ct_procedimentoAutorizado in ctm_autorizacaoServico.servicosAutorizados)
            {
                var procedimentoAutorizado = new ProcedimentoAutorizadoVm
                {
                    Procedimento = new ProcedimentoVm
                    {
                        TabelaProcedimento = new TabelaProcedimentoVm
                        {
                            Codigo = ct_procedimentoAutorizado.procedimento.codigoTabela.ToInt()
                        },
                        Codigo = ct_procedimentoAutorizado.procedimento.codigoProcedimento
                    },
                    QuantidadeAutorizada = Convert.ToDecimal(ct_procedimentoAutorizado.quantidadeAutorizada)
                };

                if (ct_procedimentoAutorizado.motivosNegativa != null)
                {
                    procedimentoAutorizado.StatusGlosa = new StatusGlosa
                    {
                        GlosaCodigoWs = ct_procedimentoAutorizado.motivosNegativa?.FirstOrDefault()?.codigoGlosa.ToInt(),
                        GlosaDescricaoWs = ct_procedimentoAutorizado.motivosNegativa?.FirstOrDefault()?.descricaoGlosa
                    };
                }

                retorno.ProcedimentosAutorizados.Add(procedimentoAutorizado);
            }

            return retorno;
        }

        /// <summary>
        /// Asks the insurer to cancel one guide and reports the cancellation status the receipt
        /// gives for it. The early returns work as in the other two methods.
        /// </summary>
        public ReciboCancelaGuiaVm CancelaGuia(CancelaGuiaVm cancelaGuia)
        {
            var retorno = new ReciboCancelaGuiaVm();

            // The request always lists exactly one guide, identified by both the provider's and
            // the insurer's guide numbers. The guide type and protocol values are fixed here and
            // not taken from the view model.
            var cancelaGuiaWs = new cancelaGuiaWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.CANCELA_GUIA,
                    cancelaGuia.NumeroSequencialTransacao,
                    cancelaGuia.ContratadoSolicitante.CodigoNaOperadora, /* Regra PDF Tamanho do conteúdo do campo "codigoPrestadorNaOperadora" --> Se ANS não informar, 'codigoPrestadorNaOperadora' = Código adotado pelo contratado na operadora. Máximo 15 caracteres */
                    cancelaGuia.Convenio.NumeroRegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora,
                    true),
                cancelaGuia = new ct_guiaCancelamento
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = cancelaGuia.ContratadoSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = cancelaGuia.ContratadoSolicitante.Nome,
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento
                        {
                            // This number is the key that later finds this guide among the
                            // receipt's cancelled guides.
                            numeroGuiaPrestador = cancelaGuia.NumeroGuiaPrestador,
                            numeroGuiaOperadora = cancelaGuia.NumeroGuiaOperadora
                        }
                    }
                }
            };

            // The cancellation endpoint comes from the insurer's configuration for this TISS
            // version.
            var urlTiss = cancelaGuia.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30303);

            // The stored copy includes the XML declaration, while the posted body omits it.
            retorno.XmlEnvio = Fenbetec.Dominio.Extensoes.XmlTools.ToXmlString(cancelaGuiaWs);
            _servicoSoap.SoapRequest(urlTiss, null, Fenbetec.Dominio.Extensoes.XmlTools.ToXmlOmitXmlDeclaration(cancelaGuiaWs), WebService.Dominio.ObjetosValor.ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // SOAP-layer messages end processing before the receipt is parsed, so XmlRetorno stays
            // unset.
            if (_servicoSoap.Mensagens.Any())
            {
                retorno.StatusGlosa = new StatusGlosa
                {
                    GlosaDescricaoWs = _servicoSoap.Mensagens.ToStringList()
                };
                return retorno;
            }

            // The raw reply is kept in XmlRetorno next to the deserialized receipt.
            var reciboCancelaGuiaWs = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados yields either a glosa or the cancellation receipt. The receipt is read only
            // when no glosa came back.
            reciboCancelaGuiaWs.GetDados(out var glosa, out var ctm_guiaCancelamentoRecibo);

            if (glosa != null)
            {
                retorno.StatusGlosa = new StatusGlosa
                {
                    GlosaCodigoWs = glosa.codigoGlosa.ToInt(),
                    GlosaDescricaoWs = glosa.descricaoGlosa
                };
                return retorno;
            }

            // The receipt may list several guides, so the entry is chosen by an exact match on the
            // provider guide number that was sent. For example, if "123" was sent and the receipt
            // lists "122" and "123", the entry for "123" is taken.
            var guiaCancelamentoReciboDadosGuia = ctm_guiaCancelamentoRecibo.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == cancelaGuia.NumeroGuiaPrestador);

            // If no listed guide matches, StatusCancelamento is left at its default. The method
            // still returns normally, with no glosa.
            if (guiaCancelamentoReciboDadosGuia != null)
                retorno.StatusCancelamento =
                    (StatusCancelamento)guiaCancelamentoReciboDadosGuia.statusCancelamento.ToInt();

            // A successful return carries both XML copies, plus the status when the guide was
            // found.
            return retorno;
        }
    }
}
