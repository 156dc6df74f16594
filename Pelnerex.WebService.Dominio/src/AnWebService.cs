using System.Net;
using System.Web.Services;

namespace Pelnerex.WebService.Dominio
{
    public class AnWebService : System.Web.Services.WebService
    {
        /// <summary>
        /// Instancia um Web Service SOAP que utilizam o protocolos SSL 3.0, TLS 1.0, TLS 1.1 e TLS 1.2
        /// </summary>
        public AnWebService()
        {
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 |
                                                   SecurityProtocolType.Tls |
                                                   SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12;
        }
    }
}
