using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("solicitacaoDemonstrativoRetornoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class solicitacaoDemonstrativoRetornoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_demonstrativoSolicitacao solicitacaoDemonstrativoRetornoField;
        
        private string hashField;
        
        private Signature signatureField;
        
        public solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(string contratadoNome, string contratadoCodigoNaOperadora, 
            string convenioRegistroAns, string numeroProtocolo)
        {
            solicitacaoDemonstrativoRetornoWS ret = new solicitacaoDemonstrativoRetornoWS();
            ret.cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1", contratadoCodigoNaOperadora, 
                                   convenioRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora);

            ret.solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao()
            {
                Item = new ct_demonstrativoSolicitacaoDemonstrativoAnalise()
                {
                    dadosPrestador = new ct_contratadoDados()
                    {
                        Item = contratadoCodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoNome
                    }, 
                    dataSolicitacao = DateTime.Now,
                    protocolos = new string[] {
                        numeroProtocolo
                    }
                }
            };


            return ret;
        }

        public cabecalhoTransacao cabecalho {
            get {
                return this.cabecalhoField;
            }
            set {
                this.cabecalhoField = value;
            }
        }
        
        public ct_demonstrativoSolicitacao solicitacaoDemonstrativoRetorno {
            get {
                return this.solicitacaoDemonstrativoRetornoField;
            }
            set {
                this.solicitacaoDemonstrativoRetornoField = value;
            }
        }
        
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
        
        public Signature Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
            }
        }
    }

    public partial class protocoloSolicitacaoStatus
    {
        public ct_contratadoDados dadosPrestador { get; set; }

        public string numeroLote { get; set; }
    }

}
