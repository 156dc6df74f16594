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
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class cto_autorizacaoServicoProcedimentosAutorizados
    {

        private ct_procedimentoDados procSolicField;

        private cto_autorizacaoServicoProcedimentosAutorizadosDenteRegiao denteRegiaoField;

        private string denteFaceField;

        private string qtdProcField;

        private decimal qtdUSField;

        private bool qtdUSFieldSpecified;

        private decimal valorProcField;

        private decimal valorFranquiaField;

        private bool valorFranquiaFieldSpecified;

        private dm_simNao autField;

        public ct_procedimentoDados procSolic
        {
            get
            {
                return this.procSolicField;
            }
            set
            {
                this.procSolicField = value;
            }
        }

        public cto_autorizacaoServicoProcedimentosAutorizadosDenteRegiao denteRegiao
        {
            get
            {
                return this.denteRegiaoField;
            }
            set
            {
                this.denteRegiaoField = value;
            }
        }

        public string denteFace
        {
            get
            {
                return this.denteFaceField;
            }
            set
            {
                this.denteFaceField = value;
            }
        }

        [XmlElementAttribute(DataType = "integer")]
        public string qtdProc
        {
            get
            {
                return this.qtdProcField;
            }
            set
            {
                this.qtdProcField = value;
            }
        }

        public decimal qtdUS
        {
            get
            {
                return this.qtdUSField;
            }
            set
            {
                this.qtdUSField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool qtdUSSpecified
        {
            get
            {
                return this.qtdUSFieldSpecified;
            }
            set
            {
                this.qtdUSFieldSpecified = value;
            }
        }

        public decimal valorProc
        {
            get
            {
                return this.valorProcField;
            }
            set
            {
                this.valorProcField = value;
            }
        }

        public decimal valorFranquia
        {
            get
            {
                return this.valorFranquiaField;
            }
            set
            {
                this.valorFranquiaField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool valorFranquiaSpecified
        {
            get
            {
                return this.valorFranquiaFieldSpecified;
            }
            set
            {
                this.valorFranquiaFieldSpecified = value;
            }
        }

        public dm_simNao aut
        {
            get
            {
                return this.autField;
            }
            set
            {
                this.autField = value;
            }
        }
    }
}
