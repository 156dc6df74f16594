/*
 * XML helpers built on XmlSerializer. Extension methods turn an object into XML text and text back
 * into a typed object, and ToObject chains the two to map one type onto another whose serialized
 * shape matches. RemoveAllNamespaces rebuilds the tree using local names only, and SetNamespaces
 * can run it before putting one default namespace on the root. The local StringWriter subclass
 * reports the encoding it is given. The writers here pass UTF-8, so the declaration the serializer
 * writes names utf-8 instead of the base writer's UTF-16.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Fenbetec.Dominio.Extensoes
{
    public static class XmlTools
    {
        /// <summary>
        /// The serializer is built for the runtime type rather than T, so a derived object keeps
        /// its own members. A null input throws at GetType.
        /// </summary>
        public static string ToXmlString<T>(this T input)
        {
            var writer = new StringWriter(Encoding.UTF8);
            var ser = new XmlSerializer(input.GetType());
            ser.Serialize(writer, input);
            return writer.ToString();
        }

        public static string ToXmlString<T>(this T input, XmlSerializerNamespaces namespaces, bool omitXmlDeclaration = false, bool indent = true)
        {
            // The namespaces passed in are the ones declared on the root, in place of the
            // serializer's usual xsi and xsd declarations.
            var settings = new XmlWriterSettings { Indent = indent, OmitXmlDeclaration = omitXmlDeclaration };
            var ser = new XmlSerializer(input.GetType());
            using (var sww = new StringWriter(Encoding.UTF8))
            {
                using (var writer = XmlWriter.Create(sww, settings))
                {
                    ser.Serialize(writer, input, namespaces);
                    return sww.ToString();
                }
            }
        }

        /// <summary>
        /// The root attribute overrides the root element of the output. ToObject passes an empty
        /// one, which leaves the type's own root name.
        /// </summary>
        public static string ToXmlString<T>(this T input, XmlRootAttribute xmlRootAttribute)
        {
            var writer = new StringWriter(Encoding.UTF8);
            var ser = new XmlSerializer(input.GetType(), xmlRootAttribute);
            ser.Serialize(writer, input);
            return writer.ToString();
        }

        /// <summary>
        /// Writes XML without a declaration. By default it also drops the xsd and xsi namespace
        /// declarations that XmlSerializer adds to the root (the xsi one only when nothing uses it).
        /// </summary>
        public static string ToXmlOmitXmlDeclaration<T>(this T input, bool indent = true, bool removeXsd = true,
            bool removeXsi = true)
        {
            var ser = new XmlSerializer(input.GetType());
            var settings = new XmlWriterSettings { Indent = indent, OmitXmlDeclaration = true };
            string xmlSerializado;
            using (var sww = new StringWriter(Encoding.UTF8))
            {
                using (var writer = XmlWriter.Create(sww, settings))
                {
                    ser.Serialize(writer, input);
                    xmlSerializado = sww.ToString();
                }
            }
            if (removeXsd)
            {
                // Only the exact text, with its leading space and double quotes, is removed.
                xmlSerializado = xmlSerializado.Replace(" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", string.Empty);
            }

            // The xsi declaration stays while an element still uses the prefix (xsi:nil of a null nullable member),
            // or the text would not parse.
            var semXsi = xmlSerializado.Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", string.Empty);
            if (removeXsi && !semXsi.Contains("xsi:"))
            {
                xmlSerializado = semXsi;
            }

            return xmlSerializado;
        }

        public static T XmlToObject<T>(this string xml)
        {
            // Loading into XmlDocument first makes malformed text throw an XmlException before
            // deserialization. The document's OuterXml is then deserialized.
            var xdoc = new XmlDocument();
            xdoc.Load(new StringReader(xml));

            object instance;
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(xdoc.OuterXml))
                instance = serializer.Deserialize(reader);
            return (T)instance;
        }

        public static T ToObject<T>(this object source)
        {
            // T must accept the root element written for the source type, so both types need the
            // same root name, for example the same class name or XmlRoot.
            return ToXmlString(source, new XmlRootAttribute()).XmlToObject<T>();
        }

        public static T ToObject<T>(this object source, XmlRootAttribute xmlRootAttribute)
        {
            return ToXmlString(source, xmlRootAttribute).XmlToObject<T>();
        }

        public static string SetNamespaces(this string xml, string nameSpace, bool removeAllNamespacesBefore=true)
        {
            // With the default flag, every prefix and namespace is stripped first, so the
            // namespace set below is the only one left.
            if (removeAllNamespacesBefore)
            {
                xml = RemoveAllNamespaces(xml);
            }

            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            xmlDoc.DocumentElement?.SetAttribute("xmlns", nameSpace);

            return xmlDoc.InnerXml;
        }
       
        public static string RemoveAllNamespaces(this string xmlDocument)
        {
            return RemoveAllNamespaces(XElement.Parse(xmlDocument)).ToString();
        }

        private static XElement RemoveAllNamespaces(XElement xmlDocument)
        {
            // An element that has child elements is rebuilt from local names and recursed into,
            // but its attributes and any mixed text are not copied. For example, <a:x xmlns:a="u"
            // id="1"><a:y k="2">t</a:y></a:x> becomes <x><y k="2">t</y></x>.
            if (xmlDocument.HasElements)
            {
                return new XElement(xmlDocument.Name.LocalName, xmlDocument.Elements().Select(RemoveAllNamespaces));
            }

            var xElement = new XElement(xmlDocument.Name.LocalName);
            xElement.Value = xmlDocument.Value;

            // Attributes on leaf elements are copied under their original names, so an attribute
            // in a namespace keeps that namespace.
            foreach (var attribute in xmlDocument.Attributes())
            {
                xElement.Add(attribute);
            }

            return xElement;
        }

        /// <summary>
        /// A call that passes only the text picks the overload above, because C# prefers the
        /// candidate that needs no default arguments. This one runs only when the flag is written
        /// out.
        /// </summary>
        public static T XmlToObject<T>(this string xml, bool withOutXmlns = false)
        {
            var xdoc = new XmlDocument();
            xdoc.Load(new StringReader(xml));

            var xmlLimpo = xdoc.OuterXml;

            // The pattern deletes every xmlns and xmlns:prefix declaration, such as xmlns:a="u",
            // but leaves prefixed names like a:x as they are. The text must therefore use no
            // prefixes for the result to deserialize.
            if (withOutXmlns)
                xmlLimpo = Regex.Replace(xdoc.OuterXml, @"(xmlns:?[^=]*=[""][^""]*[""])", "",
                    RegexOptions.IgnoreCase | RegexOptions.Multiline);

            object instance;

            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(xmlLimpo))
                instance = serializer.Deserialize(reader);
            return (T)instance;
        }
    }

    /// <summary>
    /// Inside this namespace the class hides System.IO.StringWriter, so code here that writes new
    /// StringWriter(Encoding.UTF8) gets this type. XmlWriter and XmlSerializer take the encoding
    /// for the declaration from it.
    /// </summary>
    public class StringWriter : System.IO.StringWriter
    {
        private readonly Encoding _encoding;

        public override Encoding Encoding => _encoding;

        public StringWriter(Encoding encoding)
        {
            _encoding = encoding;
        }
    }
}
