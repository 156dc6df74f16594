// Stand-in for the municipal NFS-e servers, not a real one: one HTTP handler that takes the SOAP request, picks
// the provider and the operation by the first element of the Body (its namespace and name) and answers with the
// reply that provider sends, built from the request (Abrasf.cs, Rlz.cs). A request it cannot read gets a SOAP
// fault (HTTP 500).
//   4rIss  (namespace Abrasf2): RecepcionarLoteRpsSincrono.Execute, CancelarNfse.Execute, ConsultarNfsePorRps.Execute;
//          the ABRASF message goes as text in Entrada and the reply as text in Saida
//   Siap   (http://nfse.abrasf.org.br): RecepcionarLoteRpsSincronoRequest, CancelarNfseRequest,
//          ConsultarNfsePorRpsRequest, ConsultarNfsePorFaixaRequest; message in nfseDadosMsg, reply in outputXML
//   Fiorilli (http://ws.issweb.fiorilli.com.br/): recepcionarLoteRpsSincrono, recepcionarLoteRps, cancelarNfse,
//          consultarNfsePorRps, consultarNfsePorFaixa, consultarLoteRps; message inline with username and password
//   Rlz    (urn:server.issqn, RPC/encoded): gravaNota, listarNotas; reply in ISO-8859-1
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;

namespace NfseMunicipal
{
    public class Servidor : IHttpHandler
    {
        internal static readonly XNamespace Soapenv = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Abrasf2 = "Abrasf2";
        static readonly XNamespace Siap = "http://nfse.abrasf.org.br";
        static readonly XNamespace Fiorilli = "http://ws.issweb.fiorilli.com.br/";
        static readonly XNamespace Rlz = "urn:server.issqn";

        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            string texto;
            using (var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding ?? Encoding.UTF8))
                texto = reader.ReadToEnd();

            var encoding = Encoding.UTF8;
            string resposta;
            try
            {
                var envelope = new XmlDocument { PreserveWhitespace = true };
                envelope.LoadXml(texto);
                var body = envelope.DocumentElement.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "Body");
                var operacao = body.ChildNodes.OfType<XmlElement>().First();
                XNamespace ns = operacao.NamespaceURI;
                XElement retorno;

                if (ns == Abrasf2)
                {
                    var entrada = operacao.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "Entrada").InnerText;
                    retorno = new XElement(Abrasf2 + (operacao.LocalName + "Response"),
                        new XElement(Abrasf2 + "Saida", Abrasf.Responder(operacao.LocalName.Replace(".Execute", ""), Abrasf.Carregar(entrada), true).ToString(SaveOptions.DisableFormatting)));
                }
                else if (ns == Siap)
                {
                    var dados = operacao.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "nfseDadosMsg").InnerText;
                    retorno = new XElement(Siap + (operacao.LocalName.Replace("Request", "") + "Response"),
                        new XAttribute(XNamespace.Xmlns + "ns2", Siap),
                        new XElement("outputXML", Abrasf.Responder(operacao.LocalName.Replace("Request", ""), Abrasf.Carregar(dados), true).ToString(SaveOptions.DisableFormatting)));
                }
                else if (ns == Fiorilli)
                {
                    var filhos = operacao.ChildNodes.OfType<XmlElement>().ToList();
                    var usuario = filhos.FirstOrDefault(e => e.LocalName == "username")?.InnerText;
                    var senha = filhos.FirstOrDefault(e => e.LocalName == "password")?.InnerText;
                    var mensagem = filhos.First(e => e.LocalName != "username" && e.LocalName != "password");
                    var documento = new XmlDocument { PreserveWhitespace = true };
                    documento.AppendChild(documento.ImportNode(mensagem, true));
                    var nome = char.ToUpperInvariant(operacao.LocalName[0]) + operacao.LocalName.Substring(1);
                    XElement conteudo = string.IsNullOrWhiteSpace(usuario) || string.IsNullOrWhiteSpace(senha)
                        ? Abrasf.Erro(nome, "E157", "Usuário ou senha não informados", "Informe username e password do acesso ao webservice.")
                        : Abrasf.Responder(nome, documento, true);
                    retorno = new XElement(Fiorilli + (operacao.LocalName + "Response"),
                        new XAttribute(XNamespace.Xmlns + "ns3", Fiorilli), conteudo);
                }
                else if (ns == Rlz)
                {
                    encoding = Encoding.GetEncoding("ISO-8859-1");
                    retorno = NfseRlz.Responder(XElement.Parse(operacao.OuterXml));
                }
                else
                    throw new InvalidOperationException("Operação desconhecida: {" + ns + "}" + operacao.LocalName);

                resposta = "<?xml version=\"1.0\" encoding=\"" + encoding.WebName + "\"?>" +
                    new XElement(Soapenv + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soapenv),
                        new XElement(Soapenv + "Body", retorno)).ToString(SaveOptions.DisableFormatting);
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                resposta = new XElement(Soapenv + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soapenv),
                    new XElement(Soapenv + "Body",
                        new XElement(Soapenv + "Fault",
                            new XElement("faultcode", "soapenv:Client"),
                            new XElement("faultstring", e.Message)))).ToString(SaveOptions.DisableFormatting);
            }

            context.Response.ContentType = "text/xml; charset=" + encoding.WebName;
            context.Response.ContentEncoding = encoding;
            context.Response.Write(resposta);
        }
    }
}
