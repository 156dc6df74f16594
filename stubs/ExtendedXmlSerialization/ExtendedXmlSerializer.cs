// Stand-in for ExtendedXmlSerialization (not served): Serialize/Deserialize with
// System.Xml.Serialization.XmlSerializer underneath. The configurations are kept (GetConfiguration)
// but XmlSerializer writes plain trees: ObjectReference is recorded, not applied.
using System;
using System.IO;
using System.Xml.Serialization;

namespace ExtendedXmlSerialization
{
    public class ExtendedXmlSerializer
    {
        public ExtendedXmlSerializer() : this(new SimpleSerializationToolsFactory())
        {
        }

        public ExtendedXmlSerializer(ISerializationToolsFactory toolsFactory)
        {
            SerializationToolsFactory = toolsFactory;
        }

        public ISerializationToolsFactory SerializationToolsFactory { get; }

        public string Serialize(object o)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(o.GetType()).Serialize(writer, o);
                return writer.ToString();
            }
        }

        public T Deserialize<T>(string xml) => (T)Deserialize(xml, typeof(T));

        public object Deserialize(string xml, Type type)
        {
            using (var reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
