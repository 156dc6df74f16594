/*
 * Handles TISS beneficiary eligibility checks over SOAP and forwards them to a back end picked by
 * configuration. The pedidoElegibilidadeWS message is serialized to XML. When integracaoFileSystem
 * is true, the XML goes to IntegracaoFileSystem.Send keyed by the header's transaction sequence
 * number. Otherwise it goes to WebServiceProgress.Send tagged "VERIFICA_ELEGIBILIDADE". The
 * respostaElegibilidadeWS that Send returns is handed back to the caller unchanged.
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
    ///Métodos para verificação de elegibilidade do beneficiário
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="tissVerificaElegibilidade_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30303")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30303")]
    public class tissVerificaElegibilidade : System.Web.Services.WebService
    {
        
        /// <summary>
        /// The pedidoElegibilidadeWS element is the whole SOAP body, with no wrapper. The
        /// eligibility answer becomes the whole response body as respostaElegibilidadeWS.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("respostaElegibilidadeWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public respostaElegibilidadeWS tissVerificaElegibilidade_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] pedidoElegibilidadeWS pedidoElegibilidadeWS)
        {

            #region CONTROLE TMP.

            Boolean integrar = false;

            // The setting is read on every call and decides the route. An absent key gives false,
            // and a value that is not true or false throws before the request is serialized.
            integrar = Convert.ToBoolean(ConfigurationManager.AppSettings["integracaoFileSystem"]);


            if (integrar) //CHAMA NORMAL
            {
                // The header's sequence number is what the file-system route receives as the key
                // for this exchange. A request without identificacaoTransacao cannot take this
                // branch.
                string IDTransacao = pedidoElegibilidadeWS.cabecalho.identificacaoTransacao.sequencialTransacao;
                string pedidoEntrada = (pedidoElegibilidadeWS.ToXmlString());
                respostaElegibilidadeWS pedidoSaida = (Pelnerex.Dratarel.WsUtil.IntegracaoFileSystem.Send<respostaElegibilidadeWS>(pedidoEntrada, IDTransacao));
                return pedidoSaida;
            }

            #endregion CONTROLE TMP.

            #region CORPO ORIGINAL.

            else //CHAMA NOVO
            {
                string pedidoEntrada = (pedidoElegibilidadeWS.ToXmlString());

                // On this route, "VERIFICA_ELEGIBILIDADE" is the only indication to
                // WebServiceProgress that the payload is an eligibility request.
                respostaElegibilidadeWS pedidoSaida = (Pelnerex.Dratarel.WsUtil.WebServiceProgress.Send<respostaElegibilidadeWS>(pedidoEntrada, "VERIFICA_ELEGIBILIDADE"));

                return pedidoSaida;
            }

            #endregion CORPO ORIGINAL.
        }
    }
}
