namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_respostaConsultaDadosPrestadorBlocoNomesIdentificacaoPrestador : ct_identificacaoPrestador
    {
        private string nomePrestadorField;
        private st_cdEspec codigoEspecialidadeMedicaField;
        private bool codigoEspecialidadeMedicaFieldSpecified;
        private st_tpRedeMIN tpRedeMINField;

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

        public st_cdEspec codigoEspecialidadeMedica
        {
            get
            {
                return this.codigoEspecialidadeMedicaField;
            }
            set
            {
                this.codigoEspecialidadeMedicaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoEspecialidadeMedicaSpecified
        {
            get
            {
                return this.codigoEspecialidadeMedicaFieldSpecified;
            }
            set
            {
                this.codigoEspecialidadeMedicaFieldSpecified = value;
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
    }
}
