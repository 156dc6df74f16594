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
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30500")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissSolicitacaoProcedimento_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30500")]
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ctm_solicitacaoLote))]
    public class tissSolicitacaoProcedimento : System.Web.Services.WebService {
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("autorizacaoProcedimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public autorizacaoProcedimentoWS tissSolicitacaoProcedimento_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoProcedimentoWS solicitacaoProcedimentoWS) {
            var spsadtSolicitacaoGuia = solicitacaoProcedimentoWS.solicitacaoProcedimento.Item as ctm_spsadtSolicitacaoGuia;

            RequisicaoSpSadt requisicaoSpSadt = new RequisicaoSpSadt(spsadtSolicitacaoGuia);
            var separator = ConfigurationManager.AppSettings["CsvSeparator"];
            var txt = CsvHelper.ToCsv(requisicaoSpSadt, separator: separator);
            var prestador = solicitacaoProcedimentoWS.cabecalho.origem.Item as cabecalhoTransacaoOrigemIdentificacaoPrestador;
            var filename = $"{solicitacaoProcedimentoWS.cabecalho.identificacaoTransacao.tipoTransacao}-{prestador?.Item}-{solicitacaoProcedimentoWS.cabecalho.identificacaoTransacao.sequencialTransacao}.txt";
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

            ct_motivoGlosa[] glosas = null;

            ct_autorizacaoDados autorizacaoDados;

            dm_statusSolicitacao statusSolicitacao;

            if (retorno.Status == "1" || !string.IsNullOrWhiteSpace(retorno.CodigoGlosa))
            {
                statusSolicitacao=dm_statusSolicitacao.Item3;
                autorizacaoDados = new ct_autorizacaoDados
                {
                    numeroGuiaPrestador = null,
                    numeroGuiaOperadora = null,
                    dataAutorizacaoSpecified = false ,
                    senha = null,
                    dataValidadeSenhaSpecified = false
                };

                if (!Enum.TryParse("Item" + retorno.CodigoGlosa, out dm_tipoGlosa codigoGlosa))
                {
                    codigoGlosa = dm_tipoGlosa.Item;
                }
                glosas = new[]
                {
                    new ct_motivoGlosa()
                    {
                        codigoGlosa=codigoGlosa,
                        descricaoGlosa=retorno.CodigoGlosa + " " + retorno.DescricaoGlosa.RemoverAcentos()
                    }
                };
            }
            else
            {
                statusSolicitacao=dm_statusSolicitacao.Item1;
                autorizacaoDados = new ct_autorizacaoDados()
                {
                    numeroGuiaPrestador = retorno.NumeroGuiaPrestador,
                    numeroGuiaOperadora = retorno.NumeroGuiaOperadora,
                    dataAutorizacao = DateTime.Now,
                    dataAutorizacaoSpecified = true,
                    senha = retorno.NumeroGuiaOperadora,
                    dataValidadeSenha = DateTime.Now.AddDays(90),
                    dataValidadeSenhaSpecified = true
                };

            }

            return new autorizacaoProcedimentoWS()
            {
                cabecalho = new cabecalhoTransacao()
                {
                    identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao()
                    {
                        tipoTransacao = solicitacaoProcedimentoWS.cabecalho.identificacaoTransacao.tipoTransacao,
                        sequencialTransacao = solicitacaoProcedimentoWS.cabecalho.identificacaoTransacao.sequencialTransacao,
                        dataRegistroTransacao = solicitacaoProcedimentoWS.cabecalho.identificacaoTransacao.dataRegistroTransacao,
                        horaRegistroTransacao = solicitacaoProcedimentoWS.cabecalho.identificacaoTransacao.horaRegistroTransacao
                    },
                    origem = new cabecalhoTransacaoOrigem()
                    {
                        Item = solicitacaoProcedimentoWS.cabecalho.destino.Item
                    },
                    destino = new cabecalhoTransacaoDestino()
                    {
                        Item = new ct_prestadorIdentificacao() { Item = prestador?.Item, ItemElementName = (prestador?.ItemElementName).GetValueOrDefault() }
                    },
                    Padrao = solicitacaoProcedimentoWS.cabecalho.Padrao
                },
                autorizacaoProcedimento = new ct_situacaoAutorizacao()
                {
                    Item = new ctm_autorizacaoServico()
                    {
                        dadosAutorizacao = autorizacaoDados,
                        tipoEtapaAutorizacao = dm_etapasAutorizacao.Item1,
                        dadosBeneficiario = spsadtSolicitacaoGuia?.dadosBeneficiario,
                        statusSolicitacao = statusSolicitacao,
                        servicosAutorizados = new[]
                        {
                            new ct_procedimentoAutorizado()
                            {
                                sequencialItem="1",
                                procedimento = spsadtSolicitacaoGuia?.procedimentosSolicitados.FirstOrDefault()?.procedimento,
                                quantidadeSolicitada = spsadtSolicitacaoGuia?.procedimentosSolicitados.FirstOrDefault()?.quantidadeSolicitada,
                                quantidadeAutorizada = retorno.QuantidadeAutorizada,
                                motivosNegativa = glosas
                            }
                        }
                    }
                }
            };
        }
    }
}
