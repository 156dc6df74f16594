using System;
using System.Diagnostics;
using System.Xml.Serialization;
using Pelnerex.LorlaTec.Integracao;

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30301.SolicitacaoProcedimento
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace=@"http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ctm_anexoSolicitacaoRadioTratamentosAnteriores {
        
        private string cirurgiaField;
        
        private System.DateTime datacirurgiaField;
        
        private bool datacirurgiaFieldSpecified;
        
        private string quimioterapiaField;
        
        private System.DateTime dataQuimioterapiaField;
        
        private bool dataQuimioterapiaFieldSpecified;
        
        public string cirurgia {
            get {
                return this.cirurgiaField;
            }
            set {
                this.cirurgiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime datacirurgia {
            get {
                return this.datacirurgiaField;
            }
            set {
                this.datacirurgiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datacirurgiaSpecified {
            get {
                return this.datacirurgiaFieldSpecified;
            }
            set {
                this.datacirurgiaFieldSpecified = value;
            }
        }
        
        public string quimioterapia {
            get {
                return this.quimioterapiaField;
            }
            set {
                this.quimioterapiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataQuimioterapia {
            get {
                return this.dataQuimioterapiaField;
            }
            set {
                this.dataQuimioterapiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataQuimioterapiaSpecified {
            get {
                return this.dataQuimioterapiaFieldSpecified;
            }
            set {
                this.dataQuimioterapiaFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ctm_anexoSolicitacaoOPME {
        
        private ct_anexoCabecalho cabecalhoAnexoField;
        
        private ct_beneficiarioDados dadosBeneficiarioField;
        
        private ctm_anexoSolicitante profissionalSolicitanteField;
        
        private string justificativaTecnicaField;
        
        private string especificacaoMaterialField;
        
        private ctm_anexoSolicitacaoOPMEOpmeSolicitada[] opmeSolicitadasField;
        
        private string observacaoField;
        
        public ct_anexoCabecalho cabecalhoAnexo {
            get {
                return this.cabecalhoAnexoField;
            }
            set {
                this.cabecalhoAnexoField = value;
            }
        }
        
        public ct_beneficiarioDados dadosBeneficiario {
            get {
                return this.dadosBeneficiarioField;
            }
            set {
                this.dadosBeneficiarioField = value;
            }
        }
        
        public ctm_anexoSolicitante profissionalSolicitante {
            get {
                return this.profissionalSolicitanteField;
            }
            set {
                this.profissionalSolicitanteField = value;
            }
        }
        
        public string justificativaTecnica {
            get {
                return this.justificativaTecnicaField;
            }
            set {
                this.justificativaTecnicaField = value;
            }
        }
        
        public string especificacaoMaterial {
            get {
                return this.especificacaoMaterialField;
            }
            set {
                this.especificacaoMaterialField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("opmeSolicitada", IsNullable=false)]
        public ctm_anexoSolicitacaoOPMEOpmeSolicitada[] opmeSolicitadas {
            get {
                return this.opmeSolicitadasField;
            }
            set {
                this.opmeSolicitadasField = value;
            }
        }
        
        public string Observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace=@"http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ctm_anexoSolicitacaoOPMEOpmeSolicitada {
        
        private ct_procedimentoDados identificacaoOPMEField;
        
        private dm_opcaoFabricante opcaoFabricanteField;
        
        private string quantidadeSolicitadaField;
        
        private decimal valorSolicitadoField;
        
        private bool valorSolicitadoFieldSpecified;
        
        private string registroANVISAField;
        
        private string codigoRefFabricanteField;
        
        private string autorizacaoFuncionamentoField;
        
        public ct_procedimentoDados identificacaoOPME {
            get {
                return this.identificacaoOPMEField;
            }
            set {
                this.identificacaoOPMEField = value;
            }
        }
        
        public dm_opcaoFabricante opcaoFabricante {
            get {
                return this.opcaoFabricanteField;
            }
            set {
                this.opcaoFabricanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string quantidadeSolicitada {
            get {
                return this.quantidadeSolicitadaField;
            }
            set {
                this.quantidadeSolicitadaField = value;
            }
        }
        
        public decimal valorSolicitado {
            get {
                return this.valorSolicitadoField;
            }
            set {
                this.valorSolicitadoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorSolicitadoSpecified {
            get {
                return this.valorSolicitadoFieldSpecified;
            }
            set {
                this.valorSolicitadoFieldSpecified = value;
            }
        }
        
        public string registroANVISA {
            get {
                return this.registroANVISAField;
            }
            set {
                this.registroANVISAField = value;
            }
        }
        
        public string codigoRefFabricante {
            get {
                return this.codigoRefFabricanteField;
            }
            set {
                this.codigoRefFabricanteField = value;
            }
        }
        
        public string autorizacaoFuncionamento {
            get {
                return this.autorizacaoFuncionamentoField;
            }
            set {
                this.autorizacaoFuncionamentoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ctm_internacaoSolicitacaoGuia {
        
        private string registroANSField;
        
        private string numeroGuiaPrestadorField;
        
        private ct_beneficiarioDados dadosBeneficiarioField;
        
        private ctm_internacaoSolicitacaoGuiaIdentificacaoSolicitante identificacaoSolicitanteField;
        
        private ctm_internacaoSolicitacaoGuiaDadosHospitalSolicitado dadosHospitalSolicitadoField;
        
        private ctm_internacaoSolicitacaoGuiaDadosInternacao dadosInternacaoField;
        
        private ctm_internacaoSolicitacaoGuiaHipotesesDiagnosticas hipotesesDiagnosticasField;
        
        private ctm_internacaoSolicitacaoGuiaProcedimentosSolicitados[] procedimentosSolicitadosField;
        
        private System.DateTime dataSolicitacaoField;
        
        private string observacaoField;
        
        private ctm_internacaoSolicitacaoGuiaAnexoClinico anexoClinicoField;
        
        public string registroANS {
            get {
                return this.registroANSField;
            }
            set {
                this.registroANSField = value;
            }
        }
        
        public string numeroGuiaPrestador {
            get {
                return this.numeroGuiaPrestadorField;
            }
            set {
                this.numeroGuiaPrestadorField = value;
            }
        }
        
        public ct_beneficiarioDados dadosBeneficiario {
            get {
                return this.dadosBeneficiarioField;
            }
            set {
                this.dadosBeneficiarioField = value;
            }
        }
        
        public ctm_internacaoSolicitacaoGuiaIdentificacaoSolicitante identificacaoSolicitante {
            get {
                return this.identificacaoSolicitanteField;
            }
            set {
                this.identificacaoSolicitanteField = value;
            }
        }
        
        public ctm_internacaoSolicitacaoGuiaDadosHospitalSolicitado dadosHospitalSolicitado {
            get {
                return this.dadosHospitalSolicitadoField;
            }
            set {
                this.dadosHospitalSolicitadoField = value;
            }
        }
        
        public ctm_internacaoSolicitacaoGuiaDadosInternacao dadosInternacao {
            get {
                return this.dadosInternacaoField;
            }
            set {
                this.dadosInternacaoField = value;
            }
        }
        
        public ctm_internacaoSolicitacaoGuiaHipotesesDiagnosticas hipotesesDiagnosticas {
            get {
                return this.hipotesesDiagnosticasField;
            }
            set {
                this.hipotesesDiagnosticasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("procedimentosSolicitados")]
        public ctm_internacaoSolicitacaoGuiaProcedimentosSolicitados[] procedimentosSolicitados {
            get {
                return this.procedimentosSolicitadosField;
            }
            set {
                this.procedimentosSolicitadosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataSolicitacao {
            get {
                return this.dataSolicitacaoField;
            }
            set {
                this.dataSolicitacaoField = value;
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
        
        public ctm_internacaoSolicitacaoGuiaAnexoClinico anexoClinico {
            get {
                return this.anexoClinicoField;
            }
            set {
                this.anexoClinicoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace=@"http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ctm_internacaoSolicitacaoGuiaIdentificacaoSolicitante {
        
        private ct_contratadoDados dadosDoContratadoField;
        
        private ct_contratadoProfissionalDados dadosProfissionalContratadoField;
        
        public ct_contratadoDados dadosDoContratado {
            get {
                return this.dadosDoContratadoField;
            }
            set {
                this.dadosDoContratadoField = value;
            }
        }
        
        public ct_contratadoProfissionalDados dadosProfissionalContratado {
            get {
                return this.dadosProfissionalContratadoField;
            }
            set {
                this.dadosProfissionalContratadoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace=@"http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ctm_internacaoSolicitacaoGuiaDadosHospitalSolicitado {
        
        private string codigoIndicadonaOperadoraField;
        
        private string nomeContratadoIndicadoField;
        
        private System.DateTime dataSugeridaInternacaoField;
        
        public string codigoIndicadonaOperadora {
            get {
                return this.codigoIndicadonaOperadoraField;
            }
            set {
                this.codigoIndicadonaOperadoraField = value;
            }
        }
        
        public string nomeContratadoIndicado {
            get {
                return this.nomeContratadoIndicadoField;
            }
            set {
                this.nomeContratadoIndicadoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataSugeridaInternacao {
            get {
                return this.dataSugeridaInternacaoField;
            }
            set {
                this.dataSugeridaInternacaoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace=@"http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ctm_internacaoSolicitacaoGuiaDadosInternacao {
        
        private dm_caraterAtendimento caraterAtendimentoField;
        
        private dm_tipoInternacao tipoInternacaoField;
        
        private dm_regimeInternacao regimeInternacaoField;
        
        private string qtDiariasSolicitadasField;
        
        private dm_simNao indicadorOPMEField;
        
        private dm_simNao indicadorQuimioField;
        
        private string indicacaoClinicaField;
        
        public dm_caraterAtendimento caraterAtendimento {
            get {
                return this.caraterAtendimentoField;
            }
            set {
                this.caraterAtendimentoField = value;
            }
        }
        
        public dm_tipoInternacao tipoInternacao {
            get {
                return this.tipoInternacaoField;
            }
            set {
                this.tipoInternacaoField = value;
            }
        }
        
        public dm_regimeInternacao regimeInternacao {
            get {
                return this.regimeInternacaoField;
            }
            set {
                this.regimeInternacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiariasSolicitadas {
            get {
                return this.qtDiariasSolicitadasField;
            }
            set {
                this.qtDiariasSolicitadasField = value;
            }
        }
        
        public dm_simNao indicadorOPME {
            get {
                return this.indicadorOPMEField;
            }
            set {
                this.indicadorOPMEField = value;
            }
        }
        
        public dm_simNao indicadorQuimio {
            get {
                return this.indicadorQuimioField;
            }
            set {
                this.indicadorQuimioField = value;
            }
        }
        
        public string indicacaoClinica {
            get {
                return this.indicacaoClinicaField;
            }
            set {
                this.indicacaoClinicaField = value;
            }
        }
    }
}
