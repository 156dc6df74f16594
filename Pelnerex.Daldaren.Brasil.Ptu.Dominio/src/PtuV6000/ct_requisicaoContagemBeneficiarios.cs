namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_requisicaoContagemBeneficiarios
    {

        private ct_dataReferencia dataReferenciaField;

        private string numeroVersaoPTUField;

        /// <remarks/>
        public ct_dataReferencia dataReferencia
        {
            get
            {
                return this.dataReferenciaField;
            }
            set
            {
                this.dataReferenciaField = value;
            }
        }

        /// <remarks/>
        public string numeroVersaoPTU
        {
            get
            {
                return this.numeroVersaoPTUField;
            }
            set
            {
                this.numeroVersaoPTUField = value;
            }
        }
    }
}
