namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_respostaConsultaDadosBeneficiarioBlocoNomes
    {
        private ct_respostaConsultaDadosBeneficiarioBlocoNomesIdentificacaoBeneficiario identificacaoBeneficiarioField;

        private string nomeEmpresaField;

        private string nomePlanoField;

        private st_tpAcomodacao tpAcomodacaoField;

        private st_tpAbrangencia tipoAbrangenciaField;

        private string localAtendimentoField;

        private System.DateTime dataInclusaoDaldarenField;

        private System.DateTime dataExclusaoDaldarenField;

        private bool dataExclusaoDaldarenFieldSpecified;

        private System.DateTime dataValidadeCarteiraField;

        private string numeroViaCartaoField;

        private string cdRedeField;

        private st_idPlano idPlanoField;

        public ct_respostaConsultaDadosBeneficiarioBlocoNomesIdentificacaoBeneficiario identificacaoBeneficiario
        {
            get
            {
                return this.identificacaoBeneficiarioField;
            }
            set
            {
                this.identificacaoBeneficiarioField = value;
            }
        }

        public string nomeEmpresa
        {
            get
            {
                return this.nomeEmpresaField;
            }
            set
            {
                this.nomeEmpresaField = value;
            }
        }

        public string nomePlano
        {
            get
            {
                return this.nomePlanoField;
            }
            set
            {
                this.nomePlanoField = value;
            }
        }

        public st_tpAcomodacao tpAcomodacao
        {
            get
            {
                return this.tpAcomodacaoField;
            }
            set
            {
                this.tpAcomodacaoField = value;
            }
        }

        public st_tpAbrangencia tipoAbrangencia
        {
            get
            {
                return this.tipoAbrangenciaField;
            }
            set
            {
                this.tipoAbrangenciaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string localAtendimento
        {
            get
            {
                return this.localAtendimentoField;
            }
            set
            {
                this.localAtendimentoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataInclusaoDaldaren
        {
            get
            {
                return this.dataInclusaoDaldarenField;
            }
            set
            {
                this.dataInclusaoDaldarenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataExclusaoDaldaren
        {
            get
            {
                return this.dataExclusaoDaldarenField;
            }
            set
            {
                this.dataExclusaoDaldarenField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataExclusaoDaldarenSpecified
        {
            get
            {
                return this.dataExclusaoDaldarenFieldSpecified;
            }
            set
            {
                this.dataExclusaoDaldarenFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataValidadeCarteira
        {
            get
            {
                return this.dataValidadeCarteiraField;
            }
            set
            {
                this.dataValidadeCarteiraField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroViaCartao
        {
            get
            {
                return this.numeroViaCartaoField;
            }
            set
            {
                this.numeroViaCartaoField = value;
            }
        }

        public string cdRede
        {
            get
            {
                return this.cdRedeField;
            }
            set
            {
                this.cdRedeField = value;
            }
        }

        public st_idPlano idPlano
        {
            get
            {
                return this.idPlanoField;
            }
            set
            {
                this.idPlanoField = value;
            }
        }
    }
}
