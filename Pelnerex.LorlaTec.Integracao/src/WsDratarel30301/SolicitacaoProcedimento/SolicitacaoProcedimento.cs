using Pelnerex.LorlaTec.Dominio;
using System.Xml.Serialization;

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30301.SolicitacaoProcedimento {

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class cto_odontoSolicitacaoGuiaDadosProfissionaisResponsaveis {
    
    private string nomeProfSolicField;
    
    private string croSolicField;
    
    private dm_UF ufSolicField;
    
    private bool ufSolicFieldSpecified;
    
    private dm_CBOS cbosSolicField;
    
    private bool cbosSolicFieldSpecified;
    
    private string codigoProfExecField;
    
    private string nomeProfExecField;
    
    private string croExecField;
    
    private dm_UF ufExecField;
    
    private string cnesExecField;
    
    private string nomeProfExec2Field;
    
    private string croExec2Field;
    
    private dm_UF ufExec2Field;
    
    private bool ufExec2FieldSpecified;
    
    private dm_CBOS cbosExec2Field;
    
    /// <remarks/>
    public string nomeProfSolic {
        get {
            return this.nomeProfSolicField;
        }
        set {
            this.nomeProfSolicField = value;
        }
    }
    
    /// <remarks/>
    public string croSolic {
        get {
            return this.croSolicField;
        }
        set {
            this.croSolicField = value;
        }
    }
    
    /// <remarks/>
    public dm_UF ufSolic {
        get {
            return this.ufSolicField;
        }
        set {
            this.ufSolicField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ufSolicSpecified {
        get {
            return this.ufSolicFieldSpecified;
        }
        set {
            this.ufSolicFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public dm_CBOS cbosSolic {
        get {
            return this.cbosSolicField;
        }
        set {
            this.cbosSolicField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool cbosSolicSpecified {
        get {
            return this.cbosSolicFieldSpecified;
        }
        set {
            this.cbosSolicFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public string codigoProfExec {
        get {
            return this.codigoProfExecField;
        }
        set {
            this.codigoProfExecField = value;
        }
    }
    
    /// <remarks/>
    public string nomeProfExec {
        get {
            return this.nomeProfExecField;
        }
        set {
            this.nomeProfExecField = value;
        }
    }
    
    /// <remarks/>
    public string croExec {
        get {
            return this.croExecField;
        }
        set {
            this.croExecField = value;
        }
    }
    
    /// <remarks/>
    public dm_UF ufExec {
        get {
            return this.ufExecField;
        }
        set {
            this.ufExecField = value;
        }
    }
    
    /// <remarks/>
    public string cnesExec {
        get {
            return this.cnesExecField;
        }
        set {
            this.cnesExecField = value;
        }
    }
    
    /// <remarks/>
    public string nomeProfExec2 {
        get {
            return this.nomeProfExec2Field;
        }
        set {
            this.nomeProfExec2Field = value;
        }
    }
    
    /// <remarks/>
    public string croExec2 {
        get {
            return this.croExec2Field;
        }
        set {
            this.croExec2Field = value;
        }
    }
    
    /// <remarks/>
    public dm_UF ufExec2 {
        get {
            return this.ufExec2Field;
        }
        set {
            this.ufExec2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ufExec2Specified {
        get {
            return this.ufExec2FieldSpecified;
        }
        set {
            this.ufExec2FieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public dm_CBOS cbosExec2 {
        get {
            return this.cbosExec2Field;
        }
        set {
            this.cbosExec2Field = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class cto_odontoSolicitacaoGuiaProcedimentosSolicitados {
    
    private ct_procedimentoDados procSolicField;
    
    private cto_odontoSolicitacaoGuiaProcedimentosSolicitadosDenteRegiao denteRegiaoField;
    
    private string denteFaceField;
    
    private string qtdProcField;
    
    private decimal qtdUSField;
    
    private bool qtdUSFieldSpecified;
    
    private decimal valorProcField;
    
    private decimal valorFranquiaField;
    
    private bool valorFranquiaFieldSpecified;
    
    private dm_simNao autField;
    
    private System.DateTime dataRealizacaoField;
    
    private bool dataRealizacaoFieldSpecified;
    
    /// <remarks/>
    public ct_procedimentoDados procSolic {
        get {
            return this.procSolicField;
        }
        set {
            this.procSolicField = value;
        }
    }
    
    /// <remarks/>
    public cto_odontoSolicitacaoGuiaProcedimentosSolicitadosDenteRegiao denteRegiao {
        get {
            return this.denteRegiaoField;
        }
        set {
            this.denteRegiaoField = value;
        }
    }
    
    /// <remarks/>
    public string denteFace {
        get {
            return this.denteFaceField;
        }
        set {
            this.denteFaceField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string qtdProc {
        get {
            return this.qtdProcField;
        }
        set {
            this.qtdProcField = value;
        }
    }
    
    /// <remarks/>
    public decimal qtdUS {
        get {
            return this.qtdUSField;
        }
        set {
            this.qtdUSField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool qtdUSSpecified {
        get {
            return this.qtdUSFieldSpecified;
        }
        set {
            this.qtdUSFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public decimal valorProc {
        get {
            return this.valorProcField;
        }
        set {
            this.valorProcField = value;
        }
    }
    
    /// <remarks/>
    public decimal valorFranquia {
        get {
            return this.valorFranquiaField;
        }
        set {
            this.valorFranquiaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool valorFranquiaSpecified {
        get {
            return this.valorFranquiaFieldSpecified;
        }
        set {
            this.valorFranquiaFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public dm_simNao aut {
        get {
            return this.autField;
        }
        set {
            this.autField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataRealizacao {
        get {
            return this.dataRealizacaoField;
        }
        set {
            this.dataRealizacaoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool dataRealizacaoSpecified {
        get {
            return this.dataRealizacaoFieldSpecified;
        }
        set {
            this.dataRealizacaoFieldSpecified = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class cto_odontoSolicitacaoGuiaProcedimentosSolicitadosDenteRegiao {
    
    private object itemField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("codDente", typeof(dm_dente))]
    [System.Xml.Serialization.XmlElementAttribute("codRegiao", typeof(dm_regiao))]
    public object Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ctm_prorrogacaoSolicitacaoGuia {
    
    private string registroANSField;
    
    private string numeroGuiaPrestadorField;
    
    private string nrGuiaReferenciadaField;
    
    private ctm_prorrogacaoSolicitacaoGuiaDadosBeneficiario dadosBeneficiarioField;
    
    private ct_contratadoDados dadosContratadoSolicitanteField;
    
    private ct_contratadoProfissionalDados dadosProfissionalSolicitanteField;
    
    private ctm_prorrogacaoSolicitacaoGuiaDadosInternacao dadosInternacaoField;
    
    private ctm_prorrogacaoSolicitacaoGuiaProcedimentosAdicionais[] procedimentosAdicionaisField;
    
    private ctm_prorrogacaoSolicitacaoGuiaAnexoClinicoProrrogacao anexoClinicoProrrogacaoField;
    
    private string observacaoField;
    
    private System.DateTime dataSolicitacaoField;
    
    /// <remarks/>
    public string registroANS {
        get {
            return this.registroANSField;
        }
        set {
            this.registroANSField = value;
        }
    }
    
    /// <remarks/>
    public string numeroGuiaPrestador {
        get {
            return this.numeroGuiaPrestadorField;
        }
        set {
            this.numeroGuiaPrestadorField = value;
        }
    }
    
    /// <remarks/>
    public string nrGuiaReferenciada {
        get {
            return this.nrGuiaReferenciadaField;
        }
        set {
            this.nrGuiaReferenciadaField = value;
        }
    }
    
    /// <remarks/>
    public ctm_prorrogacaoSolicitacaoGuiaDadosBeneficiario dadosBeneficiario {
        get {
            return this.dadosBeneficiarioField;
        }
        set {
            this.dadosBeneficiarioField = value;
        }
    }
    
    /// <remarks/>
    public ct_contratadoDados dadosContratadoSolicitante {
        get {
            return this.dadosContratadoSolicitanteField;
        }
        set {
            this.dadosContratadoSolicitanteField = value;
        }
    }
    
    /// <remarks/>
    public ct_contratadoProfissionalDados dadosProfissionalSolicitante {
        get {
            return this.dadosProfissionalSolicitanteField;
        }
        set {
            this.dadosProfissionalSolicitanteField = value;
        }
    }
    
    /// <remarks/>
    public ctm_prorrogacaoSolicitacaoGuiaDadosInternacao dadosInternacao {
        get {
            return this.dadosInternacaoField;
        }
        set {
            this.dadosInternacaoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("procedimentosAdicionais")]
    public ctm_prorrogacaoSolicitacaoGuiaProcedimentosAdicionais[] procedimentosAdicionais {
        get {
            return this.procedimentosAdicionaisField;
        }
        set {
            this.procedimentosAdicionaisField = value;
        }
    }
    
    /// <remarks/>
    public ctm_prorrogacaoSolicitacaoGuiaAnexoClinicoProrrogacao anexoClinicoProrrogacao {
        get {
            return this.anexoClinicoProrrogacaoField;
        }
        set {
            this.anexoClinicoProrrogacaoField = value;
        }
    }
    
    /// <remarks/>
    public string observacao {
        get {
            return this.observacaoField;
        }
        set {
            this.observacaoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataSolicitacao {
        get {
            return this.dataSolicitacaoField;
        }
        set {
            this.dataSolicitacaoField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ctm_prorrogacaoSolicitacaoGuiaDadosBeneficiario {
    
    private string numeroCarteiraField;
    
    private string nomeBeneficiarioField;
    
    private byte[] identificadorBeneficiarioField;
    
    /// <remarks/>
    public string numeroCarteira {
        get {
            return this.numeroCarteiraField;
        }
        set {
            this.numeroCarteiraField = value;
        }
    }
    
    /// <remarks/>
    public string nomeBeneficiario {
        get {
            return this.nomeBeneficiarioField;
        }
        set {
            this.nomeBeneficiarioField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
    public byte[] identificadorBeneficiario {
        get {
            return this.identificadorBeneficiarioField;
        }
        set {
            this.identificadorBeneficiarioField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ct_contratadoProfissionalDados {
    
    private string nomeProfissionalField;
    
    private dm_conselhoProfissional conselhoProfissionalField;
    
    private string numeroConselhoProfissionalField;
    
    private dm_UF ufField;
    
    private dm_CBOS cBOSField;
    
    /// <remarks/>
    public string nomeProfissional {
        get {
            return this.nomeProfissionalField;
        }
        set {
            this.nomeProfissionalField = value;
        }
    }
    
    /// <remarks/>
    public dm_conselhoProfissional conselhoProfissional {
        get {
            return this.conselhoProfissionalField;
        }
        set {
            this.conselhoProfissionalField = value;
        }
    }
    
    /// <remarks/>
    public string numeroConselhoProfissional {
        get {
            return this.numeroConselhoProfissionalField;
        }
        set {
            this.numeroConselhoProfissionalField = value;
        }
    }
    
    /// <remarks/>
    public dm_UF UF {
        get {
            return this.ufField;
        }
        set {
            this.ufField = value;
        }
    }
    
    /// <remarks/>
    public dm_CBOS CBOS {
        get {
            return this.cBOSField;
        }
        set {
            this.cBOSField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ctm_prorrogacaoSolicitacaoGuiaDadosInternacao {
    
    private string qtDiariasAdicionaisField;
    
    private dm_tipoAcomodacao tipoAcomodacaoSolicitadaField;
    
    private bool tipoAcomodacaoSolicitadaFieldSpecified;
    
    private string indicacaoClinicaField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string qtDiariasAdicionais {
        get {
            return this.qtDiariasAdicionaisField;
        }
        set {
            this.qtDiariasAdicionaisField = value;
        }
    }
    
    /// <remarks/>
    public dm_tipoAcomodacao tipoAcomodacaoSolicitada {
        get {
            return this.tipoAcomodacaoSolicitadaField;
        }
        set {
            this.tipoAcomodacaoSolicitadaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool tipoAcomodacaoSolicitadaSpecified {
        get {
            return this.tipoAcomodacaoSolicitadaFieldSpecified;
        }
        set {
            this.tipoAcomodacaoSolicitadaFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public string indicacaoClinica {
        get {
            return this.indicacaoClinicaField;
        }
        set {
            this.indicacaoClinicaField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ctm_prorrogacaoSolicitacaoGuiaProcedimentosAdicionais {
    
    private ct_procedimentoDados procedimentoField;
    
    private string quantidadeSolicitadaField;
    
    /// <remarks/>
    public ct_procedimentoDados procedimento {
        get {
            return this.procedimentoField;
        }
        set {
            this.procedimentoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string quantidadeSolicitada {
        get {
            return this.quantidadeSolicitadaField;
        }
        set {
            this.quantidadeSolicitadaField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ctm_prorrogacaoSolicitacaoGuiaAnexoClinicoProrrogacao {
    
    private ctm_anexoSolicitacaoQuimio solicitacaoQuimioterapiaField;
    
    private ctm_anexoSolicitacaoRadio solicitacaoRadioterapiaField;
    
    private ctm_anexoSolicitacaoOPME solicitacaoOPMEField;
    
    /// <remarks/>
    public ctm_anexoSolicitacaoQuimio solicitacaoQuimioterapia {
        get {
            return this.solicitacaoQuimioterapiaField;
        }
        set {
            this.solicitacaoQuimioterapiaField = value;
        }
    }
    
    /// <remarks/>
    public ctm_anexoSolicitacaoRadio solicitacaoRadioterapia {
        get {
            return this.solicitacaoRadioterapiaField;
        }
        set {
            this.solicitacaoRadioterapiaField = value;
        }
    }
    
    /// <remarks/>
    public ctm_anexoSolicitacaoOPME solicitacaoOPME {
        get {
            return this.solicitacaoOPMEField;
        }
        set {
            this.solicitacaoOPMEField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ctm_anexoSolicitacaoQuimio {
    
    private ct_anexoCabecalho cabecalhoAnexoField;
    
    private ct_beneficiarioDados dadosBeneficiarioField;
    
    private ct_dadosComplementaresBeneficiario dadosComplementaresBeneficiarioField;
    
    private ctm_anexoSolicitante medicoSolicitanteField;
    
    private ctm_anexoSolicitacaoQuimioDiagnosticoOncologicoQuimioterapia diagnosticoOncologicoQuimioterapiaField;
    
    private ct_drogasSolicitadas[] drogasSolicitadasField;
    
    private ctm_anexoSolicitacaoQuimioTratamentosAnteriores tratamentosAnterioresField;
    
    private string numeroCiclosField;
    
    private string cicloAtualField;
    
    private string diasCicloAtualField;
    
    private string intervaloCiclosField;
    
    private string observacaoField;
    
    /// <remarks/>
    public ct_anexoCabecalho cabecalhoAnexo {
        get {
            return this.cabecalhoAnexoField;
        }
        set {
            this.cabecalhoAnexoField = value;
        }
    }
    
    /// <remarks/>
    public ct_beneficiarioDados dadosBeneficiario {
        get {
            return this.dadosBeneficiarioField;
        }
        set {
            this.dadosBeneficiarioField = value;
        }
    }
    
    /// <remarks/>
    public ct_dadosComplementaresBeneficiario dadosComplementaresBeneficiario {
        get {
            return this.dadosComplementaresBeneficiarioField;
        }
        set {
            this.dadosComplementaresBeneficiarioField = value;
        }
    }
    
    /// <remarks/>
    public ctm_anexoSolicitante medicoSolicitante {
        get {
            return this.medicoSolicitanteField;
        }
        set {
            this.medicoSolicitanteField = value;
        }
    }
    
    /// <remarks/>
    public ctm_anexoSolicitacaoQuimioDiagnosticoOncologicoQuimioterapia diagnosticoOncologicoQuimioterapia {
        get {
            return this.diagnosticoOncologicoQuimioterapiaField;
        }
        set {
            this.diagnosticoOncologicoQuimioterapiaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("drogaSolicitada", IsNullable=false)]
    public ct_drogasSolicitadas[] drogasSolicitadas {
        get {
            return this.drogasSolicitadasField;
        }
        set {
            this.drogasSolicitadasField = value;
        }
    }
    
    /// <remarks/>
    public ctm_anexoSolicitacaoQuimioTratamentosAnteriores tratamentosAnteriores {
        get {
            return this.tratamentosAnterioresField;
        }
        set {
            this.tratamentosAnterioresField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string numeroCiclos {
        get {
            return this.numeroCiclosField;
        }
        set {
            this.numeroCiclosField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string cicloAtual {
        get {
            return this.cicloAtualField;
        }
        set {
            this.cicloAtualField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string diasCicloAtual {
        get {
            return this.diasCicloAtualField;
        }
        set {
            this.diasCicloAtualField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string intervaloCiclos {
        get {
            return this.intervaloCiclosField;
        }
        set {
            this.intervaloCiclosField = value;
        }
    }
    
    /// <remarks/>
    public string observacao {
        get {
            return this.observacaoField;
        }
        set {
            this.observacaoField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ct_anexoCabecalho {
    
    private string registroANSField;
    
    private string numeroGuiaAnexoField;
    
    private string numeroGuiaReferenciadaField;
    
    private string numeroGuiaOperadoraField;
    
    private System.DateTime dataSolicitacaoField;
    
    private string senhaField;
    
    private System.DateTime dataAutorizacaoField;
    
    private bool dataAutorizacaoFieldSpecified;
    
    /// <remarks/>
    public string registroANS {
        get {
            return this.registroANSField;
        }
        set {
            this.registroANSField = value;
        }
    }
    
    /// <remarks/>
    public string numeroGuiaAnexo {
        get {
            return this.numeroGuiaAnexoField;
        }
        set {
            this.numeroGuiaAnexoField = value;
        }
    }
    
    /// <remarks/>
    public string numeroGuiaReferenciada {
        get {
            return this.numeroGuiaReferenciadaField;
        }
        set {
            this.numeroGuiaReferenciadaField = value;
        }
    }
    
    /// <remarks/>
    public string numeroGuiaOperadora {
        get {
            return this.numeroGuiaOperadoraField;
        }
        set {
            this.numeroGuiaOperadoraField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataSolicitacao {
        get {
            return this.dataSolicitacaoField;
        }
        set {
            this.dataSolicitacaoField = value;
        }
    }
    
    /// <remarks/>
    public string senha {
        get {
            return this.senhaField;
        }
        set {
            this.senhaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataAutorizacao {
        get {
            return this.dataAutorizacaoField;
        }
        set {
            this.dataAutorizacaoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool dataAutorizacaoSpecified {
        get {
            return this.dataAutorizacaoFieldSpecified;
        }
        set {
            this.dataAutorizacaoFieldSpecified = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ctm_anexoSolicitacaoQuimioDiagnosticoOncologicoQuimioterapia {
    
    private ct_diagnosticoOncologico diagQuimioField;
    
    private dm_tumor tumorField;
    
    private dm_nodulo noduloField;
    
    private dm_metastase metastaseField;
    
    private dm_tipoQuimioterapia tipoQuimioterapiaField;
    
    private string planoTerapeuticoField;
    
    /// <remarks/>
    public ct_diagnosticoOncologico diagQuimio {
        get {
            return this.diagQuimioField;
        }
        set {
            this.diagQuimioField = value;
        }
    }
    
    /// <remarks/>
    public dm_tumor tumor {
        get {
            return this.tumorField;
        }
        set {
            this.tumorField = value;
        }
    }
    
    /// <remarks/>
    public dm_nodulo nodulo {
        get {
            return this.noduloField;
        }
        set {
            this.noduloField = value;
        }
    }
    
    /// <remarks/>
    public dm_metastase metastase {
        get {
            return this.metastaseField;
        }
        set {
            this.metastaseField = value;
        }
    }
    
    /// <remarks/>
    public dm_tipoQuimioterapia tipoQuimioterapia {
        get {
            return this.tipoQuimioterapiaField;
        }
        set {
            this.tipoQuimioterapiaField = value;
        }
    }
    
    /// <remarks/>
    public string planoTerapeutico {
        get {
            return this.planoTerapeuticoField;
        }
        set {
            this.planoTerapeuticoField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ctm_anexoSolicitacaoQuimioTratamentosAnteriores {
    
    private string cirurgiaField;
    
    private System.DateTime datacirurgiaField;
    
    private bool datacirurgiaFieldSpecified;
    
    private string areaIrradiadaField;
    
    private System.DateTime dataIrradiacaoField;
    
    private bool dataIrradiacaoFieldSpecified;
    
    /// <remarks/>
    public string cirurgia {
        get {
            return this.cirurgiaField;
        }
        set {
            this.cirurgiaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime datacirurgia {
        get {
            return this.datacirurgiaField;
        }
        set {
            this.datacirurgiaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool datacirurgiaSpecified {
        get {
            return this.datacirurgiaFieldSpecified;
        }
        set {
            this.datacirurgiaFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public string areaIrradiada {
        get {
            return this.areaIrradiadaField;
        }
        set {
            this.areaIrradiadaField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dataIrradiacao {
        get {
            return this.dataIrradiacaoField;
        }
        set {
            this.dataIrradiacaoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool dataIrradiacaoSpecified {
        get {
            return this.dataIrradiacaoFieldSpecified;
        }
        set {
            this.dataIrradiacaoFieldSpecified = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ctm_anexoSolicitacaoRadio {
    
    private ct_anexoCabecalho cabecalhoAnexoField;
    
    private ct_beneficiarioDados dadosBeneficiarioField;
    
    private ct_dadosComplementaresBeneficiarioRadio dadosComplementaresBeneficiarioField;
    
    private ctm_anexoSolicitante medicoSolicitanteField;
    
    private ctm_anexoSolicitacaoRadioDiagnosticoOncologicoRadio diagnosticoOncologicoRadioField;
    
    private ctm_anexoSolicitacaoRadioTratamentosAnteriores tratamentosAnterioresField;
    
    private string numeroCamposField;
    
    private string doseCampoField;
    
    private string doseTotalField;
    
    private string nrDiasField;
    
    private System.DateTime dtPrevistaInicioField;
    
    private string observacaoField;
    
    /// <remarks/>
    public ct_anexoCabecalho cabecalhoAnexo {
        get {
            return this.cabecalhoAnexoField;
        }
        set {
            this.cabecalhoAnexoField = value;
        }
    }
    
    /// <remarks/>
    public ct_beneficiarioDados dadosBeneficiario {
        get {
            return this.dadosBeneficiarioField;
        }
        set {
            this.dadosBeneficiarioField = value;
        }
    }
    
    /// <remarks/>
    public ct_dadosComplementaresBeneficiarioRadio dadosComplementaresBeneficiario {
        get {
            return this.dadosComplementaresBeneficiarioField;
        }
        set {
            this.dadosComplementaresBeneficiarioField = value;
        }
    }
    
    /// <remarks/>
    public ctm_anexoSolicitante medicoSolicitante {
        get {
            return this.medicoSolicitanteField;
        }
        set {
            this.medicoSolicitanteField = value;
        }
    }
    
    /// <remarks/>
    public ctm_anexoSolicitacaoRadioDiagnosticoOncologicoRadio diagnosticoOncologicoRadio {
        get {
            return this.diagnosticoOncologicoRadioField;
        }
        set {
            this.diagnosticoOncologicoRadioField = value;
        }
    }
    
    /// <remarks/>
    public ctm_anexoSolicitacaoRadioTratamentosAnteriores tratamentosAnteriores {
        get {
            return this.tratamentosAnterioresField;
        }
        set {
            this.tratamentosAnterioresField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string numeroCampos {
        get {
            return this.numeroCamposField;
        }
        set {
            this.numeroCamposField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string doseCampo {
        get {
            return this.doseCampoField;
        }
        set {
            this.doseCampoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string doseTotal {
        get {
            return this.doseTotalField;
        }
        set {
            this.doseTotalField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string nrDias {
        get {
            return this.nrDiasField;
        }
        set {
            this.nrDiasField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime dtPrevistaInicio {
        get {
            return this.dtPrevistaInicioField;
        }
        set {
            this.dtPrevistaInicioField = value;
        }
    }
    
    /// <remarks/>
    public string observacao {
        get {
            return this.observacaoField;
        }
        set {
            this.observacaoField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
public class ctm_anexoSolicitacaoRadioDiagnosticoOncologicoRadio {
    
    private ct_diagnosticoOncologico diagRadioField;
    
    private dm_diagnosticoImagem diagnosticoImagemField;
    
    private bool diagnosticoImagemFieldSpecified;
    
    /// <remarks/>
    public ct_diagnosticoOncologico diagRadio {
        get {
            return this.diagRadioField;
        }
        set {
            this.diagRadioField = value;
        }
    }
    
    /// <remarks/>
    public dm_diagnosticoImagem diagnosticoImagem {
        get {
            return this.diagnosticoImagemField;
        }
        set {
            this.diagnosticoImagemField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool diagnosticoImagemSpecified {
        get {
            return this.diagnosticoImagemFieldSpecified;
        }
        set {
            this.diagnosticoImagemFieldSpecified = value;
        }
    }
}
}
