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
    public class ct_consultaDadosPrestador
    {
        private string numeroTransacaoPrestadoraField;
        private string nomePrestadorField;
        private string cnpjCpfPrestadorField;
        private ct_consultaDadosPrestadorCt_conselhoProfissional ct_conselhoProfissionalField;
        private string numeroVersaoPTUField;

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
        public string nomePrestador
        {
            get
            {
                return this.nomePrestadorField;
            }
            set
            {
                this.nomePrestadorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cnpjCpfPrestador
        {
            get
            {
                return this.cnpjCpfPrestadorField;
            }
            set
            {
                this.cnpjCpfPrestadorField = value;
            }
        }

        /// <remarks/>
        public ct_consultaDadosPrestadorCt_conselhoProfissional ct_conselhoProfissional
        {
            get
            {
                return this.ct_conselhoProfissionalField;
            }
            set
            {
                this.ct_conselhoProfissionalField = value;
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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    public class ct_consultaDadosPrestadorCt_conselhoProfissional
    {
        private st_siglaConselho siglaConselhoField;
        private string numeroConselhoField;
        private st_unidadeFederativa unidadeFederativaField;

        /// <remarks/>
        public st_siglaConselho siglaConselho
        {
            get
            {
                return this.siglaConselhoField;
            }
            set
            {
                this.siglaConselhoField = value;
            }
        }

        /// <remarks/>
        public string numeroConselho
        {
            get
            {
                return this.numeroConselhoField;
            }
            set
            {
                this.numeroConselhoField = value;
            }
        }

        /// <remarks/>
        public st_unidadeFederativa unidadeFederativa
        {
            get
            {
                return this.unidadeFederativaField;
            }
            set
            {
                this.unidadeFederativaField = value;
            }
        }
    }
}
