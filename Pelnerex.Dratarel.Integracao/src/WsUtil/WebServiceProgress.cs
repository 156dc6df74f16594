using System.Configuration;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.Dratarel.Integracao.WebRef.Progress;

namespace Pelnerex.Dratarel.WsUtil
{
    /// <summary>
    /// Envia o XML ao back office (app setting "urlWSProgress") e lê a resposta no tipo pedido.
    /// </summary>
    public static class WebServiceProgress
    {
        public static T Send<T>(string xml, string tipo)
        {
            var service = new webServiceTissService { Url = ConfigurationManager.AppSettings["urlWSProgress"] };
            service.webServiceTiss(xml, tipo, out var saida);
            return saida.XmlToObject<T>();
        }
    }
}
