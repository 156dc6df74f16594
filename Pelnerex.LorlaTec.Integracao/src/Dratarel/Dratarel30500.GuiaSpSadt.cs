/*
 * Builds the three TISS 3.05.00 SOAP exchanges for SP/SADT guides: querying a guide's
 * authorization status, cancelling a guide, and sending a lot of guides for execution. Each method
 * follows the same order: it builds the request object from domain entities, stores its XML in the
 * view model, and posts it through the shared _servicoSoap. It then turns the operator's reply
 * into a GuiaSpSadtVm. Because _servicoSoap keeps the messages and response body of its last
 * request, each method reads them right after its own SoapRequest call. Every failure path
 * converts codes or messages into StatusGlosa through _servicoGlosa and returns early.
 */
namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    using Pelnerex.LorlaTec.Integracao.ViewModels;
    using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500;
    using Pelnerex.LorlaTec.Dominio.Entidades;
    using Pelnerex.LorlaTec.Dominio.Servicos;
    using Pelnerex.WebService.Dominio.ObjetosValor;
    using Pelnerex.WebService.Dominio.Servicos;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fenbetec.Dominio.Extensoes;
    using System.Globalization;

    public partial class Dratarel30500
    {
        /// <summary>
        /// Metodo que verifica o status da autorizaçãp de uma guia SP/SADT
        /// </summary>
        /// <param name="guiaSpSadt"></param>
        /// <returns></returns>
        public GuiaSpSadtVm StatusAutorizacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt)
        {
            // The view model is the only result. Callers tell a rejection from a successful query
            // by whether StatusGlosa or the authorization fields were filled.
            var guiaSpSadtVm = new GuiaSpSadtVm();
            // The header identifies the sender by the requesting party's code at the operator,
            // while identificacaoSolicitacao takes the ANS registration from the beneficiary's
            // plan. Both values must point to the same operator for the query to match.
            var solicitacaoStatusAutorizacaoWS = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO,
                    guiaSpSadt.SequencialTransacao,
                    guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                    guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora,
                    true),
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

            // The endpoint comes from the requesting party's plan for this TISS version, so a plan
            // without a configured status URL cannot be queried.
            string url = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(Dominio.ObjetosValor.VersaoTiss.V30500);

            // The stored copy is serialized separately from the body sent below, which uses the
            // variant without an XML declaration.
            guiaSpSadtVm.XmlEnvio = solicitacaoStatusAutorizacaoWS.ToXmlString();

            // Sends the request synchronously. Afterwards, the outcome is read only from
            // _servicoSoap.Mensagens and _servicoSoap.ResponseContentBody.
            _servicoSoap.SoapRequest(
            url,
            null,
            solicitacaoStatusAutorizacaoWS.ToXmlOmitXmlDeclaration(),
            ContentType.TextXml,
            null,
            string.Empty,
            _xmlnSoap);

            // Any message from the SOAP layer ends the call before deserialization, so XmlRetorno
            // stays unset on this path.
            if (_servicoSoap.Mensagens.Any())
            {
                // With no glosa code available, the code argument is null and the SOAP messages
                // serve as the description.
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            // The reply is parsed only after the transport check, because an empty or faulted body
            // would not deserialize into situacaoAutorizacaoWS.
            var situacaoAutorizacaoWS = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();

            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // The reply carries either a whole-message glosa or the authorization data, and
            // GetDadosAutorizacaoServico splits it into these two out values.
            situacaoAutorizacaoWS.GetDadosAutorizacaoServico(out ct_motivoGlosa glosaGuia, out ctm_autorizacaoServico autorizacaoServico);

            // A message-level glosa takes precedence, and no authorization fields are copied when
            // one is present.
            if (glosaGuia != null)
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaGuia.codigoGlosa.ToInt(), glosaGuia.descricaoGlosa);

                return guiaSpSadtVm;
            }

            // The status string is parsed to an int and cast straight onto the domain enum, so the
            // enum's numeric values must match the TISS status codes.
            guiaSpSadtVm.StatusSolicitacao = (Dominio.ObjetosValor.StatusSolicitacao)autorizacaoServico.statusSolicitacao.ToInt();
            guiaSpSadtVm.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            guiaSpSadtVm.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            guiaSpSadtVm.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // A denial for the whole guide reports only the first reason. The ?. operators pass
            // null code and description when the array exists but is empty.
            if (autorizacaoServico.motivosNegativa != null)
            {
                // The authorization number and dates set above stay in the view model even though
                // the guide was denied.
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);

                return guiaSpSadtVm;
            }

            // Each authorized service is mapped one to one. A per-service denial is attached to
            // that service and does not stop the loop.
            foreach (var servicoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                var servicoAutorizadoVm = new ServicoAutorizadoVm
                {
                    CodigoTabela = servicoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };

                // Only the first denial reason of a service is kept. For example, two reasons on a
                // procedure yield the StatusGlosa of the first one.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    servicoAutorizadoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                guiaSpSadtVm.ServicosAutorizadosVm.Add(servicoAutorizadoVm);
            }

            // Success path: status, operator guide number, dates and the list of authorized
            // services are filled, and StatusGlosa is left unset.
            return guiaSpSadtVm;
        }

        /// <summary>
        /// Método responsável por realizar o cancelamento de uma guia, ja enviada a operadora
        /// </summary>
        /// <param name="guiaSpSadt"></param>
        /// <returns></returns>
        public GuiaSpSadtVm CancelaGuiaSpSadt(GuiaSpSadt guiaSpSadt, long procedimentoSolicitadoId)
        {
            // Sends a cancellation for the guide as the contracted party that owns the given
            // requested procedure.
            var guiaSpSadtVm = new GuiaSpSadtVm();

            //Obtém o contratado que tem a solicitacao para poder cancelar
            var procExecutado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault(x => x.ProcedimentoSolicitado.Id == procedimentoSolicitadoId);

            // If some executed procedure belongs to procedimentoSolicitadoId, its executing party
            // signs the cancellation. Otherwise the requesting party of the guide does. For
            // example, an id with no execution yet falls back to ContratadoConvenioSolicitante.
            var contratado = procExecutado == null ? guiaSpSadt.ContratadoConvenioSolicitante : procExecutado.ContratadoConvenioExecutante;

            // Header, provider data and endpoint all come from the same chosen contracted party,
            // keeping the sender and the operator consistent.
            var cancelaGuiaWS = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA,
                    guiaSpSadt.SequencialTransacao,
                    contratado.CodigoNaOperadora,
                    contratado.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora,
                    true),

                cancelaGuia = new ct_guiaCancelamento
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = contratado.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratado.Contratado.Nome
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento
                        {
                            // The guide is identified by both the provider's and the operator's
                            // numbers, and only this single guide is listed for cancellation.
                            numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora
                        }
                    }
                }
            };

            // The cancel endpoint is taken from the chosen party's plan, which may differ from the
            // requesting party's plan.
            string url = contratado.Convenio.RetornaUrlTissCancelaGuia(Dominio.ObjetosValor.VersaoTiss.V30500);

            // The outgoing XML is kept before sending, so it is available even when the request
            // fails.
            guiaSpSadtVm.XmlEnvio = cancelaGuiaWS.ToXmlString();

            // Same transport call as the status query. The results land in _servicoSoap and are
            // read immediately below.
            _servicoSoap.SoapRequest(
           url,
            null,
            cancelaGuiaWS.ToXmlOmitXmlDeclaration(),
            ContentType.TextXml,
            null,
            string.Empty,
            _xmlnSoap);

            // Transport or SOAP errors end the method with the messages converted into a glosa
            // without a code.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            // The body is parsed as the cancellation receipt only after the error check.
            var reciboCancelaGuiaWS = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();

            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados separates a receipt-level glosa from the cancellation data.
            reciboCancelaGuiaWS.GetDados(out ct_motivoGlosa ctMotivoGlosa, out ct_guiaCancelamentoRecibo guiaCancelada);

            // A receipt-level glosa means nothing was cancelled, so StatusCancelamento is left at
            // its default.
            if (ctMotivoGlosa != null)
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(ctMotivoGlosa.codigoGlosa.ToInt(), ctMotivoGlosa.descricaoGlosa);

                return guiaSpSadtVm;
            }

            // The receipt may list several guides, so the one matching this guide's provider
            // number is picked.
            var reciboCancelamentoDadosGuia = guiaCancelada.guiasCanceladas
                .FirstOrDefault(x => x.numeroGuiaPrestador == guiaSpSadt.NumeroGuiaPrestador);

            // When no listed guide matches, the view model returns with neither a glosa nor a
            // cancellation status.
            if (reciboCancelamentoDadosGuia != null)
            {
                // The parsed integer is cast directly to the domain enum, so its values must line
                // up with the TISS cancellation status codes.
                guiaSpSadtVm.StatusCancelamento = (Dominio.ObjetosValor.StatusCancelamento)reciboCancelamentoDadosGuia.statusCancelamento.ToInt();
            }

            return guiaSpSadtVm;
        }

        /// <summary>
        /// Metodo que envia o lote de guias SP/SADT
        /// </summary>
        /// <param name="contratadoConvenioExecutante"></param>
        /// <param name="sequencialTransacao"></param>
        /// <param name="numeroLote"></param>
        /// <param name="guiasSpSadt"></param>
        /// <returns></returns>

        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, string sequencialTransacao, string numeroLote, IList<GuiaSpSadt> guiasSpSadt)
        {
            // Sends every guide in guiasSpSadt as one lot signed by the executing contracted
            // party. All guides share that party's header, endpoint and executor data.
            var guiaSpSadtVm = new GuiaSpSadtVm();

            // The lot number is passed through unchanged. The guides are attached after the loop
            // below builds them.
            var loteGuiasWS = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS,
                  sequencialTransacao,
                  contratadoConvenioExecutante.CodigoNaOperadora,
                  contratadoConvenioExecutante.Convenio.RegistroAns,
                  ItemChoiceType.codigoPrestadorNaOperadora,
                  true),

                loteGuias = new ctm_guiaLote
                {
                    numeroLote = numeroLote
                }
            };

            // Typed as object because guiasTISS.Items is an object array that accepts any guide
            // kind.
            var items = new System.Collections.Generic.List<object>();

            // Each guide becomes one ctm_spsadtGuia. Requesting data comes from the guide, while
            // executor data always comes from contratadoConvenioExecutante.
            foreach (var guia in guiasSpSadt)
            {
                // When the guide has no authorization or validity date, the current time is sent
                // in its place. The enum fields go through Util helpers that convert the domain
                // integer codes.
                var ctmSpSadt = new ctm_spsadtGuia
                {
                    cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia
                    {
                        registroANS = guia.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                        numeroGuiaPrestador = guia.NumeroGuiaPrestador
                    },
                    dadosAutorizacao = new ct_autorizacaoSADT
                    {
                        numeroGuiaOperadora = guia.NumeroGuiaOperadora,
                        dataAutorizacao = guia.DataAutorizacao ?? DateTime.Now,
                        senha = guia.NumeroGuiaOperadora,
                        dataValidadeSenha = guia.DataValidade ?? DateTime.Now
                    },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guia.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = guia.AtendimentoRn.BoolToSimNao(),
                        nomeBeneficiario = guia.Beneficiario.Nome,
                        numeroCNS = guia.Beneficiario.NumeroCns,
                        identificadorBeneficiario = null
                    },
                    dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante
                    {
                        contratadoSolicitante = new ct_contratadoDados
                        {
                            Item = guia.ContratadoConvenioSolicitante.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = guia.ContratadoConvenioSolicitante.Contratado.Nome
                        },

                        profissionalSolicitante = new ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guia.ProfissionalSolicitante.Nome,
                            conselhoProfissional = Util.IntToEnumConselhoProfissional(guia.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                            numeroConselhoProfissional = guia.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = Util.IntToEnumUf(guia.ProfissionalSolicitante.UfConselho.Codigo),
                            CBOS = Util.IntToEnumCbo(guia.CboProfissionalSolicitante.Codigo)
                        }
                    },

                    dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao
                    {
                        dataSolicitacao = guia.DataSolicitacao,
                        caraterAtendimento = Util.CaraterAtendimentoParse((int)guia.CaraterAtendimento),
                        indicacaoClinica = guia.IndicacaoClinica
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
                        tipoAtendimento = Util.TipoAtendimentoParse((int)guia.TipoAtendimento),
                        indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guia.IndicacaoAcidente)
                    }
                };

                // Executed procedures are collected per guide, so each guide carries only its own
                // procedures.
                var procedimentosExecutados = new System.Collections.Generic.List<ct_procedimentoExecutadoSadt>();

                // Only executed procedures with Id 0 are sent. A guide with none still enters the
                // lot with an empty procedure array.
                foreach (var p in guia.ProcedimentosExecutados.Where(x => x.Id == 0))
                {
                    // dataExecucao keeps only the date of the start timestamp, while the Specified
                    // flags make the serializer emit the optional times. The quantity uses
                    // InvariantCulture, so 1.5 is written as "1.5" even under a comma-decimal
                    // culture.
                    procedimentosExecutados.Add(new ct_procedimentoExecutadoSadt
                    {
                        dataExecucao = p.DataExecucaoInicial.Date,
                        horaInicial = p.DataExecucaoInicial,
                        horaInicialSpecified = true,
                        horaFinal = p.DataExecucaoFinal,
                        horaFinalSpecified = true,
                        procedimento = new ct_procedimentoDados
                        {
                            codigoTabela = Util.IntToEnumTabela(p.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                            codigoProcedimento = p.ProcedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = p.ProcedimentoSolicitado.Procedimento.Descricao
                        },
                        quantidadeExecutada = p.QuantidadeExecutada.ToString(CultureInfo.InvariantCulture)
                    });
                }

                // Assigned after the loop, because the array must hold all selected procedures of
                // this guide.
                ctmSpSadt.procedimentosExecutados = procedimentosExecutados.ToArray();

                items.Add(ctmSpSadt);
            }

            // Guides are wrapped in guiasTISS in the same order as guiasSpSadt.
            loteGuiasWS.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
            {
                Items = items.ToArray()
            };

            // The lot endpoint comes from the executing party's plan, not from each guide's
            // requesting plan.
            string url = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(Dominio.ObjetosValor.VersaoTiss.V30500);

            // Records the lot XML before sending, matching the other two exchanges.
            guiaSpSadtVm.XmlEnvio = loteGuiasWS.ToXmlString();
            // The lot is posted in a single request, and the protocol or errors come back from
            // _servicoSoap.
            _servicoSoap.SoapRequest(
                url,
                null,
                loteGuiasWS.ToXmlOmitXmlDeclaration(),
                ContentType.TextXml,
                null,
                string.Empty,
                _xmlnSoap);

            // Any SOAP-layer message rejects the whole lot at once, and no per-guide results are
            // produced.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            // The reply is deserialized as the receipt protocol only after the transport check.
            var protocoloRecebimentoWS = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados yields either a lot-level glosa or the receipt protocol.
            protocoloRecebimentoWS.GetDados(out ct_motivoGlosa glosaLote, out ct_protocoloRecebimento protocoloRecebimento);

            // A lot-level glosa covers all guides, and no protocol number is recorded.
            if (glosaLote != null)
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosaLote.codigoGlosa.ToInt(), glosaLote.descricaoGlosa);

                return guiaSpSadtVm;
            }

            // The protocol number is stored before the per-guide results are read, so it survives
            // a later guide-level glosa.
            guiaSpSadtVm.NumeroProtocolo = protocoloRecebimento.detalheProtocolo.numeroProtocolo;

            // Guide results are read in the reply's order.
            foreach (ct_guiaDados guiaDados in protocoloRecebimento.detalheProtocolo.dadosGuiasProtocolo.Items)
            {
                // Null entries in Items are skipped.
                if (guiaDados != null)
                {
                    // The first guide carrying a glosa ends the method. Services already added
                    // from earlier guides remain, and later guides are not read.
                    if (guiaDados.glosaGuia != null)
                    {
                        // Only the first glosa of that guide is reported.
                        guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(guiaDados.glosaGuia[0].codigoGlosa.ToInt(), guiaDados.glosaGuia[0].descricaoGlosa);

                        return guiaSpSadtVm;
                    }

                    // A guide may return without executed procedures and then adds nothing to the
                    // result.
                    if (guiaDados.procedimentosRealizados != null)
                    {
                        foreach (var servicoExecutado in guiaDados.procedimentosRealizados)
                        {
                            // Each result keeps its guide's provider number, so services from
                            // different guides in one lot can be told apart.
                            guiaSpSadtVm.ServicosExecutadosVm.Add(new ServicoExecutadoVm
                            {
                                NumeroGuiaPrestador = guiaDados.numeroGuiaPrestador,
                                CodigoTabela = servicoExecutado.procedimento.codigoTabela.ToInt(),
                                CodigoProcedimento = servicoExecutado.procedimento.codigoProcedimento,
                                QuantidadeExecutada = servicoExecutado.quantidadeExecutada
                            });
                        }
                    }
                }
            }

            // Success path: protocol number plus the executed services of all guides, without
            // StatusGlosa.
            return guiaSpSadtVm;
        }
    }
}
