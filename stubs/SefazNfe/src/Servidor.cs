// Stand-in for the SEFAZ NF-e 3.10 web services, not a real one: one HTTP handler for every path of the app (the
// published path stays after the host that the app setting urlSefazNfe replaces). It takes SOAP 1.2
// (application/soap+xml) and SOAP 1.1 (text/xml), picks the service by the namespace of nfeDadosMsg
// (http://www.portalfiscal.inf.br/nfe/wsdl/<service>) and answers in the request's SOAP version with
// <service's result element><ret... xmlns="http://www.portalfiscal.inf.br/nfe"> built by Sefaz.cs. Another content
// type gets HTTP 415; a request it cannot read gets a SOAP fault (HTTP 500).
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;

namespace SefazNfe
{
    public class Servidor : IHttpHandler
    {
        const string Wsdl = "http://www.portalfiscal.inf.br/nfe/wsdl/";

        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var tipo = (context.Request.ContentType ?? "").Split(';')[0].Trim().ToLowerInvariant();
            if (tipo != "application/soap+xml" && tipo != "text/xml")
            {
                context.Response.StatusCode = 415;
                context.Response.Write("Content-Type não aceito: " + context.Request.ContentType);
                return;
            }

            string texto;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                texto = reader.ReadToEnd();

            XNamespace soap = tipo == "text/xml" ? "http://schemas.xmlsoap.org/soap/envelope/" : "http://www.w3.org/2003/05/soap-envelope";
            string resposta;
            try
            {
                var envelope = new XmlDocument { PreserveWhitespace = true };
                envelope.LoadXml(texto);
                soap = envelope.DocumentElement.NamespaceURI;
                var dados = envelope.GetElementsByTagName("nfeDadosMsg").OfType<XmlElement>().FirstOrDefault()
                    ?? envelope.DocumentElement.GetElementsByTagName("*").OfType<XmlElement>().First(e => e.LocalName == "nfeDadosMsg");
                if (!dados.NamespaceURI.StartsWith(Wsdl))
                    throw new InvalidOperationException("nfeDadosMsg fora do namespace " + Wsdl + ": " + dados.NamespaceURI);
                var servico = dados.NamespaceURI.Substring(Wsdl.Length);

                var documento = new XmlDocument { PreserveWhitespace = true };
                documento.AppendChild(documento.ImportNode(dados.ChildNodes.OfType<XmlElement>().First(), true));

                XNamespace ns = dados.NamespaceURI;
                var retorno = new XElement(ns + Sefaz.ElementoResultado(servico), Sefaz.Responder(servico, documento));
                resposta = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                    new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                        new XElement(soap + "Body", retorno)).ToString(SaveOptions.DisableFormatting);
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                resposta = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                    new XElement(soap + "Body",
                        new XElement(soap + "Fault",
                            new XElement(soap + "Code", new XElement(soap + "Value", "soap:Sender")),
                            new XElement(soap + "Reason", new XElement(soap + "Text", new XAttribute(XNamespace.Xml + "lang", "pt"), e.Message))))).ToString(SaveOptions.DisableFormatting);
            }

            context.Response.ContentType = (tipo == "text/xml" ? "text/xml" : "application/soap+xml") + "; charset=utf-8";
            context.Response.ContentEncoding = Encoding.UTF8;
            context.Response.Write(resposta);
        }
    }
}
