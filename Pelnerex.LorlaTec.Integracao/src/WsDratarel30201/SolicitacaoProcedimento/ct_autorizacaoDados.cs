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
    public class ct_autorizacaoDados
    {

        private string numeroGuiaPrestadorField;

        private string numeroGuiaOperadoraField;

        private System.DateTime dataAutorizacaoField;

        private bool dataAutorizacaoFieldSpecified;

        private string senhaField;

        private System.DateTime dataValidadeSenhaField;

        private bool dataValidadeSenhaFieldSpecified;

        public string numeroGuiaPrestador
        {
            get
            {
                return this.numeroGuiaPrestadorField;
            }
            set
            {
                this.numeroGuiaPrestadorField = value;
            }
        }

        public string numeroGuiaOperadora
        {
            get
            {
                return this.numeroGuiaOperadoraField;
            }
            set
            {
                this.numeroGuiaOperadoraField = value;
            }
        }

        [XmlElementAttribute(DataType = "date")]
        public System.DateTime dataAutorizacao
        {
            get
            {
                return this.dataAutorizacaoField;
            }
            set
            {
                this.dataAutorizacaoField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool dataAutorizacaoSpecified
        {
            get
            {
                return this.dataAutorizacaoFieldSpecified;
            }
            set
            {
                this.dataAutorizacaoFieldSpecified = value;
            }
        }

        public string senha
        {
            get
            {
                return this.senhaField;
            }
            set
            {
                this.senhaField = value;
            }
        }

        [XmlElementAttribute(DataType = "date")]
        public System.DateTime dataValidadeSenha
        {
            get
            {
                return this.dataValidadeSenhaField;
            }
            set
            {
                this.dataValidadeSenhaField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool dataValidadeSenhaSpecified
        {
            get
            {
                return this.dataValidadeSenhaFieldSpecified;
            }
            set
            {
                this.dataValidadeSenhaFieldSpecified = value;
            }
        }
    }
}
