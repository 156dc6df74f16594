/*
 * Builds TISS 3.05.00 request messages from domain objects, posts them through the shared
 * _servicoSoap client and turns the operator's XML reply into results for the caller.
 * LoteGuiaSpSadt wraps one SP/SADT guide in a batch and maps the returned protocol or denial
 * (glosa) into a GuiaSpSadtVm. It throws when the request fails. The two
 * SolicitacaoDemonstrativoRetorno overloads ask for a payment statement, one by payment date and
 * one by title number. On failure they copy the client's Mensagens and return null; otherwise they
 * return the statement as ANS-standard XML. Every method reads ResponseContentBody or Mensagens
 * from _servicoSoap right after its own request, so that state belongs to the most recent call on
 * this instance.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.Ans.Tiss.Dominio.Entidades;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500;
using Pelnerex.Ans.Tiss.Dominio.Extensoes;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    /// <summary>
    ///     Classe responsável por criar uma guia no padrão Tiss 3.0.05
    /// </summary>
    public partial class Dratarel30500
    {
        /// <summary>
        ///     Lote de guias da versão 3.05.00.
        /// </summary>
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, Profissional profissionalExecutante, string sequencialTransacao,  string numeroLote, GuiaSpSadt guiaSpSadt)
        {
            // Result object filled step by step; every exit path, whether a denial, a per-guide
            // denial or success, returns this same instance.
            var retorno = new GuiaSpSadtVm();

            // The transaction header identifies the executing contractor by its code at the
            // operator and the ANS registration of its convenio. The batch's guide list is left
            // empty here and attached only after the guide is complete.
            var loteGuiasWs = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, sequencialTransacao, contratadoConvenioExecutante.CodigoNaOperadora, contratadoConvenioExecutante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = numeroLote
                }
            };

            // The guide header takes the ANS registration from the requesting contractor's
            // convenio, not the executing one. A missing authorisation or validity date falls back
            // to the current moment. NumeroGuiaOperadora fills both senha and numeroGuiaOperadora.
            var guiaSpSadtTiss = new ctm_spsadtGuia
            {
                cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia
                {
                    registroANS = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                    numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador
                },
                dadosAutorizacao = new ct_autorizacaoSADT
                {
                    dataAutorizacao = guiaSpSadt.DataAutorizacao ?? DateTime.Now,
                    senha = guiaSpSadt.NumeroGuiaOperadora,
                    dataValidadeSenha = guiaSpSadt.DataValidade ?? DateTime.Now,
                    numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora

                },
                dadosBeneficiario = new ct_beneficiarioDados
                {
                    numeroCarteira = guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                    atendimentoRN = Util.BoolToSimNao(guiaSpSadt.AtendimentoRn),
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
                        conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                        UF = Util.IntToEnumUf(guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo),
                        CBOS = Util.IntToEnumCbo(guiaSpSadt.CboProfissionalSolicitante.Codigo)
                    }
                },
                dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao
                {
                    dataSolicitacao = guiaSpSadt.DataSolicitacao,
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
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
                    tipoAtendimento = Util.TipoAtendimentoParse((int)guiaSpSadt.TipoAtendimento),
                    indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaSpSadt.IndicacaoAcidente)
                }
            };

            // Executed procedures are collected here and copied into the guide as an array once
            // the loop ends.
            var procedimentosExecutados = new List<ct_procedimentoExecutadoSadt>();
            // The team always has exactly one member: the executing professional, identified by
            // the operator code of its contract with the convenio returned by
            // Convenio.RetornaIdConvenioDaldaren().
            var equipeSadts = new List<ct_identEquipeSADT>
            {
                new ct_identEquipeSADT
                {
                    // Setting grauPartSpecified to true makes the XML serializer emit grauPart.
                    // Without it, the value-type field would be left out of the output.
                    grauPart = dm_grauPart.Item00,
                    grauPartSpecified = true,
                    codProfissional = new ct_identEquipeSADTCodProfissional
                    {
                        Item = profissionalExecutante.GetContratadoConvenio(Convenio.RetornaIdConvenioDaldaren()).CodigoNaOperadora,
                        ItemElementName = ItemChoiceType4.codigoPrestadorNaOperadora
                    },
                    CBOS = Util.IntToEnumCbo(profissionalExecutante.GetProfissionalCbo().Cbo.Codigo),
                    UF = Util.IntToEnumUf(profissionalExecutante.UfConselho.Codigo),
                    conselho = Util.IntToEnumConselhoProfissional(profissionalExecutante.ConselhoProfissional.Codigo),
                    numeroConselhoProfissional = profissionalExecutante.NumeroConselhoProfissional,
                    nomeProf = profissionalExecutante.Nome
                }
            };

            // Each requested procedure becomes one executed procedure. An empty request list
            // yields an empty procedimentosExecutados array.
            foreach (var procedimentoSolicitado in guiaSpSadt.ProcedimentosSolicitados)
            {
                // Execution date, start and end come from three separate DateTime.Now reads, so
                // they can differ by a few ticks. The quantity is converted to an integer and then
                // to text, so 3 becomes "3". All procedures share the same one-member team array.
                procedimentosExecutados.Add(
                        new ct_procedimentoExecutadoSadt
                        {
                            dataExecucao = DateTime.Now,
                            horaInicial = DateTime.Now,
                            horaInicialSpecified = true,
                            horaFinal = DateTime.Now,
                            horaFinalSpecified = true,
                            procedimento = new ct_procedimentoDados
                            {
                                codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                                codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                                descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                            },
                            quantidadeExecutada = Convert.ToInt32(procedimentoSolicitado.QuantidadeSolicitada).ToString(),
                            equipeSadt = equipeSadts.ToArray()
                        });
            }
            // Assigned after the loop so the guide carries every procedure built above.
            guiaSpSadtTiss.procedimentosExecutados = procedimentosExecutados.ToArray();

            // The batch holds a single guide, passed as the only element of the untyped Items
            // array.
            loteGuiasWs.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS { Items = new object[] { guiaSpSadtTiss } };

            // Each convenio supplies its own batch endpoint for this TISS version.
            var endereco = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30500);

            // XmlEnvio keeps the serialisation with its XML declaration. The body actually posted
            // is produced without the declaration.
            retorno.XmlEnvio = loteGuiasWs.ToXmlString();
            // The request uses the _xmlnSoap envelope namespace and a timeout argument of 100000.
            // A false result means the call failed before a usable reply arrived.
            if (!_servicoSoap.SoapRequest(endereco, null, loteGuiasWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap, null, 100000))
            {
                // Unlike the statement methods, a transport failure here surfaces as an exception
                // whose message joins the client's messages.
                throw new InvalidOperationException(_servicoSoap.Mensagens.ToStringList());
            }
            // The reply body is deserialised into the receipt-protocol type. XmlRetorno keeps the
            // raw text for the caller.
            var protocoloRecebimentoWs = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados splits the receipt into a batch-level denial or a protocol. A non-null
            // glosa means the whole batch was refused.
            protocoloRecebimentoWs.GetDados(out var glosa, out var protocolo);
            if (glosa != null)
            {
                retorno.StatusSolicitacao = StatusSolicitacao.SolicitacaoCancelada;
                // The denial code is converted with ToInt and, together with its description,
                // resolved into a status by _servicoGlosa.
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return retorno;
            }

            // The protocol number is stored before the per-guide loop, so it is returned even if a
            // guide is later denied.
            retorno.NumeroProtocolo = protocolo.detalheProtocolo.numeroProtocolo;

            // Each item is cast to ct_guiaDados by the foreach. Null entries are skipped below.
            foreach (ct_guiaDados guiaDados in protocolo.detalheProtocolo.dadosGuiasProtocolo.Items)
            {
                if (guiaDados != null)
                {
                    // The first guide carrying a denial ends the method. Only its first glosa
                    // entry is used, and anything already added to retorno stays in it.
                    if (guiaDados.glosaGuia != null)
                    {
                        retorno.StatusSolicitacao = StatusSolicitacao.SolicitacaoCancelada;
                        retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(guiaDados.glosaGuia[0].codigoGlosa.ToInt(), guiaDados.glosaGuia[0].descricaoGlosa);
                        return retorno;
                    }

                    // Each accepted guide overwrites status, operator guide number and date. With
                    // several guides, the last one wins.
                    retorno.StatusSolicitacao = StatusSolicitacao.Autorizado;
                    retorno.NumeroGuiaOperadora = guiaDados.numeroGuiaOperadora;
                    retorno.DataAutorizacao = guiaDados.dataRealizacao;

                    // A guide with no procedure list still counts as authorised; it simply adds no
                    // executed services.
                    if (guiaDados.procedimentosRealizados != null)
                    {
                        foreach (var procedimentoRealizado in guiaDados.procedimentosRealizados)
                        {
                            // Each performed procedure is appended with the guide's own prestador
                            // number. The table code is converted to int with ToInt.
                            retorno.ServicosExecutadosVm.Add(
                                new ServicoExecutadoVm
                                {
                                    NumeroGuiaPrestador = guiaDados.numeroGuiaPrestador,
                                    CodigoTabela = procedimentoRealizado.procedimento.codigoTabela.ToInt(),
                                    CodigoProcedimento = procedimentoRealizado.procedimento.codigoProcedimento,
                                    QuantidadeExecutada = procedimentoRealizado.quantidadeExecutada,
                                    HoraInicial = procedimentoRealizado.horaInicial,
                                    HoraFinal = procedimentoRealizado.horaFinal
                                });
                        }
                    }
                }
            }
            // If no non-null guide came back, the result has the protocol number but keeps the
            // view model's initial status.
            return retorno;
        }

        /// <summary>
        ///     Transação para solicitar um demonstrativo de pagamento
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, DateTime dataPagamento)
        {
            // The statement request is built with transaction sequence "1" and the contractor as
            // prestador. The payment date goes into the period's Item, and the demonstrative type
            // is fixed to Item1.
            var solicitacaoDemonstrativoRetorno = new solicitacaoDemonstrativoRetornoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1", contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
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

            // The endpoint for statement requests is specific to the convenio and version.
            var endereco = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss.V30500);

            // This request uses the SOAP 1.2 envelope namespace literal instead of the _xmlnSoap
            // field used for batches.
            if (
                !_servicoSoap.SoapRequest(endereco, null,
                    solicitacaoDemonstrativoRetorno.ToXmlOmitXmlDeclaration(), ContentType.TextXml,
                    null, null, "http://www.w3.org/2003/05/soap-envelope", null, 100000)
            )
            {
                // Failure is reported through this class's Mensagens property and a null result,
                // not an exception. Callers must check for null.
                Mensagens = _servicoSoap.Mensagens;
                return null;
            }

            // The reply is deserialised and re-serialised, so the caller receives ANS-formatted
            // XML rather than the raw body.
            var demonstrativoRetornoWs = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();
            return demonstrativoRetornoWs.ToXmlStringPadraoAns();
        }

        /// <summary>
        ///     Transação para recuperar um demonstrativo
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, string numeroTitulo)
        {
            // The title-number variant delegates building the request to Util, passing the
            // contractor name, operator code, ANS registration and title number.
            var solicitacaoDemonstrativoRetornoWs = Util.GetSolicitacaoDemonstrativoRetorno(contratadoConvenio.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, numeroTitulo);
            
            var endereco = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss.V30500);

            // Same endpoint, namespace and timeout as the date-based overload.
            if (!_servicoSoap.SoapRequest(endereco, null, solicitacaoDemonstrativoRetornoWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, null, "http://www.w3.org/2003/05/soap-envelope", null, 100000))
            {
                // As in the other overload, failure leaves the client's messages in Mensagens and
                // returns null.
                Mensagens = _servicoSoap.Mensagens;
                return null;
            }

            var demonstrativoRetornoWs = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();

            // The returned statement is rewrapped as a full mensagemTISS. It reuses the reply's
            // header, labels the body as demonstrativosRetorno and leaves the epilogue hash blank
            // instead of computing one.
            return new mensagemTISS
            {
                cabecalho = demonstrativoRetornoWs.cabecalho,
                Item = new operadoraPrestador
                {
                    ItemElementName = ItemChoiceType3.demonstrativosRetorno,
                    Item = demonstrativoRetornoWs.demonstrativoRetorno
                },
                epilogo = new epilogo
                {
                    hash = string.Empty
                }
            }.ToXmlStringPadraoAns();
        }        
    }
}
