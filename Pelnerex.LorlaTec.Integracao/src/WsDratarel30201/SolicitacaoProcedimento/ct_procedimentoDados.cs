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
    public class ct_procedimentoDados
    {

        private dm_tabela codigoTabelaField;

        private string codigoProcedimentoField;

        private string descricaoProcedimentoField;

        public dm_tabela codigoTabela
        {
            get
            {
                return this.codigoTabelaField;
            }
            set
            {
                this.codigoTabelaField = value;
            }
        }

        public string codigoProcedimento
        {
            get
            {
                return this.codigoProcedimentoField;
            }
            set
            {
                this.codigoProcedimentoField = value;
            }
        }

        public string descricaoProcedimento
        {
            get
            {
                return this.descricaoProcedimentoField;
            }
            set
            {
                this.descricaoProcedimentoField = value;
            }
        }
    }
}
