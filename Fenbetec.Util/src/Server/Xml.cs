/*
 * Serializes and deserializes XML through one ExtendedXmlSerializer, which the constructor creates
 * and every call reuses.
 */
using ExtendedXmlSerialization;
using Fenbetec.Dominio.Util;

namespace Fenbetec.Util.Server
{
    public class Xml : IXml
    {

        private readonly ExtendedXmlSerializer _serializer;

        public Xml()
        {
            _serializer = new ExtendedXmlSerializer();
        }

        public string Serializar<T>(T objeto)
        {
            return _serializer.Serialize(objeto);
        }

        public T Deserializar<T>(string source)
        {
            return _serializer.Deserialize<T>(source);
        }

    }
}
