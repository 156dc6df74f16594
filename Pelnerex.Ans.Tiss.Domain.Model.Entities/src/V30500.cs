#pragma warning disable 1591

namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public class situacaoProtocoloRecursoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_respostaGlosa situacaoProtocoloRecursoField;
        
        private string hashField;
        
        private Signature signatureField;
        
        public cabecalhoTransacao cabecalho {
            get {
                return this.cabecalhoField;
            }
            set {
                this.cabecalhoField = value;
            }
        }
        
        public ct_respostaGlosa situacaoProtocoloRecurso {
            get {
                return this.situacaoProtocoloRecursoField;
            }
            set {
                this.situacaoProtocoloRecursoField = value;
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
        
        public Signature Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public class tissFaultWS {
        
        private st_tissFault tissFaultField;
        
        public st_tissFault tissFault {
            get {
                return this.tissFaultField;
            }
            set {
                this.tissFaultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        CNPJ,
        
        CPF,
        
        codigoPrestadorNaOperadora,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IncludeInSchema=false)]
    public enum ItemChoiceType1 {
        
        cnpjContratado,
        
        codigoPrestadorNaOperadora,
        
        cpfContratado,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IncludeInSchema=false)]
    public enum ItemChoiceType2 {
        
        cnpjPrestador,
        
        cpfContratado,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IncludeInSchema=false)]
    public enum ItemChoiceType3 {
        
        autorizacaoServicos,
        
        demonstrativosRetorno,
        
        recebimentoAnexo,
        
        recebimentoLote,
        
        recebimentoRecursoGlosa,
        
        reciboCancelaGuia,
        
        reciboComunicacao,
        
        respostaElegibilidade,
        
        respostaRecursoGlosa,
        
        situacaoAutorizacao,
        
        situacaoProtocolo,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IncludeInSchema=false)]
    public enum ItemChoiceType4 {
        
        codigoPrestadorNaOperadora,
        
        cpfContratado,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IncludeInSchema=false)]
    public enum ItemChoiceType5 {
        
        codigoPrestadorNaOperadora,
        
        cpfContratado,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IncludeInSchema=false)]
    public enum ItemChoiceType6 {
        
        cnpjLocalExecutante,
        
        codigoNaOperadora,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IncludeInSchema=false)]
    public enum ItemChoiceType7 {
        
        codigoPrestadorNaOperadora,
        
        cpfContratado,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IncludeInSchema=false)]
    public enum ItemChoiceType8 {
        
        cancelaGuia,
        
        comunicacaoInternacao,
        
        loteAnexos,
        
        loteGuias,
        
        recursoGlosa,
        
        solicitaStatusAutorizacao,
        
        solicitacaoDemonstrativoRetorno,
        
        solicitacaoProcedimento,
        
        solicitacaoStatusProtocolo,
        
        solicitacaoStatusRecursoGlosa,
        
        verificaElegibilidade,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        [System.Xml.Serialization.XmlEnumAttribute("##any:")]
        Item,
        
        X509CRL,
        
        X509Certificate,
        
        X509IssuerSerial,
        
        X509SKI,
        
        X509SubjectName,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
    public enum ItemsChoiceType1 {
        
        [System.Xml.Serialization.XmlEnumAttribute("##any:")]
        Item,
        
        PGPKeyID,
        
        PGPKeyPacket,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
    public enum ItemsChoiceType2 {
        
        [System.Xml.Serialization.XmlEnumAttribute("##any:")]
        Item,
        
        KeyName,
        
        KeyValue,
        
        MgmtData,
        
        PGPData,
        
        RetrievalMethod,
        
        SPKIData,
        
        X509Data,
    }
}
