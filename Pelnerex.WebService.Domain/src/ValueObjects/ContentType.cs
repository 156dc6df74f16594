/*
 * Wraps a media-type string for SOAP requests; each static property builds a new instance whose
 * value ends with a semicolon.
 */
namespace Pelnerex.WebService.Domain.ValueObjects
{
    public class ContentType
    {
        private ContentType(string value)
        {
            Value = value;
        }
        public string Value { get; set; }
        public static ContentType ApplicationSoapXml => new ContentType("application/soap+xml;");
        public static ContentType TextXml => new ContentType("text/xml;");
    }
}
