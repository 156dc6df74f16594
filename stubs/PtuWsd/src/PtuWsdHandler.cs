// Stand-in for the PTU WSD server (the cooperatives' PTU web service), not the real one. POST
// /PtuWsd/ptu_Vxx_00/<Metodo> with a SOAP envelope: 039's client sends SOAP 1.2 as text/xml, which an .asmx
// refuses, so a plain handler. It answers with an envelope (same SOAP namespace, same encoding as the request) whose
// Body holds the reply of the back-office stand-in's PTU builder (RespostaPtu, in the request's PTU namespace, from
// Beneficiarios.csv of stubs/ProgressBackOffice). It refuses, with a SOAP fault (HTTP 500, faultcode and
// faultstring), a body without a message, a message of another version or method than the path names, a message
// without cabecalhoTransacao, and what the builder cannot answer.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using ProgressBackOffice;

namespace PtuWsd
{
    public class PtuWsdHandler : IHttpHandler
    {
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            RespostaPtu.PastaDados = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "ProgressBackOffice");
            var partes = context.Request.Path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (context.Request.HttpMethod != "POST" || partes.Length < 2)
            {
                context.Response.StatusCode = 405;
                context.Response.Write("POST /ptu_Vxx_00/<Metodo>");
                return;
            }
            var versao = partes[partes.Length - 2];
            var metodo = partes[partes.Length - 1];

            XDocument envelope;
            using (var leitor = XmlReader.Create(context.Request.InputStream))
                envelope = XDocument.Load(leitor);
            var soap = envelope.Root.Name.Namespace;
            var encoding = Encoding.GetEncoding(envelope.Declaration?.Encoding ?? "UTF-8");
            var pedido = envelope.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "Body")?.Elements().FirstOrDefault();

            string falha = null;
            XElement resposta = null;
            if (pedido == null)
                falha = "Envelope sem mensagem no Body";
            else if (!pedido.Name.NamespaceName.EndsWith(versao.Substring(versao.IndexOf('_') + 1), StringComparison.OrdinalIgnoreCase))
                falha = $"A mensagem ({pedido.Name.NamespaceName}) não é da versão {versao}";
            else if (!string.Equals(pedido.Name.LocalName, metodo + "WS", StringComparison.OrdinalIgnoreCase))
                falha = $"O método {metodo} não recebe {pedido.Name.LocalName}";
            else if (pedido.Element(pedido.Name.Namespace + "cabecalhoTransacao") == null)
                falha = "Mensagem sem cabecalhoTransacao";
            else
            {
                try
                {
                    resposta = XElement.Parse(RespostaPtu.Responder(pedido.ToString()));
                }
                catch (ArgumentException ex)
                {
                    falha = ex.Message;
                }
            }

            var corpo = resposta ?? new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", falha));
            var saida = new XDocument(new XDeclaration("1.0", encoding.WebName.ToUpperInvariant(), null),
                new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", corpo)));
            context.Response.StatusCode = resposta == null ? 500 : 200;
            context.Response.ContentType = "text/xml";
            context.Response.Charset = encoding.WebName;
            context.Response.ContentEncoding = encoding;
            using (var escritor = new StringWriterCom(encoding))
            {
                saida.Save(escritor, SaveOptions.DisableFormatting);
                context.Response.Write(escritor.ToString());
            }
        }

        /// <summary>A StringWriter that states the encoding the reply is written in.</summary>
        private class StringWriterCom : StringWriter
        {
            public StringWriterCom(Encoding encoding) { Encoding = encoding; }

            public override Encoding Encoding { get; }
        }
    }
}
