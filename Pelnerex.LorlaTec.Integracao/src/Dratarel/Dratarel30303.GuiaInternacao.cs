/*
 * These three methods send hospital-admission guides to a health plan's TISS web service in the
 * V30303 layout: they request authorization, cancel a guide, and ask for the status of an
 * authorization. Each method works the same way. It builds the WS object with a header from
 * Util.RetornaCabecalhoTransacao, gets the endpoint from the requesting contract's Convenio,
 * stores the request XML in XmlEnvio and posts it through _servicoSoap. It then reads that same
 * instance's Mensagens and ResponseContentBody. Errors and denials become a StatusGlosa from
 * _servicoGlosa and end the method early, so each returned view model holds either a glosa or the
 * parsed result.
 */
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Pelnerex.Dratarel.Integracao;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30303
    {
        /// <summary>
        /// Maps a GuiaInternacao onto a solicitacaoProcedimentoWS, sends it, and turns the answer
        /// into a GuiaInternacaoVm with the status, the operator's guide number, dates and
        /// per-service results.
        /// </summary>
        public GuiaInternacaoVm SolicitacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            var guiaInternacaoVm = new GuiaInternacaoVm();

            // The header uses the SOLICITACAO_PROCEDIMENTOS transaction type and the requesting
            // contract's operator code and ANS registry, so ContratadoConvenioSolicitante and its
            // Convenio must be loaded before the call.
            var solicitacaoProcedimentoWs = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true)
            };

            var ctmInternacaoSolicitacaoGuia = new ctm_internacaoSolicitacaoGuia
            {
                registroANS = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,

                dadosBeneficiario = Util.RetornaCt_beneficiarioDados(guiaInternacao.BeneficiarioConvenio.NumeroCartao,
                                                                     guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome,
                                                                     guiaInternacao.BeneficiarioConvenio.Beneficiario.NumeroCns,
                                                                     guiaInternacao.AtendimentoRn),

            };
            // The cast to UsuarioMed throws InvalidCastException if ProfissionalSolicitante is any
            // other type, so the requesting professional must be loaded as a UsuarioMed.
            ctmInternacaoSolicitacaoGuia.identificacaoSolicitante = new ctm_internacaoSolicitacaoGuiaIdentificacaoSolicitante
            {
                dadosDoContratado = new ct_contratadoDados
                {
                    Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                    nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome
                },
                dadosProfissionalContratado = new ct_contratadoProfissionalDados
                {
                    nomeProfissional = ((UsuarioMed)guiaInternacao.ProfissionalSolicitante).Nome,
                    conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaInternacao.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                    numeroConselhoProfissional = guiaInternacao.ProfissionalSolicitante.NumeroConselhoProfissional,
                    UF = Util.IntToEnumUf(guiaInternacao.ProfissionalSolicitante.UfConselho.Codigo),
                    CBOS = Util.IntToEnumCbo(guiaInternacao.CboProfissionalSolicitante.Codigo)
                }
            };
            ctmInternacaoSolicitacaoGuia.dadosHospitalSolicitado = new ctm_internacaoSolicitacaoGuiaDadosHospitalSolicitado
            {
                codigoIndicadonaOperadora = guiaInternacao.HospitalConvenioSolicitado.CodigoNaOperadora,
                nomeContratadoIndicado = guiaInternacao.HospitalConvenioSolicitado.Contratado.Nome,
                dataSugeridaInternacao = guiaInternacao.DataSugeridaInternacao
            };

            // The enum values are cast to int and parsed back into the XML enums through Util.
            // indicadorOPME and indicadorQuimio are always sent as N, whatever the guide holds.
            ctmInternacaoSolicitacaoGuia.dadosInternacao = new ctm_internacaoSolicitacaoGuiaDadosInternacao
            {
                caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaInternacao.CaraterAtendimento),
                tipoInternacao = Util.TipoInternacaoParse((int)guiaInternacao.TipoInternacao),
                regimeInternacao = Util.RegimenternacaoParse((int)guiaInternacao.RegimeInternacao),
                qtDiariasSolicitadas = guiaInternacao.QuantidadeDiariaSolicitada.ToString(),
                indicadorOPME = dm_simNao.N,
                indicadorQuimio = dm_simNao.N,
                indicacaoClinica = guiaInternacao.IndicacaoClinica,

            };

            ctmInternacaoSolicitacaoGuia.dataSolicitacao = guiaInternacao.DataSolicitacao;
            ctmInternacaoSolicitacaoGuia.observacao = guiaInternacao.Observacao;
            // diagnosticoCID always gets exactly one entry; when CidPrincipal is null the single
            // entry is null rather than the array being empty.
            ctmInternacaoSolicitacaoGuia.hipotesesDiagnosticas = new ctm_internacaoSolicitacaoGuiaHipotesesDiagnosticas
            {
                indicadorAcidente = Util.IndicacaoAcidenteParse((int)guiaInternacao.IndicacaoAcidente),
                diagnosticoCID = new List<string> { guiaInternacao.CidPrincipal?.Codigo }.ToArray()
            };
            // Each requested procedure becomes one entry, in the same order as Procedimentos. The
            // quantity is formatted with InvariantCulture so the text does not depend on the
            // server's culture.
            ctmInternacaoSolicitacaoGuia.procedimentosSolicitados = guiaInternacao.Procedimentos.Select(procedimentoSolicitado => new ctm_internacaoSolicitacaoGuiaProcedimentosSolicitados
            {
                procedimento = new ct_procedimentoDados
                {
                    codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                    codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                    descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                },
                quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
            }).ToArray();

            // The admission guide is the Item choice of ct_solicitacaoProcedimento; it is attached
            // only after all its parts are filled.
            solicitacaoProcedimentoWs.solicitacaoProcedimento = new ct_solicitacaoProcedimento()
            {
                Item = ctmInternacaoSolicitacaoGuia
            };

            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30303);

            // XmlEnvio is set before the request, so the sent XML is kept even when the call
            // fails. It is the full string with declaration, while the body actually posted omits
            // it.
            guiaInternacaoVm.XmlEnvio = solicitacaoProcedimentoWs.ToXmlString();

            _servicoSoap.SoapRequest(url, null, solicitacaoProcedimentoWs.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // Any message from the SOAP layer means no usable body, so the messages become the
            // glosa description with a null code. XmlRetorno stays empty in this case.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // The response body is read only after the message check, because it is only
            // deserialized when no transport error was reported.
            var rootSolicitacao = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();

            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDadosInternacao splits the response into either a message-level glosa or the
            // admission authorization; the code below assumes one of the two is filled.
            rootSolicitacao.GetDadosInternacao(out var ctMotivoGlosa, out var autorizacaoInternacao);

            // A glosa at the message level means there is no authorization to read, so only
            // StatusGlosa is returned.
            if (ctMotivoGlosa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(ctMotivoGlosa.codigoGlosa), ctMotivoGlosa.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // statusSolicitacao is converted to int and cast straight to StatusSolicitacao, so the
            // enum's numeric values must match the codes the service returns.
            guiaInternacaoVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(autorizacaoInternacao.autorizacaoDosServicos.statusSolicitacao);
            guiaInternacaoVm.NumeroGuiaOperadora = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            guiaInternacaoVm.DataAutorizacao = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            guiaInternacaoVm.DataValidade = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // A denial of the whole guide keeps only the first reason. An empty motivosNegativa
            // array gives a null code and description through the ?. operators.
            // ServicosAutorizadosVm is left empty.
            if (autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Each service the operator answered becomes one ServicoAutorizadoVm, whether it was
            // authorized or denied.
            foreach (var procedimento in autorizacaoInternacao.autorizacaoDosServicos.servicosAutorizados)
            {
                var servicoAutorizadoVm = new ServicoAutorizadoVm
                {
                    CodigoTabela = Util.ToInt(procedimento.procedimento.codigoTabela),
                    CodigoProcedimento = procedimento.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = procedimento.quantidadeAutorizada,
                };

                // A service-level denial also keeps only its first reason, and the service is
                // still added to the list with its StatusGlosa set.
                if (procedimento.motivosNegativa != null)
                {
                    servicoAutorizadoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimento.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimento.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                guiaInternacaoVm.ServicosAutorizadosVm.Add(servicoAutorizadoVm);
            }
            return guiaInternacaoVm;
        }

        /// <summary>
        /// Builds a cancelaGuiaWS for one admission guide, sends it, and returns the cancellation
        /// status or a glosa.
        /// </summary>
        public GuiaInternacaoVm CancelaGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            var guiaInternacaoVm = new GuiaInternacaoVm();

            // The header uses the CANCELA_GUIA transaction type with the same contract data as the
            // request.
            var cancelamento = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),

                cancelaGuia = new ct_guiaCancelamento()
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome
                    },
                    numeroProtocolo = "",// não é preciso enviar esse valor para cancelar a guia.
                    guiasCancelamento = new[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento
                        {
                            // The guide is named by both the provider's number and the operator's
                            // number. NumeroGuiaOperadora must therefore be filled beforehand, for
                            // example from a past SolicitacaoGuiaInternacao result.
                            numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaInternacao.NumeroGuiaOperadora
                        }
                    }
                }
            };

            // The cancel endpoint is a separate URL from the Convenio, not the one used for
            // requests.
            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30303);

            guiaInternacaoVm.XmlEnvio = cancelamento.ToXmlString();

            _servicoSoap.SoapRequest(url, null, cancelamento.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // As in the other two operations, Mensagens is checked here before parsing the
            // response body.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // The reply is parsed as a reciboCancelaGuiaWS, and GetDados below yields either a
            // glosa or a cancellation receipt.
            var reciboCancelaGuia = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();

            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            reciboCancelaGuia.GetDados(out var ct_motivoGlosa, out var ct_guiaCancelamentoRecibo);

            // A glosa on the receipt stops here, so StatusCancelamento keeps its default value.
            if (ct_motivoGlosa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(ct_motivoGlosa.codigoGlosa), ct_motivoGlosa.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // The receipt may list several guides, so the matching entry is found by
            // NumeroGuiaPrestador; the first match wins.
            var guiaCanceladaRetorno = ct_guiaCancelamentoRecibo.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaInternacao.NumeroGuiaPrestador);

            // If no listed guide matches, StatusCancelamento stays at its default and no glosa is
            // set, so callers cannot tell this case from the default status.
            if (guiaCanceladaRetorno != null)
            {
                // statusCancelamento is cast by its integer value to StatusCancelamento, so both
                // must use the same numbering.
                guiaInternacaoVm.StatusCancelamento = (StatusCancelamento)Util.ToInt(guiaCanceladaRetorno.statusCancelamento);
            }

            return guiaInternacaoVm;
        }

        /// <summary>
        /// Asks the operator for the current state of a guide's authorization and maps the answer
        /// just as SolicitacaoGuiaInternacao does.
        /// </summary>
        public GuiaInternacaoVm StatusAutorizacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            var guiaInternacaoVm = new GuiaInternacaoVm();

            // The guide header takes registroANS from the beneficiary's Convenio, while the
            // transaction header uses the requesting contract's Convenio. atendimentoRN is always
            // N here, not the guide's AtendimentoRn.
            var solicitacaoStatusAutorizacao = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho
                    {
                        registroANS = guiaInternacao.BeneficiarioConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                    },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaInternacao.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = dm_simNao.N,
                        nomeBeneficiario = guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaInternacao.BeneficiarioConvenio.Beneficiario.NumeroCns,
                    },
                    dadosContratado = new ct_contratadoDados
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome
                    }
                }
            };

            // The status query has its own endpoint from the requesting contract's Convenio.
            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30303);

            guiaInternacaoVm.XmlEnvio = solicitacaoStatusAutorizacao.ToXmlString();

            _servicoSoap.SoapRequest(url, null, solicitacaoStatusAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // Transport messages end the call with a glosa that has a null code, just as in the
            // other two operations.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // The reply type here is situacaoAutorizacaoWS. GetDadosAutorizacaoInternacao extracts
            // the same glosa-or-authorization pair as the request's reply.
            var rootSolicitacao = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();

            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            rootSolicitacao.GetDadosAutorizacaoInternacao(out var ctMotivoGlosa, out var autorizacaoInternacao);

            // A message-level glosa returns before any status, number or date fields are filled.
            if (ctMotivoGlosa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(ctMotivoGlosa.codigoGlosa), ctMotivoGlosa.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // From here on the mapping matches SolicitacaoGuiaInternacao line for line, so a
            // change to one should be made to both.
            guiaInternacaoVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(autorizacaoInternacao.autorizacaoDosServicos.statusSolicitacao);
            guiaInternacaoVm.NumeroGuiaOperadora = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            guiaInternacaoVm.DataAutorizacao = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            guiaInternacaoVm.DataValidade = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // A denial of the whole authorization keeps only its first reason and returns before
            // the service list is built.
            if (autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Each service in the reply is copied with its table code parsed to int, its procedure
            // code and its authorized quantity.
            foreach (var procedimento in autorizacaoInternacao.autorizacaoDosServicos.servicosAutorizados)
            {
                var servicoAutorizadoVm = new ServicoAutorizadoVm
                {
                    CodigoTabela = Util.ToInt(procedimento.procedimento.codigoTabela),
                    CodigoProcedimento = procedimento.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = procedimento.quantidadeAutorizada,
                };

                // Per-service denials keep only the first reason, and the denied service still
                // stays in the list.
                if (procedimento.motivosNegativa != null)
                {
                    servicoAutorizadoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimento.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimento.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                guiaInternacaoVm.ServicosAutorizadosVm.Add(servicoAutorizadoVm);
            }

            // On success StatusGlosa is unset, and the result lies in StatusSolicitacao, the dates
            // and ServicosAutorizadosVm.
            return guiaInternacaoVm;
        }
    }
}
