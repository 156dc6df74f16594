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
    public class ctm_autorizacaoProrrogacao
    {

        private ctm_autorizacaoServico autorizacaoDosServicosField;

        private string diariasAutorizadasField;

        private dm_tipoAcomodacao acomodacaoAutorizadaField;

        private bool acomodacaoAutorizadaFieldSpecified;

        private string justificativaOperadoraField;

        public ctm_autorizacaoServico autorizacaoDosServicos
        {
            get
            {
                return this.autorizacaoDosServicosField;
            }
            set
            {
                this.autorizacaoDosServicosField = value;
            }
        }

        [XmlElementAttribute(DataType = "integer")]
        public string diariasAutorizadas
        {
            get
            {
                return this.diariasAutorizadasField;
            }
            set
            {
                this.diariasAutorizadasField = value;
            }
        }

        public dm_tipoAcomodacao acomodacaoAutorizada
        {
            get
            {
                return this.acomodacaoAutorizadaField;
            }
            set
            {
                this.acomodacaoAutorizadaField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool acomodacaoAutorizadaSpecified
        {
            get
            {
                return this.acomodacaoAutorizadaFieldSpecified;
            }
            set
            {
                this.acomodacaoAutorizadaFieldSpecified = value;
            }
        }

        public string justificativaOperadora
        {
            get
            {
                return this.justificativaOperadoraField;
            }
            set
            {
                this.justificativaOperadoraField = value;
            }
        }
    }
}
