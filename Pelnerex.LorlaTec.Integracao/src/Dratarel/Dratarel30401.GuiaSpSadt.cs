/*
 * Builds TISS 3.04.01 SOAP requests for SP/SADT guides and maps the replies into GuiaSpSadtVm. It
 * covers three exchanges: an authorization status query, a guide cancellation and a batch
 * submission. Each method builds the request object with a header from RetornaCabecalhoTransacao
 * and resolves the endpoint URL from a convênio. It then stores the serialized request in XmlEnvio
 * and posts it through the shared _servicoSoap. The outcome is read back from that same instance
 * (Mensagens, then ResponseContentBody), so each call's results must be consumed before the next
 * request reuses it. _servicoGlosa turns either transport messages or returned glosa codes into a
 * StatusGlosa.
 */
namespace Pelnerex.LorlaTec.Integracao.Dratarel {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Pelnerex.LorlaTec.Dominio.Entidades;
    using Pelnerex.LorlaTec.Dominio.ObjetosValor;
    using Pelnerex.LorlaTec.Dominio.Servicos;
    using Pelnerex.LorlaTec.Integracao.ViewModels;
    using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401;
    using Pelnerex.WebService.Dominio.ObjetosValor;
    using Pelnerex.WebService.Dominio.Servicos;
    using Fenbetec.Dominio.Extensoes;
    using System.Globalization;
    using static Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.Util;

    /// <summary>
    /// Métodos relacionados a integração com o padrão Tiss versão 30401 da Alliance
    /// </summary>
    public partial class Dratarel30401 {
        #region [ Methods ]

        /// <summary>
        /// Queries the operator for the authorization status of one guide. The transaction header
        /// is built from the requesting contractor's code and its convênio's ANS registration,
        /// while the request body identifies the guide by the beneficiary's convênio registration
        /// and the provider guide number. The result is one of three things: a StatusGlosa set from
        /// a transport or operator failure, the authorization fields plus a denial status, or the
        /// authorization fields plus one ServicoAutorizadoVm per authorized service.
        /// </summary>
        public GuiaSpSadtVm StatusAutorizacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt) {
            var guiaSpSadtVm = new GuiaSpSadtVm();

            // The request always declares atendimentoRN as N, whatever the guide holds, and
            // identifies the contractor only by its code at the operator.
            var sol = new solicitacaoStatusAutorizacaoWS {
                cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaSpSadt.SequencialTransacao, guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus {
                    identificacaoSolicitacao = new ct_guiaCabecalho {
                        registroANS = guiaSpSadt.BeneficiarioConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados {
                        numeroCarteira = guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = dm_simNao.N,
                        nomeBeneficiario = guiaSpSadt.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaSpSadt.BeneficiarioConvenio.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados {
                        Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome
                    }
                }
            };

            var urlEnvio = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30401);

            // The XML is captured before sending, so XmlEnvio is filled even when the request
            // fails and the method returns early below.
            guiaSpSadtVm.XmlEnvio = sol.ToXmlString(); //envio apenas para armazenar no banco

            // The call returns nothing here; success or failure is read afterwards from
            // _servicoSoap.Mensagens and _servicoSoap.ResponseContentBody.
            _servicoSoap.SoapRequest(
                urlEnvio,
                null,
                body: sol.ToXmlOmitXmlDeclaration(true, true),
                contentType: ContentType.TextXml,
                xmlnSoap: _xmlnSoap);

            // Any message from the SOAP service means no usable response, so the messages become
            // the glosa with a null code and XmlRetorno stays unset.
            if (_servicoSoap.Mensagens.Any()) {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            // The raw response body is deserialized into the TISS reply type and is also kept
            // verbatim in XmlRetorno.
            var resultado = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody; //retorno do webservice para armazenar no banco

            // The reply is split into a transaction-level glosa and the authorization data; a
            // non-null glosa is treated as rejection of the whole request, and only otherwise is
            // dadosAutorizacao read.
            resultado.GetDadosAutorizacaoServico(out var glosa, out var dadosAutorizacao);

            if (glosa != null) {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
            }
            else {
                // The numeric status text is converted with ToInt and cast directly to the enum,
                // so a returned "2" becomes (StatusSolicitacao)2 with no check that the value is
                // defined.
                guiaSpSadtVm.StatusSolicitacao = (StatusSolicitacao)dadosAutorizacao.statusSolicitacao.ToInt();
                guiaSpSadtVm.NumeroGuiaOperadora = dadosAutorizacao.dadosAutorizacao.numeroGuiaOperadora;
                guiaSpSadtVm.DataAutorizacao = dadosAutorizacao.dadosAutorizacao.dataAutorizacao;
                guiaSpSadtVm.DataValidade = dadosAutorizacao.dadosAutorizacao.dataValidadeSenha;

                // When the whole authorization carries denial reasons, only the first code and
                // description are reported, and the per-service list is not read at all.
                if (dadosAutorizacao.motivosNegativa != null) {
                    guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(dadosAutorizacao.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), dadosAutorizacao.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }
                else {
                    // Each authorized service is mapped to a view model with table code, procedure
                    // code and authorized quantity, in the order the operator returned them.
                    foreach (var servicoAutorizado in dadosAutorizacao.servicosAutorizados) {
                        var servicoAutorizadoVm = new ServicoAutorizadoVm {
                            CodigoTabela = servicoAutorizado.procedimento.codigoTabela.ToInt(),
                            CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                            QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                        };

                        // A service may be denied individually; as with the guide, only its first
                        // denial reason becomes the service's StatusGlosa.
                        if (servicoAutorizado.motivosNegativa != null) {
                            servicoAutorizadoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                        }

                        guiaSpSadtVm.ServicosAutorizadosVm.Add(servicoAutorizadoVm);
                    }
                }
            }

            return guiaSpSadtVm;
        }

        /// <summary>
        /// Cancela guia spsadt
        /// </summary>
        /// <param name="procedimentoSolicitadoId">Referência ao procedimento já autorizado que deve ser o mesmo cancelado. O segundo caso se trata de uma exceção</param>
        public GuiaSpSadtVm CancelaGuiaSpSadt(GuiaSpSadt guiaSpSadt, long procedimentoSolicitadoId) {
            var guiaSpSadtVm = new GuiaSpSadtVm();

            // Picks the executed procedure linked to the given requested procedure, and its
            // executing contractor drives the whole cancellation. For example, if
            // procedimentoSolicitadoId matches no executed procedure, FirstOrDefault yields null
            // and the requesting contractor is used instead.
            var procedimentoExecutado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault(x => x.ProcedimentoSolicitado.Id == procedimentoSolicitadoId);

            var contratadoConvenio = procedimentoExecutado == null
                ? guiaSpSadt.ContratadoConvenioSolicitante
                : procedimentoExecutado.ContratadoConvenioExecutante;

            // Header, provider data and endpoint all come from the same contractor chosen above,
            // so the transaction is sent under that contractor's code and convênio.
            var sol = new cancelaGuiaWS {
                cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaSpSadt.SequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                cancelaGuia = new ct_guiaCancelamento {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados {
                        Item = contratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoConvenio.Contratado.Nome
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new[] {
                        new ct_guiaCancelamentoGuiasCancelamento {
                            // A single guide is cancelled per call, identified by both the
                            // provider's and the operator's guide numbers.
                            numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora
                        }
                    }
                }
            };

            var urlEnvio = contratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30401);
            guiaSpSadtVm.XmlEnvio = sol.ToXmlString(); //envio apenas para armazenar no banco

            _servicoSoap.SoapRequest(
                urlEnvio,
                null,
                body: sol.ToXmlOmitXmlDeclaration(true, true),
                contentType: ContentType.TextXml,
                xmlnSoap: _xmlnSoap);

            // On transport messages the method returns with only StatusGlosa set;
            // StatusCancelamento and XmlRetorno stay at their defaults.
            if (_servicoSoap.Mensagens.Any()) {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            var resultado = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody; //retorno do webservice para armazenar no banco

            // The receipt either carries a glosa for the whole request or a list of cancelled
            // guides.
            resultado.GetDados(out var glosa, out var reciboCancelamento);

            if (glosa != null) {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
            }
            else {
                // The receipt is searched for this guide's provider number; if the operator did
                // not list it, StatusCancelamento is left unset rather than reported as failed.
                var guiaCancelada = reciboCancelamento.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaSpSadt.NumeroGuiaPrestador);
                if (guiaCancelada != null) {
                    guiaSpSadtVm.StatusCancelamento = (StatusCancelamento)guiaCancelada.statusCancelamento.ToInt();
                }
            }

            return guiaSpSadtVm;
        }

        /// <summary>
        /// Envia lote de guias SPSADT
        /// </summary>
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, string sequencialTransacao, string numeroLote, IList<GuiaSpSadt> guiasSpSadt) {

            // Sends several guides in one batch under one executing contractor, which supplies the
            // header, the executante block of every guide and the endpoint URL. Returned data ends
            // up in the same view model type as single-guide calls: a protocol number plus
            // executed services, or a glosa.
            var loteGuiasVm = new GuiaSpSadtVm();

            var loteGuia = new loteGuiasWS {
                cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, sequencialTransacao, contratadoConvenioExecutante.CodigoNaOperadora, contratadoConvenioExecutante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                loteGuias = new ctm_guiaLote {
                    numeroLote = numeroLote
                }
            };

            var spsadtGuias = new List<ctm_spsadtGuia>();

            // Each domain guide becomes one ctm_spsadtGuia. The registry number comes from the
            // requesting contractor's convênio, while the executante is always the method's
            // contractor.
            foreach (var guia in guiasSpSadt) {
                // When DataAutorizacao or DataValidade is null, the current time is sent in its
                // place; senha is filled with NumeroGuiaOperadora.
                var sp = new ctm_spsadtGuia {
                    cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia {
                        registroANS = guia.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                        numeroGuiaPrestador = guia.NumeroGuiaPrestador
                    },
                    dadosAutorizacao = new ct_autorizacaoSADT {
                        numeroGuiaOperadora = guia.NumeroGuiaOperadora,
                        dataAutorizacao = guia.DataAutorizacao ?? DateTime.Now,
                        senha = guia.NumeroGuiaOperadora,
                        dataValidadeSenha = guia.DataValidade ?? DateTime.Now
                    },
                    dadosBeneficiario = new ct_beneficiarioDados {
                        numeroCarteira = guia.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = guia.AtendimentoRn.BoolToSimNao(),
                        nomeBeneficiario = guia.Beneficiario.Nome,
                        numeroCNS = guia.Beneficiario.NumeroCns,
                        identificadorBeneficiario = null
                    },
                    dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante {
                        contratadoSolicitante = new ct_contratadoDados {
                            Item = guia.ContratadoConvenioSolicitante.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = guia.ContratadoConvenioSolicitante.Contratado.Nome
                        },
                        profissionalSolicitante = new ct_contratadoProfissionalDados {
                            nomeProfissional = ((UsuarioMed)guia.ProfissionalSolicitante).Nome,
                            conselhoProfissional = guia.ProfissionalSolicitante.ConselhoProfissional.Codigo.IntToEnumConselhoProfissional(),
                            numeroConselhoProfissional = guia.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = guia.ProfissionalSolicitante.UfConselho.Codigo.IntToEnumUf(),
                            CBOS = guia.CboProfissionalSolicitante.Codigo.IntToEnumCbo()
                        }
                    },
                    dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao {
                        dataSolicitacao = guia.DataSolicitacao,
                        caraterAtendimento = ((int)guia.CaraterAtendimento).CaraterAtendimentoParse(),
                        indicacaoClinica = guia.IndicacaoClinica
                    },
                    dadosExecutante = new ctm_spsadtGuiaDadosExecutante {
                        contratadoExecutante = new ct_contratadoDados {
                            Item = contratadoConvenioExecutante.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = contratadoConvenioExecutante.Contratado.Nome
                        },
                        CNES = contratadoConvenioExecutante.Contratado.Cnes
                    },
                    dadosAtendimento = new ctm_spsadtAtendimento {
                        tipoAtendimento = ((int)guia.TipoAtendimento).TipoAtendimentoParse(),
                        indicacaoAcidente = ((int)guia.IndicacaoAcidente).IndicacaoAcidenteParse()
                    }
                };

                var procedimentosExecutados = new List<ct_procedimentoExecutadoSadt>();

                // Only executed procedures whose Id is still 0 are included, so a guide whose
                // procedures all have ids is sent with an empty procedure array. Quantity is
                // written with the invariant culture, e.g. 1.5 becomes "1.5" and not "1,5".
                foreach (var pe in guia.ProcedimentosExecutados.Where(x => x.Id == 0)) {
                    procedimentosExecutados.Add(new ct_procedimentoExecutadoSadt {
                        dataExecucao = pe.DataExecucaoInicial.Date,
                        horaInicial = pe.DataExecucaoInicial,
                        horaInicialSpecified = true,
                        horaFinal = pe.DataExecucaoFinal,
                        horaFinalSpecified = true,
                        procedimento = new ct_procedimentoDados {
                            codigoTabela = pe.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo.IntToEnumTabela(),
                            codigoProcedimento = pe.ProcedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = pe.ProcedimentoSolicitado.Procedimento.Descricao
                        },
                        quantidadeExecutada = pe.QuantidadeExecutada.ToString(CultureInfo.InvariantCulture)
                    });
                }

                // The procedure list is attached after the guide object is built, because it is
                // assembled separately from the nested initializer.
                sp.procedimentosExecutados = procedimentosExecutados.ToArray();
                spsadtGuias.Add(sp);
            }

            // All guides go into a single Items array of the batch, in the order of guiasSpSadt.
            loteGuia.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS {
                Items = spsadtGuias.ToArray()
            };

            // The endpoint comes from the executing contractor's convênio, matching the header
            // built above.
            var urlEnvio = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30401);
            loteGuiasVm.XmlEnvio = loteGuia.ToXmlString(); //envio apenas para armazenar no banco

            _servicoSoap.SoapRequest(
                urlEnvio,
                null,
                body: loteGuia.ToXmlOmitXmlDeclaration(true, true),
                contentType: ContentType.TextXml,
                xmlnSoap: _xmlnSoap);

            // Same early exit as the other exchanges: transport messages become the glosa, and no
            // protocol or executed services are returned.
            if (_servicoSoap.Mensagens.Any()) {
                loteGuiasVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return loteGuiasVm;
            }

            var resultado = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            loteGuiasVm.XmlRetorno = _servicoSoap.ResponseContentBody; //retorno do webservice para armazenar no banco

            // The protocol receipt is split into a batch-level glosa or the receipt details.
            resultado.GetDados(out var glosa, out var recebimento);

            if (glosa != null) {
                loteGuiasVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
            }
            else {
                // The protocol number is stored before the guides are inspected, so it is kept
                // even if a guide-level glosa stops the loop.
                loteGuiasVm.NumeroProtocolo = recebimento.detalheProtocolo.numeroProtocolo;

                // Items is iterated as ct_guiaDados, so any item of another type would throw an
                // InvalidCastException, and null entries are skipped.
                foreach (ct_guiaDados g in recebimento.detalheProtocolo.dadosGuiasProtocolo.Items) {
                    if (g == null) continue;

                    // The first guide with a glosa sets StatusGlosa from its first entry and ends
                    // the loop. Services collected from earlier guides stay in the list, and later
                    // guides are not read.
                    if (g.glosaGuia != null) {
                        loteGuiasVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(g.glosaGuia[0].codigoGlosa.ToInt(), g.glosaGuia[0].descricaoGlosa);
                        break;
                    }

                    // A guide without returned procedures contributes nothing but does not stop
                    // the loop.
                    if (g.procedimentosRealizados == null) continue;

                    // Each returned procedure is recorded with its guide's provider number, so
                    // results from different guides in the batch stay distinguishable.
                    foreach (var p in g.procedimentosRealizados) {
                        loteGuiasVm.ServicosExecutadosVm.Add(new ServicoExecutadoVm {
                            NumeroGuiaPrestador = g.numeroGuiaPrestador,
                            CodigoTabela = p.procedimento.codigoTabela.ToInt(),
                            CodigoProcedimento = p.procedimento.codigoProcedimento,
                            QuantidadeExecutada = p.quantidadeExecutada
                        });
                    }
                }
            }

            return loteGuiasVm;
        }

        #endregion
    }
}
