/*
 * Exposes eight SOAP (ASMX) services for the TISS v30302 message set, each with a single operation
 * that follows the same path. ASMX reads the request element from the SOAP Body into a typed
 * object. The method turns that object back into an XML string with ToXmlString and passes the
 * string, with a fixed operation code, to WebServiceProgress.Send. It returns Send's typed result
 * unchanged, and ASMX then writes it as the reply element. The classes hold no fields and share no
 * state, so calls are independent. The only coupling is between each operation code and the reply
 * type given to Send.
 */
namespace Pelnerex.Dratarel.WsTiss30302
{
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302;
    using Dratarel.WsUtil;
    using Fenbetec.Dominio.Extensoes;
    using System.Xml;

#pragma warning disable 1591

    /// <summary>
    /// The namespace carries the schema version in its last segment, so clients bound to this
    /// version match only this endpoint; each service class below keeps its own versioned
    /// namespace.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30302")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissCancelaGuia_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30302")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.SignatureType))]
    public class tissCancelaGuia : System.Web.Services.WebService {
        
        /// <summary>
        /// Because ParameterStyle is Bare, the cancelaGuiaWS element sits directly in the SOAP
        /// Body, with no wrapper element named after the operation. The request and reply elements
        /// use the shared schemas namespace, while the service itself uses the versioned namespace.
        /// The SOAP action is declared as an empty string. The method performs no checks of its
        /// own, and whatever Send yields or throws reaches the caller.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("reciboCancelaGuiaWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public reciboCancelaGuiaWS tissCancelaGuia_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] cancelaGuiaWS cancelaGuiaWS) {

            // The request is serialized back to an XML string rather than passed as an object, so
            // the processor receives one shape for every operation; "CANCELA_GUIA" is the key it
            // uses to choose the handling, and renaming it breaks routing.
            return
                WebServiceProgress.Send<reciboCancelaGuiaWS>(
                    cancelaGuiaWS.ToXmlString(),
                    "CANCELA_GUIA"
                );

        }
    }

    /// <summary>
    /// Each XmlInclude registers a type with XmlSerializer so it can be read and written where the
    /// message declares a more general type. This class adds ct_procedimentoAutorizado to the
    /// SignatureType that every service here includes. Removing an include can make requests that
    /// carry that type fail to deserialize.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissloteanexo/v30302")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissLoteAnexo_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissloteanexo/v30302")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.ct_procedimentoAutorizado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.SignatureType))]
    public class tissLoteAnexo : System.Web.Services.WebService {
        
        /// <summary>
        /// Takes the attachment batch as a bare literal body element and answers with a
        /// protocoloRecebimentoAnexoWS element in the schemas namespace. The method neither
        /// inspects nor changes the batch before serializing it for Send, so the reply depends
        /// entirely on the processor.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use= System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoAnexoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public protocoloRecebimentoAnexoWS tissLoteAnexo_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] loteAnexoWS loteAnexoWS) {

            // The operation code "ENVIO_ANEXO" selects attachment-batch handling in the shared
            // processor, and the type argument fixes which reply type the processor must
            // deserialize into.
            return
                WebServiceProgress.Send<protocoloRecebimentoAnexoWS>(
                    loteAnexoWS.ToXmlString(), 
                    "ENVIO_ANEXO"
                );
        }
    }

    /// <summary>
    /// Registers both executed-procedure types with the serializer, the odonto one and the general
    /// one, alongside SignatureType. The same pair reappears on the protocol-status service, so the
    /// two include lists must be kept in step when the schema types change.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30302")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissLoteGuias_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30302")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.ct_procedimentoExecutadoOdonto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.ct_procedimentoExecutado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.SignatureType))]
    public class tissLoteGuias : System.Web.Services.WebService {
        
        /// <summary>
        /// Receives loteGuiasWS directly from the SOAP Body and returns a protocoloRecebimentoWS
        /// element. The generic argument and the operation code must stay paired. If either changes
        /// alone, Send's reply is read as the wrong type.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public protocoloRecebimentoWS tissLoteGuias_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] loteGuiasWS loteGuiasWS) {
            
            // "ENVIO_LOTE_GUIAS" routes claim batches; the reply is a receipt protocol for the
            // batch, not the result of processing the claims.
            return
                WebServiceProgress.Send<protocoloRecebimentoWS>(
                    loteGuiasWS.ToXmlString(), 
                    "ENVIO_LOTE_GUIAS"
                );
        }
    }

    /// <summary>
    /// The payment-statement service includes ct_contaMedicaResumo, so that summary type can be
    /// serialized inside the statement reply, together with SignatureType.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaodemonstrativoretorno/v30302")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissSolicitacaoDemonstrativoRetorno_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaodemonstrativoretorno/v30302")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.ct_contaMedicaResumo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.SignatureType))]
    public class tissSolicitacaoDemonstrativoRetorno : System.Web.Services.WebService {
        
        /// <summary>
        /// The request element solicitacaoDemonstrativoRetornoWS is read from the schemas namespace
        /// as a bare body element. The reply element name demonstrativoRetornoWS is fixed by the
        /// return attribute, independent of the C# method name.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("demonstrativoRetornoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public demonstrativoRetornoWS tissSolicitacaoDemonstrativoRetorno_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoDemonstrativoRetornoWS solicitacaoDemonstrativoRetornoWS) {
            
            // "SOLIC_DEMONSTRATIVO_RETORNO" requests a payment statement; the processor must
            // return XML that deserializes to demonstrativoRetornoWS.
            return
                WebServiceProgress.Send<demonstrativoRetornoWS>(
                    solicitacaoDemonstrativoRetornoWS.ToXmlString(), 
                    "SOLIC_DEMONSTRATIVO_RETORNO"
                );
        }
    }

    /// <summary>
    /// The procedure-authorization service registers ctm_solicitacaoLote and SignatureType with the
    /// serializer. The order of the include attributes has no effect on behavior.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30302")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissSolicitacaoProcedimento_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30302")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.SignatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.ctm_solicitacaoLote))]
    public class tissSolicitacaoProcedimento : System.Web.Services.WebService {
        
        /// <summary>
        /// The incoming solicitacaoProcedimentoWS is re-serialized and sent under its code. The
        /// autorizacaoProcedimentoWS result is returned as is, and ASMX writes it as the bare reply
        /// element.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("autorizacaoProcedimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public autorizacaoProcedimentoWS tissSolicitacaoProcedimento_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoProcedimentoWS solicitacaoProcedimentoWS) {
            
            // "SOLICITACAO_PROCEDIMENTOS" routes authorization requests; the authorization
            // decision comes back in autorizacaoProcedimentoWS.
            return
                WebServiceProgress.Send<autorizacaoProcedimentoWS>(
                    solicitacaoProcedimentoWS.ToXmlString(), 
                    "SOLICITACAO_PROCEDIMENTOS"
                );
        }

    }

    /// <summary>
    /// The authorization-status service includes only SignatureType, because its messages need no
    /// extra procedure types registered.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30302")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissSolicitacaoStatusAutorizacao_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30302")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.SignatureType))]
    public class tissSolicitacaoStatusAutorizacao : System.Web.Services.WebService {
        
        /// <summary>
        /// Maps a bare solicitacaoStatusAutorizacaoWS body element to a situacaoAutorizacaoWS
        /// reply. Like the other operations, it adds no error handling, so failures in
        /// serialization or in Send surface through ASMX as SOAP faults.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("situacaoAutorizacaoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public situacaoAutorizacaoWS tissSolicitacaoStatusAutorizacao_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoStatusAutorizacaoWS solicitacaoStatusAutorizacaoWS) {
            
            // "SOLICITA_STATUS_AUTORIZACAO" queries the state of an earlier authorization; the
            // string must match the processor's code exactly.
            return
                WebServiceProgress.Send<situacaoAutorizacaoWS>(
                    solicitacaoStatusAutorizacaoWS.ToXmlString(), 
                    "SOLICITA_STATUS_AUTORIZACAO"
                );
        }
    }

    /// <summary>
    /// Carries the longest include list here, four types: the authorized procedure, both
    /// executed-procedure types and SignatureType. A protocol-status reply can therefore contain
    /// any of these types.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolo/v30302")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissSolicitacaoStatusProtocolo_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolo/v30302")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.ct_procedimentoAutorizado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.ct_procedimentoExecutadoOdonto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.ct_procedimentoExecutado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.SignatureType))]
    public class tissSolicitacaoStatusProtocolo : System.Web.Services.WebService {
        
        /// <summary>
        /// Reads solicitacaoStatusProtocoloWS as a bare body element and returns
        /// situacaoProtocoloWS in the schemas namespace. The generic argument to Send must match
        /// the declared return type, or the call will not compile.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("situacaoProtocoloWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public situacaoProtocoloWS tissSolicitacaoStatusProtocolo_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloWS) {
            
            // "SOLIC_STATUS_PROTOCOLO" queries the state of a previously received protocol; note
            // the code spelling differs from the authorization status code.
            return
                WebServiceProgress.Send<situacaoProtocoloWS>(
                    solicitacaoStatusProtocoloWS.ToXmlString(), 
                    "SOLIC_STATUS_PROTOCOLO"
                );
        }
    }

    /// <summary>
    /// The eligibility service registers only SignatureType and uses its own versioned namespace
    /// and binding name, like every other class in this namespace.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30302")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissVerificaElegibilidade_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30302")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.SignatureType))]
    public class tissVerificaElegibilidade : System.Web.Services.WebService {
        
        /// <summary>
        /// Binds pedidoElegibilidadeWS from the SOAP Body and answers with respostaElegibilidadeWS.
        /// The ToXmlString output is the only form of the request that Send receives.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("respostaElegibilidadeWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public respostaElegibilidadeWS tissVerificaElegibilidade_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] pedidoElegibilidadeWS pedidoElegibilidadeWS) {
            
            // "VERIFICA_ELEGIBILIDADE" routes eligibility checks; every operation follows the same
            // serialize, send and return pattern, so new operations need only a new code and reply
            // type.
            return
                WebServiceProgress.Send<respostaElegibilidadeWS>(
                    pedidoElegibilidadeWS.ToXmlString(),
                    "VERIFICA_ELEGIBILIDADE"
                );
        }
    }

#pragma warning restore 1591
}
