namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9200;
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace= "http://ptu.daldaren.coop.br/schemas/V92_00")]
public class ct_respostaConsultaDadosBeneficiario {
    
    private st_simNao identificaSolicitacaoConfirmadaField;
    
    private st_cdMensErroEspec codigoMensagemErroField;
    
    private bool codigoMensagemErroFieldSpecified;
    
    private string numeroTransacaoPrestadoraField;
    
    private string numeroTransacaoOrigemBeneficiarioField;
    
    private string numeroVersaoPTUField;
    
    private ct_respostaConsultaDadosBeneficiarioBlocoNomes[] blocoNomesField;
        
    public st_simNao identificaSolicitacaoConfirmada {
        get {
            return this.identificaSolicitacaoConfirmadaField;
        }
        set {
            this.identificaSolicitacaoConfirmadaField = value;
        }
    }
    
    public st_cdMensErroEspec codigoMensagemErro {
        get {
            return this.codigoMensagemErroField;
        }
        set {
            this.codigoMensagemErroField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool codigoMensagemErroSpecified {
        get {
            return this.codigoMensagemErroFieldSpecified;
        }
        set {
            this.codigoMensagemErroFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string numeroTransacaoPrestadora {
        get {
            return this.numeroTransacaoPrestadoraField;
        }
        set {
            this.numeroTransacaoPrestadoraField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string numeroTransacaoOrigemBeneficiario {
        get {
            return this.numeroTransacaoOrigemBeneficiarioField;
        }
        set {
            this.numeroTransacaoOrigemBeneficiarioField = value;
        }
    }
    
    public string numeroVersaoPTU {
        get {
            return this.numeroVersaoPTUField;
        }
        set {
            this.numeroVersaoPTUField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("blocoNomes")]
    public ct_respostaConsultaDadosBeneficiarioBlocoNomes[] blocoNomes {
        get {
            return this.blocoNomesField;
        }
        set {
            this.blocoNomesField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace= "http://ptu.daldaren.coop.br/schemas/V92_00")]
public class ct_respostaConsultaDadosBeneficiarioBlocoNomes {
    
    private ct_respostaConsultaDadosBeneficiarioBlocoNomesIdentificacaoBeneficiario identificacaoBeneficiarioField;
    
    private string nrIdadeField;
    
    private st_tpAcomodacao tpAcomodacaoField;
    
    private st_tpAbrangencia tipoAbrangenciaField;
    
    private string localAtendimentoField;
    
    private System.DateTime dataInclusaoDaldarenField;
    
    private System.DateTime dataExclusaoDaldarenField;
    
    private bool dataExclusaoDaldarenFieldSpecified;
    
    private string cdRedeField;
    
    private st_idPlano idPlanoField;
    
    private System.DateTime dataValidadeCarteiraField;
            
    public ct_respostaConsultaDadosBeneficiarioBlocoNomesIdentificacaoBeneficiario identificacaoBeneficiario {
        get {
            return this.identificacaoBeneficiarioField;
        }
        set {
            this.identificacaoBeneficiarioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string nrIdade {
        get {
            return this.nrIdadeField;
        }
        set {
            this.nrIdadeField = value;
        }
    }
    
    public st_tpAcomodacao tpAcomodacao {
        get {
            return this.tpAcomodacaoField;
        }
        set {
            this.tpAcomodacaoField = value;
        }
    }
    
    public st_tpAbrangencia tipoAbrangencia {
        get {
            return this.tipoAbrangenciaField;
        }
        set {
            this.tipoAbrangenciaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string localAtendimento {
        get {
            return this.localAtendimentoField;
        }
        set {
            this.localAtendimentoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataInclusaoDaldaren {
        get {
            return this.dataInclusaoDaldarenField;
        }
        set {
            this.dataInclusaoDaldarenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataExclusaoDaldaren {
        get {
            return this.dataExclusaoDaldarenField;
        }
        set {
            this.dataExclusaoDaldarenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool dataExclusaoDaldarenSpecified {
        get {
            return this.dataExclusaoDaldarenFieldSpecified;
        }
        set {
            this.dataExclusaoDaldarenFieldSpecified = value;
        }
    }
    
    public string cdRede {
        get {
            return this.cdRedeField;
        }
        set {
            this.cdRedeField = value;
        }
    }
    
    public st_idPlano idPlano {
        get {
            return this.idPlanoField;
        }
        set {
            this.idPlanoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataValidadeCarteira {
        get {
            return this.dataValidadeCarteiraField;
        }
        set {
            this.dataValidadeCarteiraField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace= "http://ptu.daldaren.coop.br/schemas/V92_00")]
public class ct_respostaConsultaDadosBeneficiarioBlocoNomesIdentificacaoBeneficiario : ct_identificacaoBeneficiario {
    
    private string nomeCompletoField;
    
    private string nomeSocialField;
    
    private System.DateTime dataNascimentoField;
    
    private st_tpSexo sexoBeneficiarioField;
    
    private bool sexoBeneficiarioFieldSpecified;
        
    public string nomeCompleto {
        get {
            return this.nomeCompletoField;
        }
        set {
            this.nomeCompletoField = value;
        }
    }
    
    public string nomeSocial {
        get {
            return this.nomeSocialField;
        }
        set {
            this.nomeSocialField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataNascimento {
        get {
            return this.dataNascimentoField;
        }
        set {
            this.dataNascimentoField = value;
        }
    }
    
    public st_tpSexo sexoBeneficiario {
        get {
            return this.sexoBeneficiarioField;
        }
        set {
            this.sexoBeneficiarioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool sexoBeneficiarioSpecified {
        get {
            return this.sexoBeneficiarioFieldSpecified;
        }
        set {
            this.sexoBeneficiarioFieldSpecified = value;
        }
    }
}
