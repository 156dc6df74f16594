namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public class ct_guiaDadosOdontoProcedimentoRealizadoGlosasProcedimento {
        
        private ct_motivoGlosa[] motivoGlosaField;
        
        private decimal valorGlosaProcedimentoField;
        
        [System.Xml.Serialization.XmlElementAttribute("motivoGlosa")]
        public ct_motivoGlosa[] motivoGlosa {
            get {
                return this.motivoGlosaField;
            }
            set {
                this.motivoGlosaField = value;
            }
        }
        
        public decimal valorGlosaProcedimento {
            get {
                return this.valorGlosaProcedimentoField;
            }
            set {
                this.valorGlosaProcedimentoField = value;
            }
        }
    }
}
