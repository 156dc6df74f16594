using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.SolicitacaoProcedimento
{

    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class cto_autorizacaoServico
    {

        private ct_autorizacaoDados dadosAutorizacaoField;

        private string numeroCarteiraField;

        private string nomeBeneficiarioField;

        private string numeroCNSField;

        private byte[] identificadorBeneficiarioField;

        private dm_statusSolicitacao statusSolicitacaoField;

        private ct_contratadoDados prestadorAutorizadoField;

        private cto_autorizacaoServicoProcedimentosAutorizados[] procedimentosAutorizadosField;

        private ct_motivoGlosa[] motivosNegativaField;

        public ct_autorizacaoDados dadosAutorizacao
        {
            get
            {
                return this.dadosAutorizacaoField;
            }
            set
            {
                this.dadosAutorizacaoField = value;
            }
        }

        public string numeroCarteira
        {
            get
            {
                return this.numeroCarteiraField;
            }
            set
            {
                this.numeroCarteiraField = value;
            }
        }

        public string nomeBeneficiario
        {
            get
            {
                return this.nomeBeneficiarioField;
            }
            set
            {
                this.nomeBeneficiarioField = value;
            }
        }

        public string numeroCNS
        {
            get
            {
                return this.numeroCNSField;
            }
            set
            {
                this.numeroCNSField = value;
            }
        }

        [XmlElementAttribute(DataType = "base64Binary")]
        public byte[] identificadorBeneficiario
        {
            get
            {
                return this.identificadorBeneficiarioField;
            }
            set
            {
                this.identificadorBeneficiarioField = value;
            }
        }

        public dm_statusSolicitacao statusSolicitacao
        {
            get
            {
                return this.statusSolicitacaoField;
            }
            set
            {
                this.statusSolicitacaoField = value;
            }
        }

        public ct_contratadoDados prestadorAutorizado
        {
            get
            {
                return this.prestadorAutorizadoField;
            }
            set
            {
                this.prestadorAutorizadoField = value;
            }
        }

        [XmlElementAttribute("procedimentosAutorizados")]
        public cto_autorizacaoServicoProcedimentosAutorizados[] procedimentosAutorizados
        {
            get
            {
                return this.procedimentosAutorizadosField;
            }
            set
            {
                this.procedimentosAutorizadosField = value;
            }
        }

        [XmlArrayItemAttribute("motivoNegativa", IsNullable = false)]
        public ct_motivoGlosa[] motivosNegativa
        {
            get
            {
                return this.motivosNegativaField;
            }
            set
            {
                this.motivosNegativaField = value;
            }
        }
    }
}
