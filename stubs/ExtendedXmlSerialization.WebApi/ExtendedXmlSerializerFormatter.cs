// Stand-in for ExtendedXmlSerialization.WebApi (not served): RegisterExtendedXmlSerializer puts an
// XML media type formatter over the given serializer in place of Web API's XmlFormatter.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;

namespace ExtendedXmlSerialization.WebApi
{
    public static class HttpConfigurationExtensions
    {
        public static void RegisterExtendedXmlSerializer(this HttpConfiguration config, ExtendedXmlSerializer serializer)
        {
            var indice = config.Formatters.IndexOf(config.Formatters.XmlFormatter);
            var formatter = new ExtendedXmlSerializerFormatter(serializer);
            if (indice < 0)
            {
                config.Formatters.Add(formatter);
                return;
            }
            config.Formatters.RemoveAt(indice);
            config.Formatters.Insert(indice, formatter);
        }
    }

    public class ExtendedXmlSerializerFormatter : MediaTypeFormatter
    {
        private readonly ExtendedXmlSerializer _serializer;

        public ExtendedXmlSerializerFormatter(ExtendedXmlSerializer serializer)
        {
            _serializer = serializer;
            SupportedMediaTypes.Add(new MediaTypeHeaderValue("application/xml"));
            SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/xml"));
            SupportedEncodings.Add(new UTF8Encoding(false));
        }

        public override bool CanReadType(Type type) => true;

        public override bool CanWriteType(Type type) => true;

        public override async Task<object> ReadFromStreamAsync(Type type, Stream readStream, HttpContent content, IFormatterLogger formatterLogger)
        {
            var xml = await new StreamReader(readStream, SelectCharacterEncoding(content?.Headers)).ReadToEndAsync();
            return _serializer.Deserialize(xml, type);
        }

        public override async Task WriteToStreamAsync(Type type, object value, Stream writeStream, HttpContent content, TransportContext transportContext)
        {
            if (value == null) return;
            var bytes = SelectCharacterEncoding(content?.Headers).GetBytes(_serializer.Serialize(value));
            await writeStream.WriteAsync(bytes, 0, bytes.Length);
        }
    }
}
