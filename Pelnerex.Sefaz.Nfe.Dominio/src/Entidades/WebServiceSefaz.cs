/*
 * Maps a service, an environment and a state to a web service address, and wraps data for the SOAP
 * call made to it. GetUrl sends a state through Virtuais to a shared authorizer or keeps the
 * state's own name, then joins that authorizer's host and path from Autorizadores. GetHeaderXml
 * and GetBodyXml build the header and body in the WSDL namespace of the service name they are
 * given. GetRetorno finds the named return element in the response and deserializes it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Pelnerex.Sefaz.Nfe.Dominio.ObjetosValor;

namespace Pelnerex.Sefaz.Nfe.Dominio.Entidades
{
    /// <summary>
    /// Endereços dos serviços NF-e 3.10 publicados por autorizador (próprios, SVRS e SVAN) e montagem
    /// do cabeçalho (nfeCabecMsg), do corpo (nfeDadosMsg) e da leitura do retorno no envelope SOAP.
    /// O app setting urlSefazNfe, quando presente, troca o esquema e o host publicados pelos seus
    /// (ex. http://127.0.0.1:8080/SefazNfe), mantendo o caminho do serviço.
    /// </summary>
    internal static class WebServiceSefaz
    {
        /// <summary>
        /// Namespace of the NF-e documents. GetRetorno looks up return elements in it, and the
        /// return classes use it for their XmlRoot.
        /// </summary>
        internal const string NamespaceNfe = "http://www.portalfiscal.inf.br/nfe";
        /// <summary>
        /// Ends with a slash so a service name can be appended; NfeConsulta2, for example, gives a
        /// namespace ending in /wsdl/NfeConsulta2.
        /// </summary>
        internal const string NamespaceWsdl = "http://www.portalfiscal.inf.br/nfe/wsdl/";

        /// <summary>
        /// Order matters: GetUrl reads path index 2 plus the member's value, so NfeAutorizacao
        /// reads index 2 and RecepcaoEvento index 5, matching the path order in Autorizadores.
        /// </summary>
        internal enum Servico { NfeAutorizacao, NfeRetAutorizacao, NfeConsulta, RecepcaoEvento }

        // autorizador -> (host homologação, host produção, caminhos de NfeAutorizacao, NfeRetAutorizacao, NfeConsulta2, RecepcaoEvento)
        private static readonly Dictionary<string, string[]> Autorizadores = new Dictionary<string, string[]>
        {
            { "AM", new[] { "homnfe.sefaz.am.gov.br", "nfe.sefaz.am.gov.br", "/services2/services/NfeAutorizacao", "/services2/services/NfeRetAutorizacao", "/services2/services/NfeConsulta2", "/services2/services/RecepcaoEvento" } },
            { "BA", new[] { "hnfe.sefaz.ba.gov.br", "nfe.sefaz.ba.gov.br", "/webservices/NfeAutorizacao/NfeAutorizacao.asmx", "/webservices/NfeRetAutorizacao/NfeRetAutorizacao.asmx", "/webservices/nfenw/NfeConsulta2.asmx", "/webservices/sre/recepcaoevento.asmx" } },
            { "CE", new[] { "nfeh.sefaz.ce.gov.br", "nfe.sefaz.ce.gov.br", "/nfe2/services/NfeAutorizacao", "/nfe2/services/NfeRetAutorizacao", "/nfe2/services/NfeConsulta2", "/nfe2/services/RecepcaoEvento" } },
            { "GO", new[] { "homolog.sefaz.go.gov.br", "nfe.sefaz.go.gov.br", "/nfe/services/v2/NfeAutorizacao", "/nfe/services/v2/NfeRetAutorizacao", "/nfe/services/v2/NfeConsulta2", "/nfe/services/v2/RecepcaoEvento" } },
            { "MG", new[] { "hnfe.fazenda.mg.gov.br", "nfe.fazenda.mg.gov.br", "/nfe2/services/NfeAutorizacao", "/nfe2/services/NfeRetAutorizacao", "/nfe2/services/NfeConsulta2", "/nfe2/services/RecepcaoEvento" } },
            { "MS", new[] { "homologacao.nfe.ms.gov.br", "nfe.fazenda.ms.gov.br", "/ws/NfeAutorizacao", "/ws/NfeRetAutorizacao", "/ws/NfeConsulta2", "/ws/RecepcaoEvento" } },
            { "MT", new[] { "homologacao.sefaz.mt.gov.br", "nfe.sefaz.mt.gov.br", "/nfews/v2/services/NfeAutorizacao", "/nfews/v2/services/NfeRetAutorizacao", "/nfews/v2/services/NfeConsulta2", "/nfews/v2/services/RecepcaoEvento" } },
            { "PE", new[] { "nfehomolog.sefaz.pe.gov.br", "nfe.sefaz.pe.gov.br", "/nfe-service/services/NfeAutorizacao", "/nfe-service/services/NfeRetAutorizacao", "/nfe-service/services/NfeConsulta2", "/nfe-service/services/RecepcaoEvento" } },
            { "PR", new[] { "homologacao.nfe.fazenda.pr.gov.br", "nfe.fazenda.pr.gov.br", "/nfe/NFeAutorizacao3", "/nfe/NFeRetAutorizacao3", "/nfe/NFeConsulta3", "/nfe/NFeRecepcaoEvento" } },
            { "RS", new[] { "nfe-homologacao.sefazrs.rs.gov.br", "nfe.sefazrs.rs.gov.br", "/ws/NfeAutorizacao/NFeAutorizacao.asmx", "/ws/NfeRetAutorizacao/NFeRetAutorizacao.asmx", "/ws/NfeConsulta/NfeConsulta2.asmx", "/ws/recepcaoevento/recepcaoevento.asmx" } },
            { "SP", new[] { "homologacao.nfe.fazenda.sp.gov.br", "nfe.fazenda.sp.gov.br", "/ws/nfeautorizacao.asmx", "/ws/nferetautorizacao.asmx", "/ws/nfeconsulta2.asmx", "/ws/recepcaoevento.asmx" } },
            { "SVAN", new[] { "hom.sefazvirtual.fazenda.gov.br", "www.sefazvirtual.fazenda.gov.br", "/NfeAutorizacao/NfeAutorizacao.asmx", "/NfeRetAutorizacao/NfeRetAutorizacao.asmx", "/NfeConsulta2/NfeConsulta2.asmx", "/RecepcaoEvento/RecepcaoEvento.asmx" } },
            { "SVRS", new[] { "nfe-homologacao.svrs.rs.gov.br", "nfe.svrs.rs.gov.br", "/ws/NfeAutorizacao/NFeAutorizacao.asmx", "/ws/NfeRetAutorizacao/NFeRetAutorizacao.asmx", "/ws/NfeConsulta/NfeConsulta2.asmx", "/ws/recepcaoevento/recepcaoevento.asmx" } }
        };

        // UFs sem autorizador próprio
        private static readonly Dictionary<Uf, string> Virtuais = new Dictionary<Uf, string>
        {
            { Uf.MA, "SVAN" }, { Uf.PA, "SVAN" },
            { Uf.AC, "SVRS" }, { Uf.AL, "SVRS" }, { Uf.AP, "SVRS" }, { Uf.DF, "SVRS" }, { Uf.ES, "SVRS" },
            { Uf.PB, "SVRS" }, { Uf.PI, "SVRS" }, { Uf.RJ, "SVRS" }, { Uf.RN, "SVRS" }, { Uf.RO, "SVRS" },
            { Uf.RR, "SVRS" }, { Uf.SC, "SVRS" }, { Uf.SE, "SVRS" }, { Uf.TO, "SVRS" }
        };

        /// <summary>
        /// Endereço do serviço para a UF e o ambiente; null para uma UF sem autorizador (EX).
        /// </summary>
        internal static string GetUrl(Servico servico, TipoAmbiente tipoAmbiente, Uf uf)
        {
            string autorizador;
            // A state with a shared authorizer maps to SVAN or SVRS, for example Uf.SC to SVRS.
            // Any other state is looked up by its own name, for example Uf.SP as SP.
            if (!Virtuais.TryGetValue(uf, out autorizador))
                autorizador = uf.ToString();

            string[] enderecos;
            if (!Autorizadores.TryGetValue(autorizador, out enderecos))
                return null;

            // Index 0 is the homologation host and index 1 the production host; any environment
            // other than Producao gets the homologation host.
            var host = "https://" + (tipoAmbiente == TipoAmbiente.Producao ? enderecos[1] : enderecos[0]);
            // Read on each call. It replaces the scheme and host for both environments, and
            // TrimEnd keeps a single slash before the path, so an override ending in /SefazNfe/
            // plus the SP consultation path gives /SefazNfe/ws/nfeconsulta2.asmx.
            var urlSefazNfe = ConfigurationManager.AppSettings["urlSefazNfe"];
            if (!string.IsNullOrWhiteSpace(urlSefazNfe))
                host = urlSefazNfe.TrimEnd('/');

            return host + enderecos[2 + (int)servico];
        }

        internal static string GetHeaderXml(string servicoWsdl, Uf uf, string versaoDados)
        {
            XNamespace ns = NamespaceWsdl + servicoWsdl;
            // cUF is the Uf enum's integer value, not its name. All elements share one namespace,
            // written once as a default xmlns, and DisableFormatting yields a single line.
            return new XElement(ns + "nfeCabecMsg",
                new XElement(ns + "cUF", (int)uf),
                new XElement(ns + "versaoDados", versaoDados)).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// O documento entra como está (sem a declaração XML), para não alterar o que foi assinado.
        /// </summary>
        internal static string GetBodyXml(string servicoWsdl, string xml)
        {
            // Only a declaration at the very start, after optional whitespace, is removed, such as
            // a leading <?xml version="1.0"?> before <NFe>. Null input gives an empty body.
            xml = Regex.Replace(xml ?? string.Empty, @"^\s*<\?xml[^>]*\?>", string.Empty);
            // Built by concatenation, so the document goes in without escaping or checks, and a
            // child with no xmlns of its own falls into this WSDL namespace.
            return "<nfeDadosMsg xmlns=\"" + NamespaceWsdl + servicoWsdl + "\">" + xml + "</nfeDadosMsg>";
        }

        /// <summary>
        /// O elemento de retorno (no namespace da NF-e) dentro do Body do envelope, desserializado.
        /// </summary>
        internal static T GetRetorno<T>(string envelope, string elemento)
        {
            // Descendants searches the whole envelope and takes the first match in document order,
            // whatever element wraps it. A malformed envelope makes Parse throw.
            var retorno = XElement.Parse(envelope).Descendants(XName.Get(elemento, NamespaceNfe)).FirstOrDefault();
            if (retorno == null)
                throw new System.InvalidOperationException("Retorno " + elemento + " inexiste na resposta: " + envelope);

            // A new serializer is built on each call and reads only this element's subtree. T's
            // XmlRoot must name the same element and namespace, or Deserialize throws.
            using (var reader = retorno.CreateReader())
                return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
