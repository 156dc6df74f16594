using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500;
using Pelnerex.Tests;

namespace Pelnerex.Ans.Tiss.WebService.Tests
{
    /// <summary>The web host of ./run with 019 and its file-exchange stand-in, shared by the tests.</summary>
    public sealed class Host : HostRun
    {
        public Host() : base("AnsTissWebService30500")
        {
        }
    }

    // SOAP client of 019's three pages on the host: posts the request in a SOAP envelope and reads the reply element;
    // a SOAP fault comes back as an InvalidOperationException with its faultstring. (A SoapHttpClientProtocol would
    // load System.Web's configuration under Mono, after which the in-process tests read no appSettings.)
    public class ClienteTiss
    {
        private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly string url;

        public ClienteTiss(string pagina)
        {
            url = $"http://127.0.0.1:{HostRun.Porta}/AnsTissWebService30500/{pagina}.asmx";
        }

        public reciboCancelaGuiaWS Cancela(cancelaGuiaWS pedido) => Enviar<reciboCancelaGuiaWS>(pedido);

        public protocoloRecebimentoWS Lote(loteGuiasWS pedido) => Enviar<protocoloRecebimentoWS>(pedido);

        public autorizacaoProcedimentoWS Solicita(solicitacaoProcedimentoWS pedido) => Enviar<autorizacaoProcedimentoWS>(pedido);

        private T Enviar<T>(object pedido)
        {
            var envelope = new StringBuilder();
            using (var escritor = XmlWriter.Create(envelope, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                escritor.WriteStartElement("soap", "Envelope", Soap);
                escritor.WriteStartElement("soap", "Body", Soap);
                new XmlSerializer(pedido.GetType()).Serialize(escritor, pedido);
                escritor.WriteEndElement();
                escritor.WriteEndElement();
            }
            string resposta;
            using (var cliente = new WebClient { Encoding = Encoding.UTF8 })
            {
                cliente.Headers["Content-Type"] = "text/xml; charset=utf-8";
                cliente.Headers["SOAPAction"] = "\"\"";
                try
                {
                    resposta = cliente.UploadString(url, envelope.ToString());
                }
                catch (WebException e) when (e.Response != null)
                {
                    resposta = new StreamReader(e.Response.GetResponseStream()).ReadToEnd();
                }
            }
            var corpo = XDocument.Parse(resposta).Descendants(XName.Get("Body", Soap)).Single().Elements().Single();
            if (corpo.Name == XName.Get("Fault", Soap))
            {
                throw new InvalidOperationException((string)corpo.Element("faultstring"));
            }
            return (T)new XmlSerializer(typeof(T)).Deserialize(corpo.CreateReader());
        }
    }
}
