namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
    public partial class ct_pedidoAutorizacaoPrestador : ct_identificacaoPrestador
    {

        private string nomePrestadorField;

        private st_tpRedeMIN tpRedeMINField;

        private bool tpRedeMINFieldSpecified;

        public string nomePrestador
        {
            get
            {
                return this.nomePrestadorField;
            }
            set
            {
                this.nomePrestadorField = value;
            }
        }

        public st_tpRedeMIN tpRedeMIN
        {
            get
            {
                return this.tpRedeMINField;
            }
            set
            {
                this.tpRedeMINField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpRedeMINSpecified
        {
            get
            {
                return this.tpRedeMINFieldSpecified;
            }
            set
            {
                this.tpRedeMINFieldSpecified = value;
            }
        }
    }    
}
