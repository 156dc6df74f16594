/*
 * Answers TISS protocol-status queries over SOAP by relaying them to a back end picked from
 * configuration. The solicitacaoStatusProtocoloWS message is serialized to an XML string. That
 * string goes either to IntegracaoFileSystem.Send with the header's transaction sequence number,
 * or to WebServiceProgress.Send with "SOLIC_STATUS_PROTOCOLO". The situacaoProtocoloWS that Send
 * returns is the response. The XmlInclude list lets the serializer recognize the authorized and
 * executed procedure subtypes wherever a response declares their base type.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Configuration;

using Pelnerex.Ans.Tiss.Dominio;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.Dratarel.WsUtil;

namespace Pelnerex.Dratarel.WsTiss30303
{
    /// <summary>
    /// Métodos para solicitação do status de protocolo TISS
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoStatusProtocolo_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolo/v30303")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoAutorizado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoExecutadoOdonto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoExecutado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolo/v30303")]
    public class tissSolicitacaoStatusProtocolo : System.Web.Services.WebService
    {

        /// <summary>
        /// The query element is bound as the bare SOAP body. The status answer is serialized as the
        /// situacaoProtocoloWS element in the TISS schema namespace.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("situacaoProtocoloWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public situacaoProtocoloWS tissSolicitacaoStatusProtocolo_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloWS)
        {

            #region CONTROLE TMP.

            Boolean integrar = false;

            // The integracaoFileSystem flag is reread per call. A missing key means false, and any
            // text other than true or false raises a FormatException here.
            integrar = Convert.ToBoolean(ConfigurationManager.AppSettings["integracaoFileSystem"]);


            if (integrar) //CHAMA NORMAL
            {
                // The header's transaction sequence number is the key the file-system route uses,
                // so the query must carry cabecalho.identificacaoTransacao.
                string IDTransacao = solicitacaoStatusProtocoloWS.cabecalho.identificacaoTransacao.sequencialTransacao;
                string solicitacaoEntrada = (solicitacaoStatusProtocoloWS.ToXmlString());
                situacaoProtocoloWS solicitacaoSaida = (Pelnerex.Dratarel.WsUtil.IntegracaoFileSystem.Send<situacaoProtocoloWS>(solicitacaoEntrada, IDTransacao));
                return solicitacaoSaida;
            }

            #endregion CONTROLE TMP.

            #region CORPO ORIGINAL.

            else //CHAMA NOVO
            {
                string solicitacaoEntrada = (solicitacaoStatusProtocoloWS.ToXmlString());

                // With only the XML and a code to go on, WebServiceProgress relies on
                // "SOLIC_STATUS_PROTOCOLO" to know this is a protocol-status query.
                situacaoProtocoloWS solicitacaoSaida = (Pelnerex.Dratarel.WsUtil.WebServiceProgress.Send<situacaoProtocoloWS>(solicitacaoEntrada, "SOLIC_STATUS_PROTOCOLO"));

                return solicitacaoSaida;
            }

            #endregion CORPO ORIGINAL.
        }
    }
}
