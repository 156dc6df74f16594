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
    public class ct_cabecalhoTransacao {
        private st_cdTrans codigoTransacaoField;
        
        private string codigoDaldarenPrestadoraField;
        
        private string codigoDaldarenOrigemBeneficiarioField;
        
        public st_cdTrans codigoTransacao {
            get {
                return this.codigoTransacaoField;
            }
            set {
                this.codigoTransacaoField = value;
            }
        }
        
        [XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenPrestadora {
            get {
                return this.codigoDaldarenPrestadoraField;
            }
            set {
                this.codigoDaldarenPrestadoraField = value;
            }
        }
        
        [XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenOrigemBeneficiario {
            get {
                return this.codigoDaldarenOrigemBeneficiarioField;
            }
            set {
                this.codigoDaldarenOrigemBeneficiarioField = value;
            }
        }
    }
}
#pragma warning restore 1591
