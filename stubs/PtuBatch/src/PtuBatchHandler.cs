// Stand-in for the PTU Batch server (setLoteInadimplencia, the default lots), not the real one. POST
// /PtuBatch/inadimplencia/v2/solicitarBaixa (PTU 10.0 on) or /PtuBatch/inadimplencia/solicitarBaixa (9.1, whose
// "//" the proxy merges) with a SOAP envelope whose Body holds the lot. It answers with an envelope (same SOAP
// namespace) whose Body holds respostaSolicitarBaixa in the lot's namespace: the lot number, a protocol made of it
// ("9" and the number in 11 digits), the service version of the path (v1, v2), the number of beneficiario elements
// and the day received. A lot without numeroLote, or another path, gets a SOAP fault (HTTP 500, faultstring).
using System;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.Linq;

namespace PtuBatch
{
    public class PtuBatchHandler : IHttpHandler
    {
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var caminho = context.Request.Path.TrimEnd('/');
            var soap = XNamespace.Get("http://www.w3.org/2003/05/soap-envelope");
            XElement resposta = null;
            string falha;
            if (context.Request.HttpMethod != "POST" || !caminho.EndsWith("/solicitarBaixa", StringComparison.Ordinal) || !caminho.Contains("/inadimplencia"))
                falha = "Serviço inexistente: " + context.Request.HttpMethod + " " + context.Request.Path;
            else
            {
                XDocument envelope;
                using (var leitor = XmlReader.Create(context.Request.InputStream))
                    envelope = XDocument.Load(leitor);
                soap = envelope.Root.Name.Namespace;
                var lote = envelope.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "Body")?.Elements().FirstOrDefault();
                var numero = lote?.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName == "numeroLote")?.Value.Trim();
                if (string.IsNullOrEmpty(numero))
                    falha = "Lote sem numeroLote";
                else
                {
                    falha = null;
                    var ns = lote.Name.Namespace;
                    var digitos = numero.PadLeft(11, '0');
                    resposta = new XElement(ns + "respostaSolicitarBaixa",
                        new XElement(ns + "numeroLote", numero),
                        new XElement(ns + "protocolo", "9" + digitos.Substring(digitos.Length - 11)),
                        new XElement(ns + "versaoServico", caminho.Contains("/v2/") ? "v2" : "v1"),
                        new XElement(ns + "quantidadeBeneficiarios", lote.Descendants().Count(e => e.Name.LocalName == "beneficiario")),
                        new XElement(ns + "dataRecebimento", DateTime.Today.ToString("yyyy-MM-dd")));
                }
            }

            var corpo = resposta ?? new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", falha));
            context.Response.StatusCode = resposta == null ? 500 : 200;
            context.Response.ContentType = "text/xml";
            context.Response.Charset = "utf-8";
            context.Response.Write(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", corpo))
                .ToString(SaveOptions.DisableFormatting));
        }
    }
}
