namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
    public partial class ct_respostaRequisicaoContagemBeneficiariosNumeroBeneficiariosAtivos
    {

        private ct_respostaRequisicaoContagemBeneficiariosNumeroBeneficiariosAtivosCustoOperacional custoOperacionalField;

        private ct_respostaRequisicaoContagemBeneficiariosNumeroBeneficiariosAtivosPrePagamento prePagamentoField;

        /// <remarks/>
        public ct_respostaRequisicaoContagemBeneficiariosNumeroBeneficiariosAtivosCustoOperacional custoOperacional
        {
            get
            {
                return this.custoOperacionalField;
            }
            set
            {
                this.custoOperacionalField = value;
            }
        }

        /// <remarks/>
        public ct_respostaRequisicaoContagemBeneficiariosNumeroBeneficiariosAtivosPrePagamento prePagamento
        {
            get
            {
                return this.prePagamentoField;
            }
            set
            {
                this.prePagamentoField = value;
            }
        }
    }
}
