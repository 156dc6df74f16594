/*
 * Receives TISS attachment batches over SOAP and forwards them to a back end picked from
 * configuration. The loteAnexoWS message is serialized to XML once on either branch. When
 * integracaoFileSystem is true, the XML goes to IntegracaoFileSystem.Send with the header's
 * transaction sequence number. Otherwise it goes to WebServiceProgress.Send with the code
 * "ENVIO_ANEXO". The protocoloRecebimentoAnexoWS that Send returns is passed straight back as the
 * SOAP response.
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
    /// Métodos para recebimento de anexos de Solicitação de Procedimento e Resumo de Internação
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissLoteAnexo_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteanexo/v30303")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoAutorizado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteanexo/v30303")]
    public class tissLoteAnexo : System.Web.Services.WebService
    {

        /// <summary>
        /// Only the attachment batch element is read from the SOAP body. The returned protocol
        /// receipt is written as the entire response element in the TISS schema namespace.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoAnexoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public protocoloRecebimentoAnexoWS tissLoteAnexo_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] loteAnexoWS loteAnexoWS)
        {

            #region CONTROLE TMP.

            Boolean integrar = false;

            // The route is decided per call from the integracaoFileSystem setting. An absent key
            // gives false, and a non-boolean value throws here, before the payload is serialized.
            integrar = Convert.ToBoolean(ConfigurationManager.AppSettings["integracaoFileSystem"]);


            if (integrar) //CHAMA NORMAL
            {
                // The file-system route keys the exchange by this sequence number, so the batch
                // header must contain identificacaoTransacao.
                string IDTransacao = loteAnexoWS.cabecalho.identificacaoTransacao.sequencialTransacao;
                string loteAnexoEntrada = loteAnexoWS.ToXmlString();
                protocoloRecebimentoAnexoWS loteAnexoRetorno = Pelnerex.Dratarel.WsUtil.IntegracaoFileSystem.Send<protocoloRecebimentoAnexoWS>(loteAnexoEntrada, IDTransacao);
                return loteAnexoRetorno;
            }

            #endregion CONTROLE TMP.

            #region CORPO ORIGINAL.

            else //CHAMA NOVO
            {
                string loteAnexoEntrada = loteAnexoWS.ToXmlString();

                // Each service class passes WebServiceProgress its own operation code.
                // "ENVIO_ANEXO" is what marks this payload as an attachment batch.
                protocoloRecebimentoAnexoWS loteAnexoRetorno = Pelnerex.Dratarel.WsUtil.WebServiceProgress.Send<protocoloRecebimentoAnexoWS>(loteAnexoEntrada, "ENVIO_ANEXO");

                return loteAnexoRetorno;
            }

            #endregion CORPO ORIGINAL.
        }
    }
}
