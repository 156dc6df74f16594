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
    public class cto_autorizacaoServicoProcedimentosAutorizadosDenteRegiao
    {

        private object itemField;
        
        [XmlElementAttribute("codDente", typeof(dm_dente))]
        [XmlElementAttribute("codRegiao", typeof(dm_regiao))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }
}
