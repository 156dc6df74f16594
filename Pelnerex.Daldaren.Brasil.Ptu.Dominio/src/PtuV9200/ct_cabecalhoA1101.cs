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
    public class ct_cabecalhoA1101 {
        private st_cdTrans codigoTransacaoField;
        
        public st_cdTrans codigoTransacao {
            get {
                return this.codigoTransacaoField;
            }
            set {
                this.codigoTransacaoField = value;
            }
        }
    }
}
#pragma warning restore 1591
