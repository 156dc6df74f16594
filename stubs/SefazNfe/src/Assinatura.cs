// Stand-in for the SEFAZ NF-e web services: checks the XML signatures of a message with
// System.Security.Cryptography.Xml, as the server does before taking it.
using System.Linq;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace SefazNfe
{
    public static class Assinatura
    {
        /// <summary>
        /// Each element named in tags must be the target of a signature (Reference URI "#" + its Id, or the whole
        /// document when it has no Id), and every signature in the document must check against the certificate in
        /// its KeyInfo. Returns null when all is right, else what is wrong.
        /// </summary>
        public static string Verificar(XmlDocument documento, params string[] tags)
        {
            var assinaturas = documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>().ToList();
            foreach (var tag in tags)
                foreach (var elemento in documento.GetElementsByTagName(tag).OfType<XmlElement>())
                {
                    var id = elemento.GetAttribute("Id");
                    var alvo = id == "" ? "" : "#" + id;
                    if (!assinaturas.Any(a => Uri(a) == alvo))
                        return "Elemento " + tag + (id == "" ? "" : " (Id " + id + ")") + " sem assinatura";
                }

            foreach (var assinatura in assinaturas)
            {
                var signedXml = new SignedXml(documento);
                signedXml.LoadXml(assinatura);
                if (!signedXml.CheckSignature())
                    return "Assinatura digital inválida (referência \"" + Uri(assinatura) + "\")";
            }
            return null;
        }

        static string Uri(XmlElement assinatura)
        {
            var referencia = assinatura.GetElementsByTagName("Reference", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>().FirstOrDefault();
            return referencia?.GetAttribute("URI") ?? "";
        }
    }
}
