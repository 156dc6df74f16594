using System.Web.Services;
using System.Xml.Serialization;
using Pelnerex.Dratarel.WsUtil;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Dratarel.WsTiss30500
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissCancelaGuia_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    public class tissCancelaGuia : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("reciboCancelaGuiaWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.reciboCancelaGuiaWS tissCancelaGuia_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.cancelaGuiaWS cancelaGuiaWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.cancelaGuiaWS>(cancelaGuiaWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.reciboCancelaGuiaWS>(content, "CANCELA_GUIA");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisscomunicacaobeneficiario/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissComunicacaoBeneficiario_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisscomunicacaobeneficiario/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    public class tissComunicacaoBeneficiario : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("reciboComunicacaoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.reciboComunicacaoWS tissComunicacaoBeneficiario_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.comunicacaoBeneficiarioWS comunicacaoBeneficiarioWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.comunicacaoBeneficiarioWS>(comunicacaoBeneficiarioWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.reciboComunicacaoWS>(content, "COMUNICACAO_BENEFICIARIO");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteanexo/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissLoteAnexo_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteanexo/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_procedimentoAutorizado))]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    public class tissLoteAnexo : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoAnexoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.protocoloRecebimentoAnexoWS tissLoteAnexo_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.loteAnexoWS loteAnexoWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.loteAnexoWS>(loteAnexoWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.protocoloRecebimentoAnexoWS>(content, "ENVIO_ANEXO");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissLoteGuias_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_procedimentoExecutadoOdonto))]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_procedimentoExecutado))]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    public class tissLoteGuias : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.protocoloRecebimentoWS tissLoteGuias_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.loteGuiasWS loteGuiasWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.loteGuiasWS>(loteGuiasWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.protocoloRecebimentoWS>(content, "ENVIO_LOTE_GUIAS");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissrecursoglosa/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissRecursoGlosa_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissrecursoglosa/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    public class tissRecursoGlosa : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoRecursoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.protocoloRecebimentoRecursoWS tissRecursoGlosa_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.loteRecursoGlosaWS loteRecursoGlosaWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.loteRecursoGlosaWS>(loteRecursoGlosaWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.protocoloRecebimentoRecursoWS>(content, "RECURSO_GLOSA");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaodemonstrativoretorno/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoDemonstrativoRetorno_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaodemonstrativoretorno/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_contaMedicaResumo))]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    public class tissSolicitacaoDemonstrativoRetorno : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("demonstrativoRetornoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.demonstrativoRetornoWS tissSolicitacaoDemonstrativoRetorno_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoDemonstrativoRetornoWS solicitacaoDemonstrativoRetornoWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoDemonstrativoRetornoWS>(solicitacaoDemonstrativoRetornoWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.demonstrativoRetornoWS>(content, "SOLIC_DEMONSTRATIVO_RETORNO");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoProcedimento_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_solicitacaoLote))]
    public class tissSolicitacaoProcedimento : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("autorizacaoProcedimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.autorizacaoProcedimentoWS tissSolicitacaoProcedimento_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoProcedimentoWS solicitacaoProcedimentoWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoProcedimentoWS>(solicitacaoProcedimentoWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.autorizacaoProcedimentoWS>(content, "SOLICITACAO_PROCEDIMENTOS");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoStatusAutorizacao_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    public class tissSolicitacaoStatusAutorizacao : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("situacaoAutorizacaoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.situacaoAutorizacaoWS tissSolicitacaoStatusAutorizacao_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoStatusAutorizacaoWS solicitacaoStatusAutorizacaoWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoStatusAutorizacaoWS>(solicitacaoStatusAutorizacaoWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.situacaoAutorizacaoWS>(content, "SOLICITA_STATUS_AUTORIZACAO");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolo/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoStatusProtocolo_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolo/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_procedimentoAutorizado))]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_procedimentoExecutadoOdonto))]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_procedimentoExecutado))]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    public class tissSolicitacaoStatusProtocolo : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("situacaoProtocoloWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.situacaoProtocoloWS tissSolicitacaoStatusProtocolo_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoStatusProtocoloWS>(solicitacaoStatusProtocoloWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.situacaoProtocoloWS>(content, "SOLIC_STATUS_PROTOCOLO");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolorecurso/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoStatusProtocoloRecurso_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolorecurso/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    public class tissSolicitacaoStatusProtocoloRecurso : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("situacaoProtocoloRecursoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.situacaoProtocoloRecursoWS tissSolicitacaoStatusProtocoloRecurso_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoStatusRecursoGlosaWS solicitacaoStatusRecursoGlosaWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoStatusRecursoGlosaWS>(solicitacaoStatusRecursoGlosaWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.situacaoProtocoloRecursoWS>(content, "SOLIC_STATUS_RECURSO_GLOSA");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30400")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissVerificaElegibilidade_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30400")]
    [XmlInclude(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.SignatureType))]
    public class tissVerificaElegibilidade : System.Web.Services.WebService {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return:System.Xml.Serialization.XmlElementAttribute("respostaElegibilidadeWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [WebMethod]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.respostaElegibilidadeWS tissVerificaElegibilidade_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.pedidoElegibilidadeWS pedidoElegibilidadeWS) {
            string content = XmlTools.ToXmlString<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.pedidoElegibilidadeWS>(pedidoElegibilidadeWS);
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.respostaElegibilidadeWS>(content, "VERIFICA_ELEGIBILIDADE");
        }
    }
}
