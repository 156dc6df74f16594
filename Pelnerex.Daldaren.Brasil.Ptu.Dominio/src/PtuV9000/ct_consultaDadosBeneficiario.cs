using System;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    public class ct_consultaDadosBeneficiario
    {
        private string numeroTransacaoPrestadoraField;
        private string codigoDaldarenField;
        private string codigoIdentificacaoField;
        private string numeroCPFField;
        private string numeroVersaoPTUField;
        private string tokenField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora
        {
            get
            {
                return this.numeroTransacaoPrestadoraField;
            }
            set
            {
                this.numeroTransacaoPrestadoraField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldaren
        {
            get
            {
                return this.codigoDaldarenField;
            }
            set
            {
                this.codigoDaldarenField = value;
            }
        }

        /// <remarks/>
        public string codigoIdentificacao
        {
            get
            {
                return this.codigoIdentificacaoField;
            }
            set
            {
                this.codigoIdentificacaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroCPF
        {
            get
            {
                return this.numeroCPFField;
            }
            set
            {
                this.numeroCPFField = value;
            }
        }

        /// <remarks/>
        public string numeroVersaoPTU
        {
            get
            {
                return this.numeroVersaoPTUField;
            }
            set
            {
                this.numeroVersaoPTUField = value;
            }
        }

        /// <remarks/>
        public string token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }
    }
}
