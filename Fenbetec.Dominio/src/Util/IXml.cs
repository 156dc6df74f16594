/*
 * Generic XML conversion between an object and a string, both directions.
 */
namespace Fenbetec.Dominio.Util
{
    public interface IXml
    {
        string Serializar<T>(T objeto);
        T Deserializar<T>(string source);
    }
}
