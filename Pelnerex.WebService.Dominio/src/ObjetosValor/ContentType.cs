/*
 * Wraps a media-type string; each static property returns a new instance, and the trailing
 * semicolon lets callers append a charset parameter.
 */
using System.Diagnostics.CodeAnalysis;

namespace Pelnerex.WebService.Dominio.ObjetosValor
{
    public class ContentType
    {
        private ContentType(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public static ContentType ApplicationSoapXml => new ContentType("application/soap+xml;"); // Para Soap 1.2
        public static ContentType TextXml => new ContentType("text/xml;"); // Para Soap 1.1
    }
}
