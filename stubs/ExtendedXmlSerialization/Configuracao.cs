// Stand-in for ExtendedXmlSerialization (not served): the per-type configurations and the
// factory that holds them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ExtendedXmlSerialization
{
    public interface IExtendedXmlSerializerConfig
    {
        Type Type { get; }
        /// <summary>Name of the property that identifies an object reference, or null.</summary>
        string ObjectReferenceProperty { get; }
    }

    public abstract class ExtendedXmlSerializerConfig<T> : IExtendedXmlSerializerConfig
    {
        public Type Type => typeof(T);

        public string ObjectReferenceProperty { get; private set; }

        public void ObjectReference(Expression<Func<T, object>> propertyExpression)
        {
            var corpo = propertyExpression.Body is UnaryExpression conversao ? conversao.Operand : propertyExpression.Body;
            ObjectReferenceProperty = ((MemberExpression)corpo).Member.Name;
        }
    }

    public interface ISerializationToolsFactory
    {
        IExtendedXmlSerializerConfig GetConfiguration(Type type);
    }

    public class SimpleSerializationToolsFactory : ISerializationToolsFactory
    {
        public List<IExtendedXmlSerializerConfig> Configurations { get; set; } = new List<IExtendedXmlSerializerConfig>();

        public IExtendedXmlSerializerConfig GetConfiguration(Type type) => Configurations.FirstOrDefault(c => c.Type == type);
    }
}
