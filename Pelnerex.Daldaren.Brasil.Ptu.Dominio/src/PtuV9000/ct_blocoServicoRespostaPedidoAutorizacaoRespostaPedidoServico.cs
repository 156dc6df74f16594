namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico : ct_respostaPedidoServico
    {

        private st_idAutoriz indicaAutorizacaoField;

        /// <remarks/>
        public st_idAutoriz indicaAutorizacao
        {
            get
            {
                return this.indicaAutorizacaoField;
            }
            set
            {
                this.indicaAutorizacaoField = value;
            }
        }
    }
}
