/*
 * Builds three kinds of TISS 3.03.03 SOAP requests for a guide: an authorization status query, a
 * cancellation, and a batch submission of guides. Each method fills a request object from domain
 * entities and keeps its XML in the view model. It then sends the request through `_servicoSoap`
 * and reads the outcome from that service's `Mensagens` and `ResponseContentBody` afterwards, so
 * those reads must follow the `SoapRequest` call. Every method returns early when the SOAP call
 * reported messages, and again when the response carries a response-level glosa, which
 * `_servicoGlosa` turns into a `StatusGlosa`. Otherwise the response is mapped into the result
 * view model.
 */
namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Pelnerex.LorlaTec.Dominio.Entidades;
    using Pelnerex.LorlaTec.Dominio.ObjetosValor;
    using Pelnerex.LorlaTec.Dominio.Servicos;
    using Pelnerex.LorlaTec.Integracao.ViewModels;
    using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
    using Pelnerex.WebService.Dominio.ObjetosValor;
    using Pelnerex.WebService.Dominio.Servicos;
    using Fenbetec.Dominio.Extensoes;
    using ItemChoiceType = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ItemChoiceType;

    public partial class Dratarel30303
    {
        /// <summary>
        /// Solicita o status de autorização de uma guia.
        /// </summary>
        /// <param name="guiaSpSadt">Guia.</param>
        public GuiaSpSadtVm StatusAutorizacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt)
        {
            // The view model starts empty and is returned on every exit, holding only what was
            // filled before that exit.
            var viewModel = new GuiaSpSadtVm();
            // The transaction header uses the solicitor's operator code and the ANS registry of
            // the solicitor's convenio. The `registroANS` inside `identificacaoSolicitacao` comes
            // from the beneficiary's convenio instead. `atendimentoRN` is always sent as N.
            var solicitacaoStatusAutorizacaoWs = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO,
                    sequencialTransacao: guiaSpSadt.SequencialTransacao,
                    identificacaoPrestador: guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                    convenioRegistroAns: guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns,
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

            // The endpoint is resolved from the solicitor's convenio for version V30303, so each
            // convenio can point to a different service.
            var urlTiss = guiaSpSadt.ContratadoConvenioSolicitante.Convenio
                .RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30303);

            // The stored copy comes from `ToXmlString`, while the body actually sent comes from
            // `ToXmlOmitXmlDeclaration`. The two texts need not be byte-identical.
            viewModel.XmlEnvio = solicitacaoStatusAutorizacaoWs.ToXmlString();

            // `SoapRequest` returns nothing that is used here. Its outcome is read afterwards from
            // `Mensagens` and `ResponseContentBody`. The SOAP header is null and the SOAPAction is
            // empty.
            this._servicoSoap.SoapRequest(
                host: urlTiss,
                header: null,
                body: solicitacaoStatusAutorizacaoWs.ToXmlOmitXmlDeclaration(true, true, true),
                contentType: ContentType.TextXml,
                null,
                soapAction: string.Empty,
                _xmlnSoap);

            // Any message from the SOAP call counts as a failure. All messages are passed as the
            // description with a null glosa code, and `XmlRetorno` stays unset on this path.
            if (_servicoSoap.Mensagens.Any())
            {
                viewModel.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return viewModel;
            }

            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            viewModel.XmlRetorno = _servicoSoap.ResponseContentBody;
            // The response is split into either a glosa or status data. The rest of the method
            // assumes that when `glosa` is null, `dadosStatusAutorizacao` is filled.
            xmlRetorno.GetDadosAutorizacaoServico(
                out var glosa,
                out var dadosStatusAutorizacao);

            if (glosa != null)
            {
                // The glosa code from the response is converted with `ToInt` and cast to `int?`.
                // This matches the nullable code parameter used on the transport-error path.
                viewModel.StatusGlosa = this._servicoGlosa.RetornaStatusGlosa((int?)glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return viewModel;
            }

            // The response enum is converted to its integer and cast onto `StatusSolicitacao`, so
            // both enums must share the same numeric values.
            viewModel.StatusSolicitacao = (StatusSolicitacao)dadosStatusAutorizacao.statusSolicitacao.ToInt();
            viewModel.NumeroGuiaOperadora = dadosStatusAutorizacao.dadosAutorizacao.numeroGuiaOperadora;
            viewModel.DataAutorizacao = dadosStatusAutorizacao.dadosAutorizacao.dataAutorizacao;
            viewModel.DataValidade = dadosStatusAutorizacao.dadosAutorizacao.dataValidadeSenha;

            // A request-level denial returns right after the status fields above are set, so the
            // caller gets both the status and the glosa. Only the first denial reason is used, and
            // no authorized services are listed.
            if (dadosStatusAutorizacao.motivosNegativa != null)
            {
                viewModel.StatusGlosa = this._servicoGlosa.RetornaStatusGlosa(dadosStatusAutorizacao.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), dadosStatusAutorizacao.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return viewModel;
            }

            // Each authorized service becomes one `ServicoAutorizadoVm`. A service with denial
            // reasons gets a `StatusGlosa` built from its first reason only, while one without
            // reasons keeps `StatusGlosa` unset.
            foreach (var servicoAutorizado in dadosStatusAutorizacao.servicosAutorizados)
            {
                var servicoAutorizadoVm = new ServicoAutorizadoVm
                {
                    CodigoTabela = servicoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };

                if (servicoAutorizado.motivosNegativa != null)
                {
                    servicoAutorizadoVm.StatusGlosa = this._servicoGlosa
                        .RetornaStatusGlosa(
                            servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                            servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                viewModel.ServicosAutorizadosVm.Add(servicoAutorizadoVm);
            }

            return viewModel;
        }

        /// <summary>
        /// Cancela uma guia
        /// </summary>
        /// <param name="guiaSpSadt">Guia.</param>
        /// <param name="procedimentoSolicitadoId">Id do Procedimento Solicitado.</param>
        public GuiaSpSadtVm CancelaGuiaSpSadt(GuiaSpSadt guiaSpSadt, long procedimentoSolicitadoId)
        {
            var viewModel = new GuiaSpSadtVm();
            // The cancellation is sent on behalf of the executing contractor of the first executed
            // procedure whose requested procedure has the given id. When no procedure matches, for
            // example an id of 7 with none recorded, the guide's solicitor is used.
            var procedimentoExecutado = guiaSpSadt.ProcedimentosExecutados
                .FirstOrDefault(x => x.ProcedimentoSolicitado.Id == procedimentoSolicitadoId);
            var contratadoConvenio = procedimentoExecutado == null
                ? guiaSpSadt.ContratadoConvenioSolicitante
                : procedimentoExecutado.ContratadoConvenioExecutante;
            // `tipoGuia` is fixed to `Item1`, the protocol number is empty, and exactly one guide
            // is listed. That guide is identified by both its prestador and operadora numbers.
            var cancelamentoGuia = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.CANCELA_GUIA,
                    sequencialTransacao: guiaSpSadt.SequencialTransacao,
                    identificacaoPrestador: contratadoConvenio.CodigoNaOperadora,
                    convenioRegistroAns: contratadoConvenio.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora,
                    true),
                cancelaGuia = new ct_guiaCancelamento
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = contratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoConvenio.Contratado.Nome
                    },
                    numeroProtocolo = string.Empty,
                    guiasCancelamento = new[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento
                        {
                            numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora
                        }
                    }
                }
            };

            // The URL comes from the chosen contractor's convenio, which may be the executor's
            // rather than the solicitor's.
            var urlTiss = contratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30303);

            viewModel.XmlEnvio = cancelamentoGuia.ToXmlString();

            this._servicoSoap.SoapRequest(
                host: urlTiss,
                header: null,
                body: cancelamentoGuia.ToXmlOmitXmlDeclaration(true, true, true),
                contentType: ContentType.TextXml,
                null,
                soapAction: string.Empty,
                _xmlnSoap);

            // Transport errors are handled as in the status query, with a null code and all
            // messages joined as the description.
            if (_servicoSoap.Mensagens.Any())
            {
                viewModel.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return viewModel;
            }

            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            viewModel.XmlRetorno = _servicoSoap.ResponseContentBody;

            // The receipt is split into either a response-level glosa or the receipt data. A null
            // `motivoGlosa` is taken to mean `reciboCancelaGuia` is present.
            xmlRetorno.GetDados(
                out var motivoGlosa,
                out var reciboCancelaGuia);

            if (motivoGlosa != null)
            {
                viewModel.StatusGlosa = this._servicoGlosa.RetornaStatusGlosa((int?)motivoGlosa.codigoGlosa.ToInt(), motivoGlosa.descricaoGlosa);
                return viewModel;
            }

            // The cancelled guide is found by matching the prestador guide number sent in the
            // request.
            var guiaCancelada =
                reciboCancelaGuia.guiasCanceladas.FirstOrDefault(x =>
                    x.numeroGuiaPrestador == guiaSpSadt.NumeroGuiaPrestador);

            // When no returned guide matches, `StatusCancelamento` keeps its default and no glosa
            // is set. The caller then sees neither a status nor an error.
            if (guiaCancelada != null)
            {
                // The response status is converted to an integer and cast onto
                // `StatusCancelamento`, so the numeric values of the two enums must line up.
                viewModel.StatusCancelamento = (StatusCancelamento)guiaCancelada.statusCancelamento.ToInt();
            }

            return viewModel;
        }

        /// <summary>
        /// Envia a solicitação de um lote de guias.
        /// </summary>
        /// <param name="contratadoConvenioExecutante">Como o solicitante da guia é o mesmo executante a instancia passada é do solicitante mesmo.</param>
        /// <param name="sequencialTransacao">Sequencia.</param>
        /// <param name="numeroLote">Numero do lote.</param>
        /// <param name="guiasSpSadt">Guias.</param>
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, string sequencialTransacao, string numeroLote, IList<GuiaSpSadt> guiasSpSadt)
        {
            // A single header and batch number cover all guides. The executor passed in is used
            // for the header, for every guide's executor block and for the endpoint.
            var viewModel = new GuiaSpSadtVm();
            var loteGuias = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.ENVIO_LOTE_GUIAS,
                    sequencialTransacao: sequencialTransacao,
                    identificacaoPrestador: contratadoConvenioExecutante.CodigoNaOperadora,
                    convenioRegistroAns: contratadoConvenioExecutante.Convenio.RegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora,
                    true),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = numeroLote
                }
            };
            var lista = new List<ctm_spsadtGuia>();
            foreach (var guia in guiasSpSadt)
            {
                // A missing authorization date or validity date is sent as the current local time.
                // `senha` reuses the operadora guide number.
                var spsadtGuia = new ctm_spsadtGuia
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
                        atendimentoRN = Util.BoolToSimNao(guia.AtendimentoRn),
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
                            nomeContratado = guia.ContratadoConvenioSolicitante.Contratado.Nome,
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
                        indicacaoClinica = guia.IndicacaoClinica,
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

                // Each guide gets its own procedure list, which is converted to an array before
                // the guide is added to the batch.
                var procedimentosExecutados = new List<ct_procedimentoExecutadoSadt>();

                // Only executed procedures whose `Id` is 0 are sent. A guide whose procedures all
                // have other ids is still sent, with an empty procedure array.
                foreach (var procedimentoExecutado in guia.ProcedimentosExecutados.Where(x => x.Id == 0))
                {
                    // `dataExecucao` keeps only the date part, while the start and end fields
                    // carry the full `DateTime`. The `Specified` flags are set so the optional
                    // hour elements are serialized. The quantity uses the invariant culture, so
                    // 1.5 is written as "1.5" and not "1,5".
                    procedimentosExecutados.Add(new ct_procedimentoExecutadoSadt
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
                        quantidadeExecutada = procedimentoExecutado.QuantidadeExecutada.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    });
                }

                spsadtGuia.procedimentosExecutados = procedimentosExecutados.ToArray();
                lista.Add(spsadtGuia);
            }

            // All guides go into one `Items` array in the order of `guiasSpSadt`. This is done
            // after the loop because the batch object was created without `guiasTISS`.
            loteGuias.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS { Items = lista.ToArray() };
            var urlTiss = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30303);

            viewModel.XmlEnvio = loteGuias.ToXmlString();

            this._servicoSoap.SoapRequest(
                host: urlTiss,
                header: null,
                body: loteGuias.ToXmlOmitXmlDeclaration(true, true, true),
                contentType: ContentType.TextXml,
                null,
                soapAction: string.Empty,
                _xmlnSoap);

            // Transport errors end the batch call before any response is parsed, so
            // `NumeroProtocolo` and `XmlRetorno` stay unset.
            if (_servicoSoap.Mensagens.Any())
            {
                viewModel.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return viewModel;
            }

            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            viewModel.XmlRetorno = _servicoSoap.ResponseContentBody;

            // A non-null `motivoGlosa` rejects the whole batch. Otherwise `protocoloRecebimento`
            // is expected to hold the protocol details.
            xmlRetorno.GetDados(
                out var motivoGlosa,
                out var protocoloRecebimento);

            if (motivoGlosa != null)
            {
                viewModel.StatusGlosa = this._servicoGlosa.RetornaStatusGlosa((int?)motivoGlosa.codigoGlosa.ToInt(), motivoGlosa.descricaoGlosa);
                return viewModel;
            }

            // The protocol number is set before the per-guide loop, so it is kept even when a
            // later guide returns with a glosa.
            viewModel.NumeroProtocolo = protocoloRecebimento.detalheProtocolo.numeroProtocolo;

            // Each item is cast to `ct_guiaDados` by the `foreach`, and null items are skipped.
            foreach (ct_guiaDados guiaDados in protocoloRecebimento.detalheProtocolo.dadosGuiasProtocolo.Items)
            {
                if (guiaDados != null)
                {
                    // The first guide carrying a glosa ends the method with only its first glosa
                    // entry. The result then keeps just the executed procedures already collected
                    // from earlier guides.
                    if (guiaDados.glosaGuia != null)
                    {
                        viewModel.StatusGlosa = this._servicoGlosa.RetornaStatusGlosa((int?)guiaDados.glosaGuia[0].codigoGlosa.ToInt(), guiaDados.glosaGuia[0].descricaoGlosa);
                        return viewModel;
                    }

                    if (guiaDados.procedimentosRealizados != null)
                    {
                        // Procedures from all guides are flattened into one list. Each entry is
                        // tagged with its guide's prestador number so the caller can group them
                        // again.
                        foreach (var procedimentoRealizado in guiaDados.procedimentosRealizados)
                        {
                            viewModel.ServicosExecutadosVm.Add(new ServicoExecutadoVm
                            {
                                NumeroGuiaPrestador = guiaDados.numeroGuiaPrestador,
                                CodigoTabela = procedimentoRealizado.procedimento.codigoTabela.ToInt(),
                                CodigoProcedimento = procedimentoRealizado.procedimento.codigoProcedimento,
                                QuantidadeExecutada = procedimentoRealizado.quantidadeExecutada
                            });
                        }
                    }
                }
            }

            // On success the view model holds the protocol number, the returned XML and the
            // executed procedures. `StatusGlosa` is left unset on this path.
            return viewModel;
        }
    }
}
