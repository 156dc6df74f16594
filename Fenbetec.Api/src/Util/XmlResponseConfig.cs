/*
 * Builds an ExtendedXmlSerializer configured for every EntidadeBase subclass found in the domain
 * assembly and in loaded assemblies whose type names share the given assembly's leading name
 * segment. Each such type gets an EntidadeBaseConfig created through reflection.
 */
using ExtendedXmlSerialization;
using Fenbetec.Dominio.Entidades;
using System;
using System.Linq;
using System.Reflection;

namespace Fenbetec.Api.Util
{
    public class XmlResponseConfig
    {
        public ExtendedXmlSerializer RegistrarEntidades(Assembly assembly)
        {
            var tools = new SimpleSerializationToolsFactory();
            var tiposDominio = typeof(EntidadeBase).Assembly.GetTypes();
            // Keeps the text before the first dot, e.g. "Fenbetec.Api, Version=..." gives
            // "Fenbetec".
            var currentNamespace = assembly.FullName.Split('.').FirstOrDefault();

            // Union drops types found by both the prefix scan and the domain assembly, so each
            // entity is configured once; the last filter excludes EntidadeBase itself and
            // non-entity classes.
            var tipos = AppDomain.CurrentDomain.GetAssemblies()
              .SelectMany(t => t.GetTypes())
              .Where(p => p.IsClass && p.FullName.StartsWith(currentNamespace))
              .Union(tiposDominio).Where(x => x.IsSubclassOf(typeof(EntidadeBase)));
            
            foreach (var tipo in tipos)
            {
                try
                {
                    var type = typeof(EntidadeBaseConfig<>);
                    var typeArgs = new[] {
                        tipo,
                    };
                    var constructed = type.MakeGenericType(typeArgs);
                    var inst = Activator.CreateInstance(constructed) as IExtendedXmlSerializerConfig;
                    tools.Configurations.Add(inst);
                }
                catch (Exception e)
                {
                    // Any failure is written to the console and rethrown, so one bad type aborts
                    // building the serializer.
                    Console.WriteLine(e);
                    throw;
                }
            }

            return new ExtendedXmlSerializer(tools);
        }
    }
}
