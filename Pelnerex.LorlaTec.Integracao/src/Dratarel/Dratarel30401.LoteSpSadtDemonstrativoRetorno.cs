/*
 * Builds TISS messages for the V30401 version, sends them through the class's SOAP service and
 * turns the replies into results for the caller. LoteGuiaSpSadt wraps one SP/SADT guide in a
 * batch, posts it and reads the receipt protocol into a view model, using the glosa service to map
 * refusal codes. The two SolicitacaoDemonstrativoRetorno overloads request a payment statement, by
 * payment date or by title number, and return the reply as XML. Every call reads
 * _servicoSoap.ResponseContentBody or _servicoSoap.Mensagens right after SoapRequest, so these
 * fields hold only the latest exchange and must be read before the service is used again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.Ans.Tiss.Dominio.Extensoes;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using ContentType = Pelnerex.WebService.Dominio.ObjetosValor.ContentType;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30401
    {
        /// <summary>
        /// Sends a batch holding a single SP/SADT guide and reports the outcome. A failed transport
        /// throws InvalidOperationException, while the statement requests below return null
        /// instead. Casting the professionals to UsuarioMed throws InvalidCastException when they
        /// are another type.
        /// </summary>
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, Profissional profissionalExecutante, string sequencialTransacao, string numeroLote, GuiaSpSadt guiaSpSadt)
        {
            // Collects the sent and received XML along with the authorization status, protocol
            // number and executed services.
            var retorno = new GuiaSpSadtVm();
            // The transaction header identifies the executant by its code at the operator and by
            // the operator's ANS registry. The batch's guide list is filled with exactly one guide
            // further down.
            var loteGuiaSpSadt = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, sequencialTransacao,
                    contratadoConvenioExecutante.CodigoNaOperadora,
                    contratadoConvenioExecutante.Convenio.RegistroAns),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = numeroLote,
                    guiasTISS = new ctm_guiaLoteGuiasTISS(),
                }
            };
            // The guide header takes the ANS registry from the requesting contractor's convenio,
            // while the transaction header uses the executant's. When the guide has no
            // authorization date or validity date, the current time is used instead.
            var spSadtGuia = new ctm_spsadtGuia
                             {
                                 cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia
                                                 {
                                                     registroANS = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                                                     numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                                                 },
                                 dadosAutorizacao = new ct_autorizacaoSADT()
                                                    {
                                                        numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora,
                                                        dataAutorizacao = guiaSpSadt.DataAutorizacao ?? DateTime.Now,
                                                        senha = guiaSpSadt.NumeroGuiaOperadora,
                                                        dataValidadeSenha = guiaSpSadt.DataValidade ?? DateTime.Now,
                                                    },
                                 dadosBeneficiario = new ct_beneficiarioDados()
                                                     {
                                                         numeroCarteira = guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                                                         atendimentoRN = Util.BoolToSimNao(guiaSpSadt.AtendimentoRn),
                                                         nomeBeneficiario = guiaSpSadt.Beneficiario.Nome,
                                                         numeroCNS = guiaSpSadt.Beneficiario.NumeroCns,
                                                         identificadorBeneficiario = null
                                                     },
                                 dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante()
                                                    {
                                                        contratadoSolicitante = new ct_contratadoDados()
                                                                                {
                                                                                    Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                                                                                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                                                                                    nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome,
                                                                                },
                                                        profissionalSolicitante = new ct_contratadoProfissionalDados()
                                                                                  {
                                                                                      nomeProfissional = ((UsuarioMed)guiaSpSadt.ProfissionalSolicitante).Nome,
                                                                                      conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                                                                                      numeroConselhoProfissional = guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                                                                                      UF = Util.IntToEnumUf(guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo),
                                                                                      CBOS = Util.IntToEnumCbo(guiaSpSadt.CboProfissionalSolicitante.Codigo),
                                                                                  },
                                                    },
                                 dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao()
                                                    {
                                                        dataSolicitacao = guiaSpSadt.DataSolicitacao,
                                                        caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                                                        indicacaoClinica = guiaSpSadt.IndicacaoClinica,
                                                    },
                                 dadosExecutante = new ctm_spsadtGuiaDadosExecutante()
                                                   {
                                                       contratadoExecutante = new ct_contratadoDados()
                                                                              {
                                                                                  Item = contratadoConvenioExecutante.CodigoNaOperadora,
                                                                                  ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                                                                                  nomeContratado = contratadoConvenioExecutante.Contratado.Nome,
                                                                              },
                                                       CNES = contratadoConvenioExecutante.Contratado.Cnes,
                                                   },
                                 dadosAtendimento = new ctm_spsadtAtendimento()
                                                    {
                                                        tipoAtendimento = Util.TipoAtendimentoParse((int)guiaSpSadt.TipoAtendimento),
                                                        indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaSpSadt.IndicacaoAcidente),
                                                    }

                             };

            var procedimentosExecutados = new List<ct_procedimentoExecutadoSadt>();
            // A single-member team is built once and shared by every executed procedure.
            // grauPartSpecified must be true or XmlSerializer leaves grauPart out of the XML. The
            // professional's code comes from its contract with the convenio given by
            // Convenio.RetornaIdConvenioDaldaren, not from contratadoConvenioExecutante.
            var equipeSadt = new List<ct_identEquipeSADT>
                             {
                                 new ct_identEquipeSADT()
                                 {
                                     grauPart = dm_grauPart.Item00,
                                     grauPartSpecified = true,
                                     codProfissional = new ct_identEquipeSADTCodProfissional()
                                                       {
                                                           Item = profissionalExecutante.GetContratadoConvenio(Convenio.RetornaIdConvenioDaldaren()).CodigoNaOperadora,
                                                           ItemElementName = ItemChoiceType4.codigoPrestadorNaOperadora,
                                                       },
                                     CBOS = Util.IntToEnumCbo(profissionalExecutante.GetProfissionalCbo(null).Cbo.Codigo),
                                     UF = Util.IntToEnumUf(profissionalExecutante.UfConselho.Codigo),
                                     conselho = Util.IntToEnumConselhoProfissional(profissionalExecutante.ConselhoProfissional.Codigo),
                                     numeroConselhoProfissional = profissionalExecutante.NumeroConselhoProfissional,
                                     nomeProf = ((UsuarioMed)profissionalExecutante).Nome
                                 }
                             };
            // Each requested procedure becomes one executed procedure with the same table, code
            // and description. An empty request list yields an empty executed array.
            foreach (var procedimentoSolicitado in guiaSpSadt.ProcedimentosSolicitados)
            {
                // Execution date, start time and end time are each read from DateTime.Now
                // separately, so they can differ by a few ticks. When the requested quantity is a
                // double or decimal, Convert.ToInt32 rounds half to even, so 2.5 becomes "2" and
                // 3.5 becomes "4".
                procedimentosExecutados.Add(new ct_procedimentoExecutadoSadt()
                {
                    dataExecucao = DateTime.Now,
                    horaInicial = DateTime.Now,
                    horaInicialSpecified = true,
                    horaFinal = DateTime.Now,
                    horaFinalSpecified = true,
                    procedimento = new ct_procedimentoDados()
                                   {
                                       codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                                       codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                                       descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao,
                                   },
                    quantidadeExecutada = Convert.ToInt32(procedimentoSolicitado.QuantidadeSolicitada).ToString(),
                    equipeSadt = equipeSadt.ToArray()
                });
            }
            spSadtGuia.procedimentosExecutados = procedimentosExecutados.ToArray();

            // The schema's guide list is a choice typed as object[], so the SP/SADT guide is
            // stored as its only element.
            loteGuiaSpSadt.loteGuias.guiasTISS.Items = new object[] { spSadtGuia };

            // The endpoint is chosen from the executant's convenio for this TISS version.
            var url = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30401);
            // The recorded request uses ToXmlString, while the body actually sent uses
            // ToXmlOmitXmlDeclaration, so the two texts can differ in declaration and formatting.
            retorno.XmlEnvio = loteGuiaSpSadt.ToXmlString();
            // On failure, the service's messages are joined into the exception text, and no result
            // is returned.
            if (!_servicoSoap.SoapRequest(url, null, loteGuiaSpSadt.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap, null, 100000))
            {
                throw new InvalidOperationException(_servicoSoap.Mensagens.ToStringList());
            }
            // The reply is deserialized into the receipt type, and the raw body is also kept for
            // the caller.
            var protocoloRecebimento = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados splits the receipt into either a batch-level glosa or the protocol, and the
            // checks below rely on one of them being set.
            protocoloRecebimento.GetDados(out ct_motivoGlosa motivoGlosa, out ct_protocoloRecebimento protocoloLote);
            // A glosa on the whole batch means refusal. The status is mapped from its numeric code
            // and description, and no protocol number is recorded.
            if (motivoGlosa != null)
            {
                retorno.StatusSolicitacao = StatusSolicitacao.Negado;
                retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(motivoGlosa.codigoGlosa), motivoGlosa.descricaoGlosa);
                return retorno;
            }
            
            retorno.NumeroProtocolo = protocoloLote.detalheProtocolo.numeroProtocolo;
            // Each item is cast to ct_guiaDados by the foreach, which throws InvalidCastException
            // if an item has another type. Null items are skipped.
            foreach (ct_guiaDados guiaDados in protocoloLote.detalheProtocolo.dadosGuiasProtocolo.Items)
            {
                if (guiaDados != null)
                {
                    // The first guide carrying a glosa ends the method as refused. Only its first
                    // glosa entry is mapped, even if several are listed.
                    if (guiaDados.glosaGuia != null)
                    {
                        retorno.StatusSolicitacao = StatusSolicitacao.Negado;
                        retorno.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(guiaDados.glosaGuia[0].codigoGlosa), guiaDados.glosaGuia[0].descricaoGlosa);
                        return retorno;
                    }

                    // A guide without a glosa marks the result authorized. If several guides come
                    // back, the last one's number and date overwrite earlier ones. The
                    // authorization date is taken from the guide's realization date.
                    retorno.StatusSolicitacao = StatusSolicitacao.Autorizado;
                    retorno.NumeroGuiaOperadora = guiaDados.numeroGuiaOperadora;
                    retorno.DataAutorizacao = guiaDados.dataRealizacao;
                    // A guide without realized procedures adds no executed services.
                    if (guiaDados.procedimentosRealizados != null)
                    {
                        foreach (var procedimentoRealizado in guiaDados.procedimentosRealizados)
                        {
                            // Each realized procedure is appended to the result along with the
                            // guide's provider number. The table code is converted to int with
                            // Util.ToInt.
                            retorno.ServicosExecutadosVm.Add(new ServicoExecutadoVm()
                                                             {
                                                                 NumeroGuiaPrestador = guiaDados.numeroGuiaPrestador,
                                                                 CodigoTabela = Util.ToInt(procedimentoRealizado.procedimento.codigoTabela),
                                                                 CodigoProcedimento = procedimentoRealizado.procedimento.codigoProcedimento,
                                                                 QuantidadeExecutada = procedimentoRealizado.quantidadeExecutada,
                                                                 HoraInicial = procedimentoRealizado.horaInicial,
                                                                 HoraFinal = procedimentoRealizado.horaFinal
                                                             });
                        }
                    }
                }
            }

            // If the protocol lists no non-null guides, only the protocol number is set and
            // StatusSolicitacao keeps its default.
            return retorno;
		}

        /// <summary>
        /// Requests the payment statement for one payment date. The result is the reply
        /// re-serialized in the ANS standard layout, or null with Mensagens copied from the SOAP
        /// service when the request fails.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, DateTime dataPagamento)
        {
            // The transaction sequence is fixed at "1". The period holds the payment date, and the
            // request date is the current time.
            var demonstrativoRetorno = new solicitacaoDemonstrativoRetornoWS
                                       {
                                           cabecalho = Util.RetornaCabecalhoTransacao(
                                                       dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1", 
                                                       contratadoConvenio.CodigoNaOperadora,
                                                       contratadoConvenio.Convenio.RegistroAns),
                                           solicitacaoDemonstrativoRetorno =
                                               new ct_demonstrativoSolicitacao()
                                               {
                                                   Item = new ct_demonstrativoSolicitacaoDemonstrativoPagamento()
                                                          {
                                                              dadosPrestador =
                                                                  new ct_contratadoDados()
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

            // The endpoint comes from the contractor's convenio for this version.
            var url = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss.V30401);
            // Unlike the batch call, this passes the SOAP envelope namespace as a literal and null
            // where the batch passes string.Empty.
            if (!_servicoSoap.SoapRequest(url, null, demonstrativoRetorno.ToXmlOmitXmlDeclaration(true,true,true), 
                ContentType.TextXml, null, null, "http://www.w3.org/2003/05/soap-envelope", null, 100000))
            {
                // The messages are copied onto the class so the caller can see why null came back.
                Mensagens = _servicoSoap.Mensagens;
                return null;
            }
             
            // The reply is deserialized and then written back out through ToXmlStringPadraoAns, so
            // the caller gets the standard layout rather than the raw body.
            var retornoDemonstrativo = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();
            return retornoDemonstrativo.ToXmlStringPadraoAns();
        }

        /// <summary>
        /// Requests the payment statement for one title number. Building the request is left to
        /// Util.GetSolicitacaoDemonstrativoRetorno, and failure is handled like the date overload.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, string numeroTitulo)
        {
            var demonstrativoRetorno = Util.GetSolicitacaoDemonstrativoRetorno(contratadoConvenio.Contratado.Nome,
                contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, numeroTitulo);

		    var url = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss.V30401);
		    if (!_servicoSoap.SoapRequest(url, null, demonstrativoRetorno.ToXmlOmitXmlDeclaration(true,true,true), 
                ContentType.TextXml, null, null, "http://www.w3.org/2003/05/soap-envelope", null, 100000))
		    {
			    // The messages are copied so the caller can find the cause of the null result.
			    Mensagens = _servicoSoap.Mensagens;
			    return null;
		    }
		    var retornoDemonstrativo = _servicoSoap.ResponseContentBody.XmlToObject<demonstrativoRetornoWS>();
            // The statement is rewrapped as a full TISS message that reuses the reply's header.
            // The operator-to-provider choice is set to demonstrativosRetorno, and the epilogue
            // hash is left as an empty string rather than computed here.
            return new mensagemTISS()
                   {
                       cabecalho = retornoDemonstrativo.cabecalho,
                       Item = new operadoraPrestador()
                              {
                                  ItemElementName = ItemChoiceType3.demonstrativosRetorno,
                                  Item = retornoDemonstrativo.demonstrativoRetorno
                              },
                       epilogo = new epilogo()
                                 {
                                     hash = string.Empty
                                 }
                   }.ToXmlStringPadraoAns();
		}
	}
}
