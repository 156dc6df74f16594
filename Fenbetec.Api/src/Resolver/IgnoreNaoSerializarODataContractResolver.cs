/*
 * This contract resolver keeps camel-case JSON property names and hides every member marked with
 * the NaoSerializarOData attribute, replacing its ShouldSerialize with a predicate that always
 * returns false.
 */
using Fenbetec.Dominio.Validacoes;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace Fenbetec.Api.Resolver
{
    public class IgnoreNaoSerializarODataContractResolver : CamelCasePropertyNamesContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            if (member.GetCustomAttributes(typeof(NaoSerializarOData), true).Length > 0)
            {
                property.ShouldSerialize = instance =>
                {
                    return false;
                };
            }

            return property;
        }
    }
}
