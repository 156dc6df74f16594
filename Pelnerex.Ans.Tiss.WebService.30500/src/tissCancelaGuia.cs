namespace Pelnerex.Ans.Tiss.WebService._30500
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Threading;
    using System.IO;
    using System.Configuration;
    using System.Web.Services;
    using Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500;
    using Pelnerex.Ans.Tiss.WebService.Integration.Entities;
    using Pelnerex.Ans.Tiss.WebService.Helpers;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissCancelaGuia_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30400")]
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    public class tissCancelaGuia : System.Web.Services.WebService {
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("reciboCancelaGuiaWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public reciboCancelaGuiaWS tissCancelaGuia_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] cancelaGuiaWS cancelaGuiaWS) {
            RequisicaoSpSadt requisicaoSpSadt = new RequisicaoSpSadt(cancelaGuiaWS.cancelaGuia);
            var separator = ConfigurationManager.AppSettings["CsvSeparator"];
            var txt = CsvHelper.ToCsv(requisicaoSpSadt, separator: separator);
            var prestador = cancelaGuiaWS.cabecalho.origem.Item as cabecalhoTransacaoOrigemIdentificacaoPrestador;
            var filename = $"{cancelaGuiaWS.cabecalho.identificacaoTransacao.tipoTransacao}-{prestador?.Item}-{cancelaGuiaWS.cabecalho.identificacaoTransacao.sequencialTransacao}.txt";
            if (filename.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("Transaction header contains characters not allowed in a file name.");
            }

            var pathRequest = ConfigurationManager.AppSettings["ReqTxt"];

            using (var sw = new StreamWriter(Path.Combine(pathRequest, filename)))
            {
                sw.Write(txt);
            }

            var pathReturn = ConfigurationManager.AppSettings["RetTxt"];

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

            return new reciboCancelaGuiaWS()
            {
                
                cabecalho = new cabecalhoTransacao()
                {
                    identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao()
                    {
                        tipoTransacao = cancelaGuiaWS.cabecalho.identificacaoTransacao.tipoTransacao,
                        sequencialTransacao = cancelaGuiaWS.cabecalho.identificacaoTransacao.sequencialTransacao,
                        dataRegistroTransacao = cancelaGuiaWS.cabecalho.identificacaoTransacao.dataRegistroTransacao,
                        horaRegistroTransacao = cancelaGuiaWS.cabecalho.identificacaoTransacao.horaRegistroTransacao
                    },
                    origem = new cabecalhoTransacaoOrigem()
                    {
                        Item = cancelaGuiaWS.cabecalho.destino.Item
                    },
                    destino = new cabecalhoTransacaoDestino()
                    {
                        Item = new ct_prestadorIdentificacao() { Item = prestador?.Item, ItemElementName = (prestador?.ItemElementName).GetValueOrDefault() }
                    },
                    Padrao = cancelaGuiaWS.cabecalho.Padrao
                },
                reciboCancelaGuia = new ct_reciboCancelaGuia() {
                    Item = new ct_guiaCancelamentoRecibo()
                    {
                        dadosPrestador = cancelaGuiaWS.cancelaGuia.dadosPrestador,
                        guiasCanceladas = new []
                        {
                            new ct_guiaCancelamentoReciboDadosGuia()
                            {
                                numeroGuiaPrestador = retorno.NumeroGuiaPrestador,
                                statusCancelamento=dm_statusCancelamento.Item1,
                                tipoGuia = dm_tipoGuia.Item1
                            }
                        },
                        registroANS = cancelaGuiaWS.cabecalho.destino.Item.ToString()
                    }
                }
            };
        }
    }
}
