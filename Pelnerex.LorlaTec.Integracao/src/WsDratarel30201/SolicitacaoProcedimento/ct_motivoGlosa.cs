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
    public class ct_motivoGlosa
    {

        private dm_tipoGlosa codigoGlosaField;

        private string descricaoGlosaField;

        public dm_tipoGlosa codigoGlosa
        {
            get
            {
                return this.codigoGlosaField;
            }
            set
            {
                this.codigoGlosaField = value;
            }
        }

        public string descricaoGlosa
        {
            get
            {
                return this.descricaoGlosaField;
            }
            set
            {
                this.descricaoGlosaField = value;
            }
        }
    }
}
