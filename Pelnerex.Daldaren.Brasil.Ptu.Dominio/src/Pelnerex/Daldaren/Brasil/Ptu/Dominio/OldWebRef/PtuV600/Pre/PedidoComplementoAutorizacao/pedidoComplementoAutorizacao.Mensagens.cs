using System.Xml.Serialization;

// Este código foi gerado por uma ferramenta.
//     Versão de Tempo de Execução: 4.0.30319.42000
//
//     As alterações feitas neste arquivo podem provocar comportamento incorreto e serão perdidas se
//     o código for gerado novamente.

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoComplementoAutorizacao {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_identificacaoProfissionalSolic {
        
        private string nomeProfissionalField;
        
        private string numeroTelefoneField;
        
        private string enderecoEmailField;
        
        public string nomeProfissional {
            get {
                return this.nomeProfissionalField;
            }
            set {
                this.nomeProfissionalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTelefone {
            get {
                return this.numeroTelefoneField;
            }
            set {
                this.numeroTelefoneField = value;
            }
        }
        
        public string enderecoEmail {
            get {
                return this.enderecoEmailField;
            }
            set {
                this.enderecoEmailField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_dadosAnexoQuimio {
        
        private string descricaoDiagCitHistField;
        
        private string informacoesRelevantesField;
        
        private string planoTerapeuticoField;
        
        private string dsQuimioField;
        
        private decimal alturaBenefField;
        
        private decimal pesoBenefField;
        
        private decimal supCorpField;
        
        private System.DateTime dataDiagField;
        
        private bool dataDiagFieldSpecified;
        
        private string[] cdCIDField;
        
        private st_estadTumor estadTumorField;
        
        private st_tpQuimio tpQuimioField;
        
        private st_cdFinalidade cdFinalidadeField;
        
        private st_cdEcog cdEcogField;
        
        private st_clTumor clTumorField;
        
        private bool clTumorFieldSpecified;
        
        private st_clNodulo clNoduloField;
        
        private bool clNoduloFieldSpecified;
        
        private st_clMetastase clMetastaseField;
        
        private bool clMetastaseFieldSpecified;
        
        private string numeroCiclosField;
        
        private string cicloAtualField;
        
        private string qtDiasCicloAtualField;
        
        private string intervaloCiclosField;
        
        private string dsCirurgiaField;
        
        private System.DateTime dtCirurgiaField;
        
        private bool dtCirurgiaFieldSpecified;
        
        private string dsAreaIrradField;
        
        private System.DateTime dtIrradField;
        
        private bool dtIrradFieldSpecified;
        
        private ct_identificacaoProfissionalSolic profissionalSolicitanteQuimioField;
        
        public string descricaoDiagCitHist {
            get {
                return this.descricaoDiagCitHistField;
            }
            set {
                this.descricaoDiagCitHistField = value;
            }
        }
        
        public string informacoesRelevantes {
            get {
                return this.informacoesRelevantesField;
            }
            set {
                this.informacoesRelevantesField = value;
            }
        }
        
        public string planoTerapeutico {
            get {
                return this.planoTerapeuticoField;
            }
            set {
                this.planoTerapeuticoField = value;
            }
        }
        
        public string dsQuimio {
            get {
                return this.dsQuimioField;
            }
            set {
                this.dsQuimioField = value;
            }
        }
        
        public decimal alturaBenef {
            get {
                return this.alturaBenefField;
            }
            set {
                this.alturaBenefField = value;
            }
        }
        
        public decimal pesoBenef {
            get {
                return this.pesoBenefField;
            }
            set {
                this.pesoBenefField = value;
            }
        }
        
        public decimal supCorp {
            get {
                return this.supCorpField;
            }
            set {
                this.supCorpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataDiag {
            get {
                return this.dataDiagField;
            }
            set {
                this.dataDiagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataDiagSpecified {
            get {
                return this.dataDiagFieldSpecified;
            }
            set {
                this.dataDiagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cdCID")]
        public string[] cdCID {
            get {
                return this.cdCIDField;
            }
            set {
                this.cdCIDField = value;
            }
        }
        
        public st_estadTumor estadTumor {
            get {
                return this.estadTumorField;
            }
            set {
                this.estadTumorField = value;
            }
        }
        
        public st_tpQuimio tpQuimio {
            get {
                return this.tpQuimioField;
            }
            set {
                this.tpQuimioField = value;
            }
        }
        
        public st_cdFinalidade cdFinalidade {
            get {
                return this.cdFinalidadeField;
            }
            set {
                this.cdFinalidadeField = value;
            }
        }
        
        public st_cdEcog cdEcog {
            get {
                return this.cdEcogField;
            }
            set {
                this.cdEcogField = value;
            }
        }
        
        public st_clTumor clTumor {
            get {
                return this.clTumorField;
            }
            set {
                this.clTumorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clTumorSpecified {
            get {
                return this.clTumorFieldSpecified;
            }
            set {
                this.clTumorFieldSpecified = value;
            }
        }
        
        public st_clNodulo clNodulo {
            get {
                return this.clNoduloField;
            }
            set {
                this.clNoduloField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clNoduloSpecified {
            get {
                return this.clNoduloFieldSpecified;
            }
            set {
                this.clNoduloFieldSpecified = value;
            }
        }
        
        public st_clMetastase clMetastase {
            get {
                return this.clMetastaseField;
            }
            set {
                this.clMetastaseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clMetastaseSpecified {
            get {
                return this.clMetastaseFieldSpecified;
            }
            set {
                this.clMetastaseFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroCiclos {
            get {
                return this.numeroCiclosField;
            }
            set {
                this.numeroCiclosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cicloAtual {
            get {
                return this.cicloAtualField;
            }
            set {
                this.cicloAtualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiasCicloAtual {
            get {
                return this.qtDiasCicloAtualField;
            }
            set {
                this.qtDiasCicloAtualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string intervaloCiclos {
            get {
                return this.intervaloCiclosField;
            }
            set {
                this.intervaloCiclosField = value;
            }
        }
        
        public string dsCirurgia {
            get {
                return this.dsCirurgiaField;
            }
            set {
                this.dsCirurgiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtCirurgia {
            get {
                return this.dtCirurgiaField;
            }
            set {
                this.dtCirurgiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtCirurgiaSpecified {
            get {
                return this.dtCirurgiaFieldSpecified;
            }
            set {
                this.dtCirurgiaFieldSpecified = value;
            }
        }
        
        public string dsAreaIrrad {
            get {
                return this.dsAreaIrradField;
            }
            set {
                this.dsAreaIrradField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtIrrad {
            get {
                return this.dtIrradField;
            }
            set {
                this.dtIrradField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtIrradSpecified {
            get {
                return this.dtIrradFieldSpecified;
            }
            set {
                this.dtIrradFieldSpecified = value;
            }
        }
        
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteQuimio {
            get {
                return this.profissionalSolicitanteQuimioField;
            }
            set {
                this.profissionalSolicitanteQuimioField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_dadosAnexoOPME {
        
        private string dsOPMEField;
        
        private string justificativaTecnicaField;
        
        private string dsMatSolicField;
        
        private ct_identificacaoProfissionalSolic profissionalSolicitanteOPMEField;
        
        public string dsOPME {
            get {
                return this.dsOPMEField;
            }
            set {
                this.dsOPMEField = value;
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
        
        public string dsMatSolic {
            get {
                return this.dsMatSolicField;
            }
            set {
                this.dsMatSolicField = value;
            }
        }
        
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteOPME {
            get {
                return this.profissionalSolicitanteOPMEField;
            }
            set {
                this.profissionalSolicitanteOPMEField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_pedidoServico {
        
        private ct_servico servicoField;
        
        private decimal quantidadeServicoField;
        
        private string descricaoServicoField;
        
        private decimal valorField;
        
        private bool valorFieldSpecified;

        private decimal valorUnitarioServicoField;

        private bool valorUnitarioServicoFieldSpecified;

        private string codigoAnvisaField;
        
        private string referenciaMaterialFabricanteField;
        
        private st_tpAnexo tpAnexoField;
        
        private System.DateTime dataProvField;
        
        private bool dataProvFieldSpecified;
        
        private decimal totalDosagemField;

        private bool totalDosagemFieldSpecified;

        private string unMedicamentoField;
        
        private st_cdViaAdmin cdViaAdminField;
        
        private bool cdViaAdminFieldSpecified;
        
        private string qtFrequenciaField;
        
        private st_simNao idPacoteField;
        
        private st_tpOrdem tpOrdemField;
        
        private bool tpOrdemFieldSpecified;
        
        public ct_servico servico {
            get {
                return this.servicoField;
            }
            set {
                this.servicoField = value;
            }
        }
        
        public decimal quantidadeServico {
            get {
                return this.quantidadeServicoField;
            }
            set {
                this.quantidadeServicoField = value;
            }
        }
        
        public string descricaoServico {
            get {
                return this.descricaoServicoField;
            }
            set {
                this.descricaoServicoField = value;
            }
        }
        
        public decimal valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorSpecified {
            get {
                return this.valorFieldSpecified;
            }
            set {
                this.valorFieldSpecified = value;
            }
        }
        
        public decimal valorUnitarioServico {
            get {
                return this.valorUnitarioServicoField;
            }
            set {
                this.valorUnitarioServicoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorUnitarioServicoSpecified {
            get {
                return this.valorUnitarioServicoFieldSpecified;
            }
            set {
                this.valorUnitarioServicoFieldSpecified = value;
            }
        }

        public string codigoAnvisa {
            get {
                return this.codigoAnvisaField;
            }
            set {
                this.codigoAnvisaField = value;
            }
        }
        
        public string referenciaMaterialFabricante {
            get {
                return this.referenciaMaterialFabricanteField;
            }
            set {
                this.referenciaMaterialFabricanteField = value;
            }
        }
        
        public st_tpAnexo tpAnexo {
            get {
                return this.tpAnexoField;
            }
            set {
                this.tpAnexoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataProv {
            get {
                return this.dataProvField;
            }
            set {
                this.dataProvField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataProvSpecified {
            get {
                return this.dataProvFieldSpecified;
            }
            set {
                this.dataProvFieldSpecified = value;
            }
        }
        
        public decimal totalDosagem {
            get {
                return this.totalDosagemField;
            }
            set {
                this.totalDosagemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool totalDosagemSpecified {
            get {
                return this.totalDosagemFieldSpecified;
            }
            set {
                this.totalDosagemFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string unMedicamento {
            get {
                return this.unMedicamentoField;
            }
            set {
                this.unMedicamentoField = value;
            }
        }
        
        public st_cdViaAdmin cdViaAdmin {
            get {
                return this.cdViaAdminField;
            }
            set {
                this.cdViaAdminField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cdViaAdminSpecified {
            get {
                return this.cdViaAdminFieldSpecified;
            }
            set {
                this.cdViaAdminFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtFrequencia {
            get {
                return this.qtFrequenciaField;
            }
            set {
                this.qtFrequenciaField = value;
            }
        }
        
        public st_simNao idPacote {
            get {
                return this.idPacoteField;
            }
            set {
                this.idPacoteField = value;
            }
        }
        
        public st_tpOrdem tpOrdem {
            get {
                return this.tpOrdemField;
            }
            set {
                this.tpOrdemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpOrdemSpecified {
            get {
                return this.tpOrdemFieldSpecified;
            }
            set {
                this.tpOrdemFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_identificacaoPrestador {
        
        private string codigoDaldarenField;
        
        private string codigoPrestadorField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldaren {
            get {
                return this.codigoDaldarenField;
            }
            set {
                this.codigoDaldarenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoPrestador {
            get {
                return this.codigoPrestadorField;
            }
            set {
                this.codigoPrestadorField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_pedidoComplementoAutorizacao {
        
        private string numeroTransacaoPrestadoraField;
        
        private string numeroTransacaoOriginalPrestadoraField;
        
        private ct_pedidoComplementoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiarioField;
        
        private ct_identificacaoPrestador prestadorRequisitanteField;
        
        private ct_identificacaoPrestador prestadorField;
        
        private st_cdEspec codigoEspecialidadeMedicaField;
        
        private bool codigoEspecialidadeMedicaFieldSpecified;
        
        private st_versaoPTU numeroVersaoPTUField;
        
        private st_tpSexo tpSexoField;
        
        private bool tpSexoFieldSpecified;
        
        private string nrIdadeField;
        
        private st_simNao idAnexoField;
        
        private string observacaoField;
        
        private string indicacaoClinicaField;
        
        private st_simNao idLiminarField;
        
        private ct_pedidoServico[] blocoServicoPedidoField;
        
        private ct_dadosAnexoOPME dadosAnexoOPMEField;
        
        private ct_dadosAnexoQuimio dadosAnexoQuimioField;
        
        private ct_dadosAnexoRadio dadosAnexoRadioField;
        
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
        public string numeroTransacaoOriginalPrestadora {
            get {
                return this.numeroTransacaoOriginalPrestadoraField;
            }
            set {
                this.numeroTransacaoOriginalPrestadoraField = value;
            }
        }
        
        public ct_pedidoComplementoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiario {
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }
        
        public ct_identificacaoPrestador prestadorRequisitante {
            get {
                return this.prestadorRequisitanteField;
            }
            set {
                this.prestadorRequisitanteField = value;
            }
        }
        
        public ct_identificacaoPrestador prestador {
            get {
                return this.prestadorField;
            }
            set {
                this.prestadorField = value;
            }
        }
        
        public st_cdEspec codigoEspecialidadeMedica {
            get {
                return this.codigoEspecialidadeMedicaField;
            }
            set {
                this.codigoEspecialidadeMedicaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoEspecialidadeMedicaSpecified {
            get {
                return this.codigoEspecialidadeMedicaFieldSpecified;
            }
            set {
                this.codigoEspecialidadeMedicaFieldSpecified = value;
            }
        }
        
        public st_versaoPTU numeroVersaoPTU {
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
        
        public st_simNao idAnexo {
            get {
                return this.idAnexoField;
            }
            set {
                this.idAnexoField = value;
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
        
        public string indicacaoClinica {
            get {
                return this.indicacaoClinicaField;
            }
            set {
                this.indicacaoClinicaField = value;
            }
        }
        
        public st_simNao idLiminar {
            get {
                return this.idLiminarField;
            }
            set {
                this.idLiminarField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("pedidoServico", IsNullable=false)]
        public ct_pedidoServico[] blocoServicoPedido {
            get {
                return this.blocoServicoPedidoField;
            }
            set {
                this.blocoServicoPedidoField = value;
            }
        }
        
        public ct_dadosAnexoOPME dadosAnexoOPME {
            get {
                return this.dadosAnexoOPMEField;
            }
            set {
                this.dadosAnexoOPMEField = value;
            }
        }
        
        public ct_dadosAnexoQuimio dadosAnexoQuimio {
            get {
                return this.dadosAnexoQuimioField;
            }
            set {
                this.dadosAnexoQuimioField = value;
            }
        }
        
        public ct_dadosAnexoRadio dadosAnexoRadio {
            get {
                return this.dadosAnexoRadioField;
            }
            set {
                this.dadosAnexoRadioField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_pedidoComplementoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario {
        
        private byte[] identificacaoBiometricaField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] identificacaoBiometrica {
            get {
                return this.identificacaoBiometricaField;
            }
            set {
                this.identificacaoBiometricaField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class respostaPedidoAutorizacaoWS {
        
        private ct_cabecalhoTransacao cabecalhoTransacaoField;
        
        private ct_respostaPedidoAutorizacao respostaPedidoAutorizacaoField;
        
        private string hashField;
        
        public ct_cabecalhoTransacao cabecalhoTransacao {
            get {
                return this.cabecalhoTransacaoField;
            }
            set {
                this.cabecalhoTransacaoField = value;
            }
        }
        
        public ct_respostaPedidoAutorizacao respostaPedidoAutorizacao {
            get {
                return this.respostaPedidoAutorizacaoField;
            }
            set {
                this.respostaPedidoAutorizacaoField = value;
            }
        }
        
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PedidoComplementoAutorizacaoOperationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PedidoComplementoAutorizacaoOperationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public respostaPedidoAutorizacaoWS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((respostaPedidoAutorizacaoWS)(this.results[0]));
            }
        }
    }
}
