using System.Xml.Schema;
using System.Xml.Serialization;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Ans.Tiss.Dominio.Extensoes
{
    /// <summary>
    ///     Extensões XML
    /// </summary>
    public static class XmlTools
    {
        /// <summary>
        ///     Converte um objeto XML para xml string com os namespaces padrão ANS
        /// </summary>
        /// <typeparam name="T">Objeto</typeparam>
        /// <param name="input">Objeto XML</param>
        public static string ToXmlStringPadraoAns<T>(this T input)
        {
            // Maps the three prefixes to the regulator, XML digital signature and schema-instance
            // namespaces, so elements serialize as ans:, ds: and xsi: rather than with generated
            // prefixes.
            var ns = new XmlSerializerNamespaces();
            ns.Add("ans", "http://www.ans.gov.br/padroes/tiss/schemas");
            ns.Add("ds", "http://www.w3.org/2000/09/xmldsig#");
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            return input.ToXmlString(ns, false, true);
        }
    }
}
