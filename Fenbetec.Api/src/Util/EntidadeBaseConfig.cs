/*
 * Configures XML serialization of any EntidadeBase subtype to track object identity by its Id
 * property.
 */
using ExtendedXmlSerialization;
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Api.Util
{
    public class EntidadeBaseConfig<T> : ExtendedXmlSerializerConfig<T> where T : EntidadeBase
    {
        public EntidadeBaseConfig() { 
            ObjectReference(p => p.Id);
        }
    }
}
