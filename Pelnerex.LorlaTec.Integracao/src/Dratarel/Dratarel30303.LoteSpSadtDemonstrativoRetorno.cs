/*
 * Builds TISS 3.03.03 SOAP messages for an operator's web service, sends them through the shared
 * _servicoSoap client, and turns the replies into a view model or ANS-formatted XML.
 * LoteGuiaSpSadt wraps one SP/SADT guide in a lot, posts it, and maps the receipt protocol into a
 * GuiaSpSadtVm with status, glosa, protocol and executed services. The two
 * SolicitacaoDemonstrativoRetorno overloads request a payment statement, one by payment date and
 * one by title number, and return the reply as XML text. Each method reads
 * _servicoSoap.ResponseContentBody and Mensagens right after its own request, so that read must
 * happen before the client serves another call. When the transport fails, the guide method throws,
 * while the statement methods copy the messages into Mensagens and return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Pelnerex.Ans.Tiss.Dominio.Extensoes;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Fenbetec.Dominio.Extensoes;
using ContratadoDados = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ct_contratadoDados;
using Convenio = Pelnerex.LorlaTec.Dominio.Entidades.Convenio;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30303
    {
        /// <summary>
        /// Sends one SP/SADT guide as a single-guide lot and returns a view model that always
        /// carries the sent and received XML. The status is Negado with a mapped glosa when the
        /// whole lot is rejected or when a guide reports a glosa. Otherwise it is Autorizado, with
        /// protocol number, operator guide number and executed services. A failed SOAP call raises
        /// InvalidOperationException instead of returning.
        /// </summary>
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, Dominio.Entidades.Profissional profissionalExecutante, string sequencialTransacao, string numeroLote, GuiaSpSadt guiaSpSadt)
        {
            // Filled step by step and returned early on rejection, so a rejected result can leave
            // fields such as NumeroProtocolo or NumeroGuiaOperadora unset.
            var guiaSpSadtVm = new GuiaSpSadtVm();

            // A one-member team with participation degree 00, built once and copied into every
            // executed procedure below.
            var equipeSadt = new List<ct_identEquipeSADT>
            {
                new ct_identEquipeSADT
                {
                    // The professional's code comes from their contract with the Daldaren agreement,
                    // not from the agreement being billed. If no such contract exists,
                    // GetContratadoConvenio decides what happens.
                    grauPart = dm_grauPart.Item00,
                    grauPartSpecified = true,
                    codProfissional = new ct_identEquipeSADTCodProfissional
                    {
                        Item = profissionalExecutante
                            .GetContratadoConvenio(Convenio
                                .RetornaIdConvenioDaldaren()).CodigoNaOperadora,
                        ItemElementName = ItemChoiceType4.codigoPrestadorNaOperadora
                    },
                    CBOS = Ans.Tiss.Dominio.Entidades.TissV30303.Util.IntToEnumCbo(
                        profissionalExecutante.GetProfissionalCbo().Cbo.Codigo),
                    UF = Ans.Tiss.Dominio.Entidades.TissV30303.Util.IntToEnumUf(
                        profissionalExecutante.UfConselho.Codigo),
                    conselho =
                        Ans.Tiss.Dominio.Entidades.TissV30303.Util
                            .IntToEnumConselhoProfissional(
                                profissionalExecutante.ConselhoProfissional
                                    .Codigo),
                    numeroConselhoProfissional = profissionalExecutante
                        .NumeroConselhoProfissional,
                    nomeProf = profissionalExecutante.Nome
                }
            };

            // Each requested procedure becomes one executed procedure. An empty request list still
            // sends the guide, with an empty procedures array.
            var listaProcedimentosExecutados = new List<ct_procedimentoExecutadoSadt>();

            foreach (var procedimentoSolicitado in guiaSpSadt.ProcedimentosSolicitados)
            {
                // Execution date, start and end time each read DateTime.Now separately, so they
                // come from the moment of sending and can differ by a few ticks. If
                // QuantidadeSolicitada is a decimal or double, Convert.ToInt32 rounds it to the
                // nearest integer with halves going to even, so 2.5 is sent as "2" and 3.5 as "4".
                listaProcedimentosExecutados.Add(new ct_procedimentoExecutadoSadt
                {
                    dataExecucao = DateTime.Now,
                    horaInicial = DateTime.Now,
                    horaInicialSpecified = true,
                    horaFinal = DateTime.Now,
                    horaFinalSpecified = true,
                    procedimento = new ct_procedimentoDados
                    {
                        codigoTabela = Ans.Tiss.Dominio.Entidades.TissV30303.Util.IntToEnumTabela(
                            procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                        descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                    },
                    quantidadeExecutada =
                        Convert.ToInt32(procedimentoSolicitado.QuantidadeSolicitada).ToString(),
                    equipeSadt = equipeSadt.ToArray()
                });
            }

            // The transaction header identifies the sender by the executing contratado's operator
            // code and the ANS registry of the executing agreement.
            var loteGuiasWs = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS,
                    sequencialTransacao,
                    contratadoConvenioExecutante.CodigoNaOperadora, contratadoConvenioExecutante.Convenio.RegistroAns),

                loteGuias = new ctm_guiaLote
                {
                    numeroLote = numeroLote,
                    guiasTISS = new ctm_guiaLoteGuiasTISS
                    {
                        Items = new object[]
                        {
                            new ctm_spsadtGuia
                            {
                                // The guide header takes its ANS registry from the requesting
                                // contratado's agreement, not from the executing one used in the
                                // transaction header.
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
                                    atendimentoRN =
                                        Ans.Tiss.Dominio.Entidades.TissV30303.Util.BoolToSimNao(guiaSpSadt.AtendimentoRn),
                                    nomeBeneficiario = guiaSpSadt.Beneficiario.Nome,
                                    numeroCNS = guiaSpSadt.Beneficiario.NumeroCns,
                                    identificadorBeneficiario = null
                                },

                                dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante
                                {
                                    contratadoSolicitante = new ct_contratadoDados
                                    {
                                        Item =
                                            guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                                        nomeContratado =
                                            guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome
                                    },
                                    profissionalSolicitante = new ct_contratadoProfissionalDados
                                    {
                                        nomeProfissional = guiaSpSadt.ProfissionalSolicitante.Nome,
                                        conselhoProfissional =
                                            Ans.Tiss.Dominio.Entidades.TissV30303.Util.IntToEnumConselhoProfissional(
                                                guiaSpSadt
                                                    .ProfissionalSolicitante.ConselhoProfissional
                                                    .Codigo),
                                        numeroConselhoProfissional =
                                            guiaSpSadt.ProfissionalSolicitante
                                                .NumeroConselhoProfissional,
                                        UF =
                                            Ans.Tiss.Dominio.Entidades.TissV30303.Util.IntToEnumUf(
                                                guiaSpSadt
                                                    .ProfissionalSolicitante.UfConselho.Codigo),
                                        CBOS =
                                            Ans.Tiss.Dominio.Entidades.TissV30303.Util.IntToEnumCbo(
                                                guiaSpSadt.CboProfissionalSolicitante.Codigo)
                                    }
                                },

                                dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao
                                {
                                    dataSolicitacao = guiaSpSadt.DataSolicitacao,
                                    caraterAtendimento =
                                        Ans.Tiss.Dominio.Entidades.TissV30303.Util.CaraterAtendimentoParse(
                                            (int)guiaSpSadt.CaraterAtendimento),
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
                                    tipoAtendimento =
                                        Ans.Tiss.Dominio.Entidades.TissV30303.Util.TipoAtendimentoParse(
                                            (int)guiaSpSadt.TipoAtendimento),
                                    indicacaoAcidente =
                                        Ans.Tiss.Dominio.Entidades.TissV30303.Util.IndicacaoAcidenteParse(
                                            (int)guiaSpSadt.IndicacaoAcidente)
                                },

                                procedimentosExecutados = listaProcedimentosExecutados.ToArray()
                            }
                        }
                    }
                }
            };

            // This serialization is kept only for the view model. The body actually posted comes
            // from ToXmlOmitXmlDeclaration in the request below, so the two strings can differ in
            // their XML declaration.
            var xmlEnvio = loteGuiasWs.ToXmlString();
            // The endpoint comes from the executing agreement for version 3.03.03, matching the
            // message types built above.
            var metodoWebService = contratadoConvenioExecutante.Convenio
                .RetornaUrlTissLoteGuias(VersaoTiss.V30303);

            // SoapRequest reports failure through its return value. This call uses the _xmlnSoap
            // field as the envelope namespace, while the statement methods below pass the SOAP 1.2
            // namespace literally.
            if (!_servicoSoap.SoapRequest(metodoWebService, null,
                loteGuiasWs.ToXmlOmitXmlDeclaration(),
                ContentType.TextXml, null, string.Empty, _xmlnSoap, null))
            {
                // The client's accumulated messages become the exception text, so nothing is
                // stored in the view model on a transport failure.
                throw new InvalidOperationException(_servicoSoap.Mensagens.ToStringList());
            }

            // The response body is read back from the shared client and deserialized as the lot
            // receipt protocol.
            var protocoloRecebimentoWs = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();

            // Both XML strings are stored before the reply is inspected, so they are available on
            // every return path, including rejections.
            guiaSpSadtVm.XmlEnvio = xmlEnvio;
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados splits the protocol into a lot-level error or a lot header. The code below
            // treats a non-null error as the only signal of rejection and otherwise dereferences
            // the header.
            protocoloRecebimentoWs.GetDados(out var mensagemErro, out var cabecalhoLote);

            // A lot-level error means the operator refused the whole lot, so no guide data is
            // read.
            if (mensagemErro != null)
            {
                guiaSpSadtVm.StatusSolicitacao = StatusSolicitacao.Negado;
                // The glosa code arrives as text and is converted with ToInt before _servicoGlosa
                // maps it, together with its description, to a status.
                guiaSpSadtVm.StatusGlosa =
                    _servicoGlosa.RetornaStatusGlosa(mensagemErro.codigoGlosa.ToInt(), mensagemErro.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // Set before the guides are examined, so it is present both for authorized guides and
            // for guide-level glosas.
            guiaSpSadtVm.NumeroProtocolo = cabecalhoLote.detalheProtocolo.numeroProtocolo;

            // The foreach casts each Items entry to ct_guiaDados, so an entry of any other runtime
            // type throws InvalidCastException here.
            foreach (ct_guiaDados guiaDado in cabecalhoLote.detalheProtocolo.dadosGuiasProtocolo.Items)
            {
                // Null entries are skipped and leave the current status unchanged.
                if (guiaDado != null)
                {
                    // Any glosa array on a guide makes the result a rejection, whatever its other
                    // fields hold.
                    if (guiaDado.glosaGuia != null)
                    {
                        guiaSpSadtVm.StatusSolicitacao = StatusSolicitacao.Negado;
                        // Only the first glosa of the array is mapped. With glosas A and B, only
                        // A's code and description reach StatusGlosa.
                        guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(
                            guiaDado.glosaGuia[0].codigoGlosa.ToInt(),
                            guiaDado.glosaGuia[0].descricaoGlosa);
                        
                        // Returning here stops at the first glossed guide. Later guides are never
                        // read, and services already added from earlier guides stay in the list.
                        return guiaSpSadtVm;
                    }

                    // These assignments run once per accepted guide, so with several guides the
                    // status, guide number and date of the last accepted one win.
                    guiaSpSadtVm.StatusSolicitacao = StatusSolicitacao.Autorizado;
                    guiaSpSadtVm.NumeroGuiaOperadora = guiaDado.numeroGuiaOperadora;
                    // The authorization date shown to callers is the operator's realization date
                    // for the guide.
                    guiaSpSadtVm.DataAutorizacao = guiaDado.dataRealizacao;
                    
                    // A guide without realized procedures still counts as authorized and adds no
                    // services.
                    if (guiaDado.procedimentosRealizados != null)
                    {
                        foreach (ct_guiaDadosProcedimentoRealizado procedimentoExecutado in
                            guiaDado.procedimentosRealizados)
                        {
                            // Executed services from every accepted guide are appended. Each keeps
                            // the prestador guide number of its guide, and its table code is
                            // converted to an integer with ToInt.
                            guiaSpSadtVm.ServicosExecutadosVm.Add(new ServicoExecutadoVm
                            {
                                NumeroGuiaPrestador = guiaDado.numeroGuiaPrestador,
                                CodigoTabela = procedimentoExecutado.procedimento.codigoTabela.ToInt(),
                                CodigoProcedimento = procedimentoExecutado.procedimento.codigoProcedimento,
                                QuantidadeExecutada = procedimentoExecutado.quantidadeExecutada,
                                HoraInicial = procedimentoExecutado.horaInicial,
                                HoraFinal = procedimentoExecutado.horaFinal
                            });
                        }
                    }
                }
            }

            // Reached when no guide carried a glosa. If Items held no usable entries,
            // StatusSolicitacao keeps the view model's default value.
            return guiaSpSadtVm;
        }

        /// <summary>
        /// Requests the payment statement (tipoDemonstrativo Item1) for the period identified by
        /// dataPagamento. The transaction sequence is fixed at "1" and the request date is the
        /// current time. Returns the reply as ANS-formatted XML, or null on failure.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, DateTime dataPagamento)
        {
            // The prestador is identified by its operator code and name, and the period holds the
            // single payment date.
            var solicitacaoDemonstrativoRetornoWs = new solicitacaoDemonstrativoRetornoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO,
                    "1",
                    contratadoConvenio.CodigoNaOperadora,
                    contratadoConvenio.Convenio.RegistroAns),
                solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao
                {
                    Item = new ct_demonstrativoSolicitacaoDemonstrativoPagamento
                    {
                        dadosPrestador = new ContratadoDados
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

            // Serialized without an XML declaration because this string is the SOAP body that gets
            // sent.
            var xmlEnvio = solicitacaoDemonstrativoRetornoWs.ToXmlOmitXmlDeclaration();
           
            // The statement endpoint for version 3.03.03 comes from the contratado's agreement.
            var metodoWebService = 
                contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(
                    VersaoTiss.V30303);
          
            // Unlike the guide lot, this request always uses the SOAP 1.2 envelope namespace.
            if (!_servicoSoap.SoapRequest(metodoWebService, null, xmlEnvio,
                ContentType.TextXml, null, null,
                "http://www.w3.org/2003/05/soap-envelope", null))
            {
                // Failure is reported through this instance's Mensagens rather than an exception,
                // so callers must check for a null result.
                Mensagens = _servicoSoap.Mensagens;
                return null;
            }

            // The reply is deserialized as demonstrativoRetornoWS and reserialized in the ANS
            // pattern, so the caller receives normalized XML rather than the raw response body.
            return _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>().ToXmlStringPadraoAns();
        }

        /// <summary>
        /// Requests the statement for one title number. The request is built by
        /// Util.GetSolicitacaoDemonstrativoRetorno from the contratado's name, operator code and
        /// agreement ANS registry. On failure it sets Mensagens and returns null, like the date
        /// overload.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, string numeroTitulo)
        {
            // Unlike the date overload, the message layout here comes from the shared helper
            // instead of being composed inline.
            var loteDemonstrativoRetornoWs = Util.GetSolicitacaoDemonstrativoRetorno(
                contratadoConvenio.Contratado.Nome,
                contratadoConvenio.CodigoNaOperadora,
                contratadoConvenio.Convenio.RegistroAns,
                numeroTitulo);

            var xmlEnvio = loteDemonstrativoRetornoWs.ToXmlOmitXmlDeclaration();

            var metodoWebService =
                contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(
                    VersaoTiss.V30303);

            // Same SOAP 1.2 call and failure handling as the date overload.
            if (!_servicoSoap.SoapRequest(metodoWebService, null, xmlEnvio,
                ContentType.TextXml, null, null,
                "http://www.w3.org/2003/05/soap-envelope", null))
            {
                Mensagens = _servicoSoap.Mensagens;
                return null;
            }

            // The raw response body is parsed once, and only its header and statement content are
            // reused below.
            var loteDemonstrativoRetorno = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();

            // The reply is repackaged as a mensagemTISS from operator to prestador, carrying the
            // received header and statements and an epilogue with an empty hash, then serialized
            // in the ANS pattern. The date overload instead serializes the reply object directly.
            return new mensagemTISS
            {
                cabecalho = loteDemonstrativoRetorno.cabecalho,
                Item = new operadoraPrestador
                {
                    ItemElementName = ItemChoiceType3.demonstrativosRetorno,
                    Item = loteDemonstrativoRetorno.demonstrativoRetorno
                },
                epilogo = new epilogo
                {
                    hash = string.Empty
                }
            }.ToXmlStringPadraoAns();
        }
    }
}
