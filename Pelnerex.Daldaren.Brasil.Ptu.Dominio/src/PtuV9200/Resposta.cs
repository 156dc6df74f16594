namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9200;
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace= "http://ptu.daldaren.coop.br/schemas/V92_00")]
public class ct_respostaAuditoria {
    
    private string numeroTransacaoPrestadoraField;
    
    private string numeroTransacaoOrigemBeneficiarioField;
    
    private System.DateTime dataValidadeAutorizacaoField;
    
    private bool dataValidadeAutorizacaoFieldSpecified;
    
    private st_tpAutorizacao tpAutorizacaoField;
    
    private string numeroVersaoPTUField;
    
    private string mensagemLivreField;
    
    private ct_blocoServicoRespostaAuditoriaRespostaPedidoServico[] blocoServicoRespostaAuditoriaField;
        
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
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataValidadeAutorizacao {
        get {
            return this.dataValidadeAutorizacaoField;
        }
        set {
            this.dataValidadeAutorizacaoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool dataValidadeAutorizacaoSpecified {
        get {
            return this.dataValidadeAutorizacaoFieldSpecified;
        }
        set {
            this.dataValidadeAutorizacaoFieldSpecified = value;
        }
    }
    
    public st_tpAutorizacao tpAutorizacao {
        get {
            return this.tpAutorizacaoField;
        }
        set {
            this.tpAutorizacaoField = value;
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
    
    public string mensagemLivre {
        get {
            return this.mensagemLivreField;
        }
        set {
            this.mensagemLivreField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("respostaPedidoServico", IsNullable=false)]
    public ct_blocoServicoRespostaAuditoriaRespostaPedidoServico[] blocoServicoRespostaAuditoria {
        get {
            return this.blocoServicoRespostaAuditoriaField;
        }
        set {
            this.blocoServicoRespostaAuditoriaField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace= "http://ptu.daldaren.coop.br/schemas/V92_00")]
public class ct_blocoServicoRespostaAuditoriaRespostaPedidoServico : ct_respostaPedidoServico {
    
    private st_idAutorizAudit indicaAutorizacaoAuditoriaField;
        
    public st_idAutorizAudit indicaAutorizacaoAuditoria {
        get {
            return this.indicaAutorizacaoAuditoriaField;
        }
        set {
            this.indicaAutorizacaoAuditoriaField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace= "http://ptu.daldaren.coop.br/schemas/V92_00")]
public class ct_confirmacao {
    
    private string numeroTransacaoPrestadoraField;
    
    private string numeroTransacaoOrigemBeneficiarioField;
    
    private st_tpIdentificadorConfirmacao identificadorField;
    
    private string numeroVersaoPTUField;
    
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
    
    public st_tpIdentificadorConfirmacao identificador {
        get {
            return this.identificadorField;
        }
        set {
            this.identificadorField = value;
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
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace= "http://ptu.daldaren.coop.br/schemas/V92_00")]
public class ct_pedidoInsistencia {
    
    private string numeroTransacaoPrestadoraField;
    
    private string numeroTransacaoOrigemBeneficiarioField;
    
    private string numeroVersaoPTUField;
    
    private string mensagemLivreField;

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
    
    public string mensagemLivre {
        get {
            return this.mensagemLivreField;
        }
        set {
            this.mensagemLivreField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace= "http://ptu.daldaren.coop.br/schemas/V92_00")]
public class ct_respostaPedidoAutorizacao {
    
    private string numeroTransacaoPrestadoraField;
    
    private string numeroTransacaoOrigemBeneficiarioField;
    
    private ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiarioField;
    
    private System.DateTime dataValidadeAutorizacaoField;
    
    private bool dataValidadeAutorizacaoFieldSpecified;
    
    private st_tpAutorizacao tpAutorizacaoField;
    
    private st_tpAcomodacao tpAcomodacaoField;
    
    private string numeroVersaoPTUField;
    
    private st_tpSexo tpSexoField;
    
    private bool tpSexoFieldSpecified;
    
    private string nrIdadeField;
    
    private string observacaoField;
    
    private string complementarResp1Field;
    
    private string complementarResp2Field;
    
    private string complementarResp3Field;
    
    private ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico[] blocoServicoRespostaPedidoField;
    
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
    
    public ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiario {
        get {
            return this.identificacaoBeneficiarioField;
        }
        set {
            this.identificacaoBeneficiarioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataValidadeAutorizacao {
        get {
            return this.dataValidadeAutorizacaoField;
        }
        set {
            this.dataValidadeAutorizacaoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool dataValidadeAutorizacaoSpecified {
        get {
            return this.dataValidadeAutorizacaoFieldSpecified;
        }
        set {
            this.dataValidadeAutorizacaoFieldSpecified = value;
        }
    }
    
    public st_tpAutorizacao tpAutorizacao {
        get {
            return this.tpAutorizacaoField;
        }
        set {
            this.tpAutorizacaoField = value;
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
    
    public string numeroVersaoPTU {
        get {
            return this.numeroVersaoPTUField;
        }
        set {
            this.numeroVersaoPTUField = value;
        }
    }
    
    public st_tpSexo tpSexo {
        get {
            return this.tpSexoField;
        }
        set {
            this.tpSexoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool tpSexoSpecified {
        get {
            return this.tpSexoFieldSpecified;
        }
        set {
            this.tpSexoFieldSpecified = value;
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
    
    public string observacao {
        get {
            return this.observacaoField;
        }
        set {
            this.observacaoField = value;
        }
    }
    
    public string complementarResp1 {
        get {
            return this.complementarResp1Field;
        }
        set {
            this.complementarResp1Field = value;
        }
    }
    
    public string complementarResp2 {
        get {
            return this.complementarResp2Field;
        }
        set {
            this.complementarResp2Field = value;
        }
    }
    
    public string complementarResp3 {
        get {
            return this.complementarResp3Field;
        }
        set {
            this.complementarResp3Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("respostaPedidoServico", IsNullable=false)]
    public ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico[] blocoServicoRespostaPedido {
        get {
            return this.blocoServicoRespostaPedidoField;
        }
        set {
            this.blocoServicoRespostaPedidoField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace= "http://ptu.daldaren.coop.br/schemas/V92_00")]
public class ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario {
    
    private string nomeBeneficiarioField;
    
    private string nomeSocialField;

    public string nomeBeneficiario {
        get {
            return this.nomeBeneficiarioField;
        }
        set {
            this.nomeBeneficiarioField = value;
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
}
