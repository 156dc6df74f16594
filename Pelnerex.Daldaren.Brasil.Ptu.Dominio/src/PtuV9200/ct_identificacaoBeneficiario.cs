using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9200 {
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public class ct_identificacaoBeneficiario {
        private string codigoDaldarenField;
        
        private string codigoIdentificacaoField;
        
        [XmlElementAttribute(DataType="integer")]
        public string codigoDaldaren {
            get {
                return this.codigoDaldarenField;
            }
            set {
                this.codigoDaldarenField = value;
            }
        }
        
        public string codigoIdentificacao {
            get {
                return this.codigoIdentificacaoField;
            }
            set {
                this.codigoIdentificacaoField = value;
            }
        }
    }
}
#pragma warning restore 1591
