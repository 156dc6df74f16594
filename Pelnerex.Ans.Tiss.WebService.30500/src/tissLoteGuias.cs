namespace Pelnerex.Ans.Tiss.WebService._30500
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Linq;
    using System.Threading;
    using System.IO;
    using System.Configuration;
    using System.Web.Services;
    using Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500;
    using Pelnerex.Ans.Tiss.WebService.Integration.Entities;
    using Pelnerex.Ans.Tiss.WebService.Helpers;
    using Fenbetec.Dominio.Extensoes;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30500")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissLoteGuias_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30500")]
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoExecutadoOdonto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoExecutado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    public class tissLoteGuias : System.Web.Services.WebService {
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public protocoloRecebimentoWS tissLoteGuias_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] loteGuiasWS loteGuiasWS) {
            if (loteGuiasWS.loteGuias.guiasTISS.Items[0] is ctm_consultaGuia)
            {
                var guias = loteGuiasWS.loteGuias.guiasTISS.Items.Cast<ctm_consultaGuia>().ToList();
                var separator = ConfigurationManager.AppSettings["CsvSeparator"];
                var prestador = loteGuiasWS.cabecalho.origem.Item as cabecalhoTransacaoOrigemIdentificacaoPrestador;
                var filename = $"{loteGuiasWS.cabecalho.identificacaoTransacao.tipoTransacao}-{prestador?.Item}-{loteGuiasWS.cabecalho.identificacaoTransacao.sequencialTransacao}.txt";
                if (filename.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    throw new ArgumentException("Transaction header contains characters not allowed in a file name.");
                }

                var pathRequest = ConfigurationManager.AppSettings["ReqTxt"];
                var pathReturn = ConfigurationManager.AppSettings["RetTxt"];

                ct_motivoGlosa glosa = null;
                ct_protocoloRecebimento protocolo = null;
                foreach (var ctm_ConsultaGuia in guias)
                {
                    RequisicaoConsulta requisicaoConsulta = new RequisicaoConsulta(ctm_ConsultaGuia);
                    var txt = CsvHelper.ToCsv(requisicaoConsulta, separator: separator);

                    using (var sw = new StreamWriter(Path.Combine(pathRequest, filename)))
                    {
                        sw.Write(txt);
                    }

                    var exists = false;
                    int sleepCount = 0;
                    while (!exists)
                    {
                        sleepCount++;
                        if (sleepCount > 60)
                        {
                            throw new TimeoutException();
                        }

                        Thread.Sleep(TimeSpan.FromSeconds(1));
                        exists = File.Exists(Path.Combine(pathReturn, filename));
                    }

                    string txtRetorno;
                    using (var sr = new StreamReader(Path.Combine(pathReturn, filename)))
                    {
                        txtRetorno = sr.ReadToEnd();
                    }
                    File.Delete(Path.Combine(pathReturn, filename));
                    var retorno = new RetornoSpSadt(txtRetorno, separator);

                    if (retorno.Status == "1" || !string.IsNullOrWhiteSpace(retorno.CodigoGlosa))
                    {
                        if (!Enum.TryParse("Item" + retorno.CodigoGlosa, out dm_tipoGlosa codigoGlosa))
                        {
                            codigoGlosa = dm_tipoGlosa.Item;
                        }
                        glosa = new ct_motivoGlosa()
                        {
                            codigoGlosa = codigoGlosa,
                            descricaoGlosa = retorno.CodigoGlosa + " " + retorno.DescricaoGlosa?.RemoverAcentos()
                        };
                        break;
                    }
                    else
                    {
                        protocolo = new ct_protocoloRecebimento()
                        {
                            dadosPrestador = new ct_contratadoDados()
                            {
                                ItemElementName = ctm_ConsultaGuia.contratadoExecutante.ItemElementName,
                                Item = ctm_ConsultaGuia?.contratadoExecutante.Item,
                                nomeContratado = ctm_ConsultaGuia.contratadoExecutante.nomeContratado
                            },
                            dataEnvioLote = ctm_ConsultaGuia.dadosAtendimento.dataAtendimento,
                            detalheProtocolo = new ct_protocoloDetalhe()
                            {
                                numeroProtocolo = retorno.NumeroGuiaOperadora,
                                dadosGuiasProtocolo = new ct_protocoloDetalheDadosGuiasProtocolo()
                                {
                                    Items = (protocolo?.detalheProtocolo.dadosGuiasProtocolo.Items ?? new object[0]).Concat(new ct_guiaDados[]
                                {
                                    new ct_guiaDados()
                                    {
                                        dadosBeneficiario = ctm_ConsultaGuia.dadosBeneficiario,
                                        dataRealizacao = ctm_ConsultaGuia.dadosAtendimento.dataAtendimento,
                                        dataRealizacaoSpecified = true,
                                        numeroGuiaOperadora = retorno.NumeroGuiaOperadora,
                                        numeroGuiaPrestador = ctm_ConsultaGuia.cabecalhoConsulta.numeroGuiaPrestador
                                    }
                                }).ToArray()
                                }
                            }
                        };
                    }
                }
                var protocoloRecebimento = new protocoloRecebimentoWS()
                {
                    cabecalho = new cabecalhoTransacao() {
                        identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao()
                        {
                            tipoTransacao = loteGuiasWS.cabecalho.identificacaoTransacao.tipoTransacao,
                            sequencialTransacao = loteGuiasWS.cabecalho.identificacaoTransacao.sequencialTransacao,
                            dataRegistroTransacao = loteGuiasWS.cabecalho.identificacaoTransacao.dataRegistroTransacao,
                            horaRegistroTransacao = loteGuiasWS.cabecalho.identificacaoTransacao.horaRegistroTransacao
                        },
                        origem = new cabecalhoTransacaoOrigem()
                        {
                            Item = loteGuiasWS.cabecalho.destino.Item
                        },
                        destino = new cabecalhoTransacaoDestino()
                        {
                            Item = new ct_prestadorIdentificacao() { Item = prestador?.Item, ItemElementName = (prestador?.ItemElementName).GetValueOrDefault() }
                        },
                        Padrao = loteGuiasWS.cabecalho.Padrao
                    },
                    recebimentoLote = new ct_recebimentoLote()
                };

                if (glosa != null)
                {
                    protocoloRecebimento.recebimentoLote.Item = glosa;
                }
                else
                {
                    protocoloRecebimento.recebimentoLote.Item = protocolo;
                }

                return protocoloRecebimento;
            }

            throw new NotSupportedException();
        }
    }
}
