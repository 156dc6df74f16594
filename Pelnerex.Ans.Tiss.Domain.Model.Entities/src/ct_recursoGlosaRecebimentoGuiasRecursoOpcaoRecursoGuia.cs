namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public class ct_recursoGlosaRecebimentoGuiasRecursoOpcaoRecursoGuia {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("itensGuia", typeof(ct_recursoGlosaRecebimentoGuiasRecursoOpcaoRecursoGuiaItensGuia))]
        [System.Xml.Serialization.XmlElementAttribute("recursoGuia", typeof(ct_recursoGlosaRecebimentoGuiasRecursoOpcaoRecursoGuiaRecursoGuia))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
