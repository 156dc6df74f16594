/*
 * Uses reflection to describe types as dictionaries for a JavaScript client: validation rules per
 * property, a grid data-source schema with field types and sort order, and an audit-grid schema
 * whose fields can follow dotted paths into related types. Type mapping and name casing come from
 * helpers such as DefinicaoTools.GetJsEquivalent and FromPascalToCamelCase. GetType resolves a
 * type by name across the loaded assemblies. The methods share no state and build new dictionaries
 * on every call.
 */
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Dominio.Servicos
{
    public static class ServicoDefinicao
    {
        /// <summary>
        /// Builds a map from property name to validation rules for a web client. Nested types that
        /// implement IRetorno are flattened into "parent.child" keys, and tiposVisitados stops
        /// recursion on types already seen on the path from the root.
        /// </summary>
        public static Dictionary<string, object> ExportarRegrasValidacao<T>(Type parentType = null, List<Type> tiposVisitados = null)
        {
            // The same list travels down the recursion, so callers at the root can leave it null.
            tiposVisitados = tiposVisitados ?? new List<Type>();

            var defs = new Dictionary<string, object>();
            // parentType is null only at the root call, where T itself is described.
            var type = parentType ?? typeof(T);
            // The current type is recorded before its properties are walked, so a property whose
            // type is this type, or any type already on the path, is not expanded again.
            tiposVisitados.Add(type);
            foreach (var prop in type.GetProperties())
            {
                // Each property gets its own copy of the path, so types visited while expanding
                // one property do not block a sibling property of the same type; a type with two
                // properties of one IRetorno type expands both.
                var visitadosPropriedade = new List<Type>(tiposVisitados);
                // Only attributes deriving from ValidationAttribute are read, inherited ones
                // included; the switch keys on the attribute's class name, and unrecognized
                // attributes add no rule.
                foreach (var cr in prop.GetCustomAttributes(typeof(ValidationAttribute), true).OfType<ValidationAttribute>())
                {
                    var attribute = new Dictionary<string, object>();
                    // Each rule is stored under the property name with the rule name given as the
                    // last argument; RequiredAttribute and ObrigatorioAttribute both become the
                    // same notEmpty rule.
                    switch (cr.GetType().Name)
                    {
                        case "RequiredAttribute":
                            attribute.Add("notEmpty", "true");
                            defs.AddOrExtendExistent(prop.Name, attribute, "notEmpty");
                            break;
                        case "ObrigatorioAttribute":
                            attribute.Add("notEmpty", "true");
                            defs.AddOrExtendExistent(prop.Name, attribute, "notEmpty");
                            break;
                        case "SenhaForteAttribute":
                            // The client receives this fixed pattern whatever the attribute itself
                            // holds.
                            attribute.Add("senhaforte", @"[A-Za-z0-9_@./#&+-]{3,}$");
                            defs.AddOrExtendExistent(prop.Name, attribute, "senhaforte");
                            break;
                        case "IdenticoAttribute":
                            // The other field's name is passed through FromPascalToCamelCase so
                            // that it matches the client's field keys.
                            var id = new Dictionary<string, object>() { { "campo", ((IdenticoAttribute)cr).Campo.FromPascalToCamelCase() } };
                            defs.AddOrExtendExistent(prop.Name, id, "identical");
                            break;
                        case "ContaEmailAttribute":
                            attribute.Add("email", "true");
                            defs.AddOrExtendExistent(prop.Name, attribute, "email");
                            break;
                        case "MinLengthAttribute":
                            // MinLength, MaxLength and TamanhoString all feed the stringLength
                            // rule, each supplying min, max or both.
                            var minLength = new Dictionary<string, object>() { { "min", ((MinLengthAttribute)cr).Length }
                        };
                            defs.AddOrExtendExistent(prop.Name, minLength, "stringLength");
                            break;
                        case "MaxLengthAttribute":
                            var maxLength = new Dictionary<string, object>() { { "max", ((MaxLengthAttribute)cr).Length }
                        };
                            defs.AddOrExtendExistent(prop.Name, maxLength, "stringLength");
                            break;
                        case "TamanhoStringAttribute":
                            var values = new Dictionary<string, object>() {
                            { "max", ((TamanhoStringAttribute)cr).MaximumLength },
                            { "min", ((TamanhoStringAttribute)cr).MinimumLength }
                        };
                            defs.AddOrExtendExistent(prop.Name, values, "stringLength");
                            break;
                        case "RegularExpressionAttribute":
                            // The pattern is wrapped in ^( )$ so that the client must match the
                            // whole value; for example, \d{3} is sent as ^(\d{3})$.
                            var regEx = new Dictionary<string, object>() { { "regexp", $"^({((RegularExpressionAttribute)cr).Pattern})$" } };
                            defs.AddOrExtendExistent(prop.Name, regEx, "regexp");
                            break;
                        default:
                            break;
                    }

                    // Nested rules are pulled in only for a property whose type implements
                    // IRetorno and is not yet on the path; because this check sits inside the
                    // attribute loop, it runs only for properties that carry at least one
                    // validation attribute.
                    if (prop.PropertyType.GetInterfaces().Contains(typeof(IRetorno)) && !visitadosPropriedade.Contains(prop.PropertyType))
                    {
                        foreach (var item in ExportarRegrasValidacao<T>(prop.PropertyType, visitadosPropriedade))
                        {
                            // Child keys become parentName.childName, with both parts passed
                            // through FromPascalToCamelCase, so keys from deeper levels are
                            // converted again at each level.
                            defs.Add($"{prop.Name.FromPascalToCamelCase()}.{item.Key.FromPascalToCamelCase()}", item.Value);
                        }
                    }
                }
            }

            return defs;
        }

        /// <summary>
        /// Describes T as a grid data source: schema.fields maps each camelCased property name to
        /// its client type, sort lists the GridOrder-marked properties ordered by Ordem, and
        /// interfaces holds the names of the interfaces that T implements.
        /// </summary>
        public static Dictionary<string, object> ConverterEntidadeParaJson<T>() where T : new()
        {
            var columns = new Dictionary<string, object>();
            var crudEntity = typeof(T);
            var ordenacoes = new List<GridOrderParams>();
            foreach (var c in crudEntity.GetProperties())
            {
                var scheme = new Dictionary<string, object>();

                // For a generic list property the element type is described instead of the list,
                // so List<int> is mapped like int.
                var tipoPropriedade = c.PropertyType.IsGenericList() ? (c.PropertyType.GetTypeInfo()).GenericTypeArguments.FirstOrDefault() : c.PropertyType;

                var jsEquivalent = tipoPropriedade.GetJsEquivalent();
                // A property with no JS equivalent is left out of fields, but its GridOrder
                // attribute is still read below.
                if (jsEquivalent != null)
                {
                    // Enums are sent as numbers, with the mapped equivalent placed under
                    // definicao.
                    if (EnumTools.IsEnum(tipoPropriedade))
                    {
                        scheme.Add("type", "number");
                        scheme.Add("definicao", jsEquivalent);
                        columns.Add(c.Name.FromPascalToCamelCase(), scheme);
                    }
                    else if (tipoPropriedade.GetInterfaces().Contains(typeof(IObjetoValor)))
                    {
                        // Value objects use the equivalent itself as the column entry, without a
                        // type wrapper.
                        columns.Add(c.Name.FromPascalToCamelCase(), jsEquivalent);
                    }
                    else
                    {
                        scheme.Add("type", jsEquivalent);
                        // Dates default to null and objects default to an empty object; other
                        // types get no defaultValue.
                        if (jsEquivalent.ToString() == "date")
                        {
                            scheme.Add("defaultValue", null);
                        }
                        else if (jsEquivalent.ToString() == "object")
                        {
                            scheme.Add("defaultValue", new {});
                        }
                        columns.Add(c.Name.FromPascalToCamelCase(), scheme);
                    }
                }

                // A property without GridOrder adds no sort entry.
                var gridOrder = (Validacoes.GridOrder)c.GetCustomAttribute(typeof(Validacoes.GridOrder), true);
                if (gridOrder != null)
                {
                    ordenacoes.Add(new GridOrderParams()
                    {
                        Field = c.Name.FromPascalToCamelCase(),
                        Dir = gridOrder.TipoOrdenacao == TipoOrdenacao.Ascendente ? "asc" : "desc",
                        Ordem = gridOrder.Ordem
                    });
                }
            }

            // When no property has GridOrder, the grid sorts by id descending; this default entry
            // keeps Ordem at 0.
            if (ordenacoes.Count == 0)
            {
                ordenacoes.Add(new GridOrderParams { Field = "id", Dir = "desc" });
            }

            // OrderBy is stable, so entries with equal Ordem keep the order in which they were
            // collected.
            return new Dictionary<string, object>()
            {
                { "schema", new Dictionary<string, object>() { { "id", "id" }, { "fields", columns } } },
                { "sort", ordenacoes.OrderBy(x => x.Ordem).Select(x => new { field = x.Field, dir = x.Dir }) },
                { "interfaces", crudEntity.GetInterfaces().Select(x => x.Name).ToArray() }
            };
        }

        /// <summary>
        /// Describes the audit-grid fields of tipo from ExibirAuditoria attributes; a null tipo, or
        /// one without such attributes, yields empty fields, and the sort is always id descending,
        /// sent as a single object rather than a list.
        /// </summary>
        public static Dictionary<string, object> ConverterEntidadeAuditoria(Type tipo)
        {
            var columns = new Dictionary<string, object>();
            if (tipo != null)
            {
                foreach (var p in tipo.GetProperties())
                {
                    var propiedade = (ExibirAuditoria)(p.GetCustomAttribute(typeof(ExibirAuditoria), true));
                    if (propiedade != null)
                    {
                        if (propiedade.Campos != null)
                        {
                            foreach (var campo in propiedade.Campos)
                            {
                                // The result must hold tipo and caminho entries, which give the
                                // field's type and key; a null result skips that field.
                                var valor = DefinicaoTools.EncontrarAtributo(p.PropertyType, campo, "");
                                if (valor != null)
                                {
                                    var definicaoCampo = new Dictionary<string, object>() { { "type", DefinicaoTools.GetJsEquivalent((Type)valor["tipo"]) } };
                                    columns.Add(valor["caminho"].ToString(),definicaoCampo);
                                }
                            }
                        }
                        if (propiedade.Objeto != null)
                        {
                            foreach (var objetos in propiedade.Objeto)
                            {
                                // Each entry is a dotted chain of type and property names,
                                // resolved one pair at a time, and the key starts from the
                                // camelCased property name.
                                var objetos_split = objetos.Split('.');
                                var caminho = p.Name.FromPascalToCamelCase();
                                Dictionary<string, object> jsc = new Dictionary<string, object>();
                                for (int i = 0; i < objetos_split.Length; i++)
                                {
                                    // Every type in every loaded assembly is scanned for this
                                    // simple name, and the first match wins; the scan repeats for
                                    // each segment of each entry.
                                    var objeto = AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => assembly.GetTypes(), (assembly, type) => new { assembly, type }).Where(c => c.type.Name == objetos_split[i]).Select(c => c.type).FirstOrDefault();
                                    // A segment is appended only when it names a loaded type that
                                    // has a property named by the next segment, and that
                                    // property's type becomes the field type; for example,
                                    // property Cliente with entry Pessoa.Nome gives
                                    // cliente.pessoa, typed from Pessoa.Nome.
                                    if (objeto != null && i + 1 < objetos_split.Length && objeto.GetProperty(objetos_split[i + 1]) != null)
                                    {
                                        caminho = caminho + "." + objetos_split[i].FromPascalToCamelCase();
                                        jsc = new Dictionary<string, object>() { { "type", objeto.GetProperty(objetos_split[i + 1]).PropertyType.GetJsEquivalent() } };
                                    }
                                    // The last segment is appended once the key holds a dot, so
                                    // the example ends as cliente.pessoa.nome.
                                    if (i == objetos_split.Length - 1 && caminho.Contains("."))
                                    {
                                        caminho = caminho + "." + objetos_split[i].FromPascalToCamelCase();
                                    }
                                }
                                // A chain in which no pair resolved leaves no dot in the key and
                                // is dropped; otherwise the field takes the type of the last pair
                                // that resolved.
                                if (caminho.Contains("."))
                                {
                                    columns.Add(caminho, jsc);
                                }
                            }
                        }
                        // Without Campos or Objeto, the property itself becomes one field, typed
                        // from its own type.
                        if (propiedade.Campos == null && propiedade.Objeto == null)
                        {
                            var jsEquivalent = p.PropertyType.GetJsEquivalent();
                            var scheme = new Dictionary<string, object>() { { "type", jsEquivalent } };
                            columns.Add(p.Name.FromPascalToCamelCase(), scheme);
                        }
                    }
                }
            }
            

            return new Dictionary<string, object>()
            {
                { "schema", new Dictionary<string, object>() { { "id", "id" }, { "fields", columns } } },
                { "sort", new {
                        field = "id",
                        dir = "desc"
                    }
                }
            };
        }

        public static Type GetType(string typeName)
        {
            // Type.GetType covers assembly-qualified names and types found in the calling assembly
            // or the core library.
            var type = Type.GetType(typeName);
            if (type != null) return type;

            // Otherwise the first loaded assembly that knows the full namespace-qualified name
            // wins; null means that no assembly matched.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                    return type;
            }
            return null;
        }
    }
}
