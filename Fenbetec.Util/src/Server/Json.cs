/*
 * Wraps Json.NET for serializing and deserializing with a chosen naming style, and applies partial
 * updates to entities from JSON. DescobrirSerializar flattens a JSON object into a dictionary of
 * dotted property paths, with collection elements addressed by id. VincularAlteracoes walks each
 * path into an entity, creating missing objects and list items and marking touched items through
 * IdControle. In each changed list it then keeps only the marked items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Util;
using Fenbetec.Util.Proxy.Resolver;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Fenbetec.Util.Server
{
    public class Json : IJson
    {
        public string Serializar(object valores, TipoSerializacao tipoSerializacao = TipoSerializacao.NameCamelCase)
        {
            switch (tipoSerializacao)
            {
                case TipoSerializacao.Default:
                    // Default keeps the declared property names. All three modes ignore reference
                    // loops, so a property that would point back into an object already being
                    // written is left out.
                    return JsonConvert.SerializeObject(valores, new JsonSerializerSettings()
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    });

                case TipoSerializacao.NameUnderscore:
                    return JsonConvert.SerializeObject(valores, new JsonSerializerSettings
                    {
                        ContractResolver = new UnderscorePropertyNamesContractResolver(),
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    });

                case TipoSerializacao.NameCamelCase:
                default:
                    return JsonConvert.SerializeObject(valores, new JsonSerializerSettings()
                    {
                        ContractResolver = new CamelCasePropertyNamesContractResolver(),
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    });
            }
        }

        public T Deserializar<T>(string estrutura, TipoSerializacao tipoSerializacao = TipoSerializacao.NameCamelCase)
        {
            var configuracoes = new JsonSerializerSettings();

            // Only NameUnderscore changes the settings; Default and NameCamelCase both use default
            // settings, which match names case-insensitively.
            if (tipoSerializacao == TipoSerializacao.NameUnderscore)
            {
                configuracoes = new JsonSerializerSettings
                {
                    ContractResolver =  new UnderscorePropertyNamesContractResolver(),
                };
            }

            return JsonConvert.DeserializeObject<T>(estrutura, configuracoes);
        }

        public Dictionary<string, object> DescobrirSerializar(string estrutura)
        {
            return DescobrirSerializar(JsonConvert.DeserializeObject<JObject>(estrutura));
        }

        /// <summary>
        /// Each entry is applied on its own, so one failing path does not stop the others; the
        /// IdControle marks set here decide what the cleanup keeps.
        /// </summary>
        public T VincularAlteracoes<T>(Dictionary<string, object> dadosRecebidos, T entidade)
            where T : EntidadeBase
        {
            foreach (var dado in dadosRecebidos)
            {
                RefletirAtualizar(dado, entidade);
            }

            return RemoverRegistrosInalteradosDeColecoesAlteradas(entidade);
        }

        private T RemoverRegistrosInalteradosDeColecoesAlteradas<T>(T entidade)
            where T : EntidadeBase
        {
            foreach (var prop in entidade.GetType().GetProperties())
            {
                if (prop.PropertyType.IsGenericListOfSubclass(typeof (EntidadeBase)))
                {
                    var tipo = prop.PropertyType.GetTypeInfo().GenericTypeArguments.FirstOrDefault();
                    var valores = (IList) prop.GetValue(entidade);

                    // Items with IdControle set are the ones reached by incoming paths; a list
                    // with none of them is left untouched.
                    var setados = valores.OfType<EntidadeBase>().Where(x => x.IdControle != 0);

                    if (setados.Any())
                    {
                        // The deferred setados query enumerates this same list, so it must be
                        // fully serialized before Clear. The round trip also yields detached
                        // copies, minus any property dropped as a reference loop.
                        var clones = JsonConvert.DeserializeObject<IList>(JsonConvert.SerializeObject(setados,
                            new JsonSerializerSettings()
                            {
                                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                            }));

                        // Unmarked items are discarded here, and each clone is cleaned recursively
                        // for its own nested lists.
                        valores.Clear();
                        foreach (var clone in clones.OfType<JObject>())
                        {
                            valores.Add(RemoverRegistrosInalteradosDeColecoesAlteradas((EntidadeBase)clone.ToObject(tipo)));
                        }

                        prop.SetValue(entidade, valores);
                    }
                }
            }

            return entidade;
        }

        private Dictionary<string, object> DescobrirSerializar(JObject estrutura,
            Dictionary<string, object> extracao = null, string pai = "")
        {
            // One dictionary is threaded through the recursion. Each key extends the parent path
            // with a dot, and each name is first passed through FromCamelToPascalCase.
            extracao = extracao ?? new Dictionary<string, object>();

            foreach (var x in estrutura)
            {
                var key = (pai == string.Empty ? string.Empty : pai + ".") + x.Key.FromCamelToPascalCase();

                switch (x.Value.Type)
                {
                    case JTokenType.Object:
                        DescobrirSerializar((JObject) x.Value, extracao, key);
                        continue;

                    case JTokenType.Array:
                        // An array holding any element that is neither an object nor null is kept
                        // whole as a single leaf, by breaking out to the Add below.
                        if (x.Value.Children().Any(c => c.Type != JTokenType.Object && c.Type != JTokenType.Null))
                        {
                            break;
                        }

                        // An empty array passes the check above and adds no entry.
                        var count = 0;
                        foreach (var child in x.Value.Children())
                        {
                            if (child.Type == JTokenType.Null)
                            {
                                continue;
                            }

                            // Elements are keyed by Id, or by id when Id yields 0; elements
                            // without either get a falling negative counter, so [{id:5},{},{}]
                            // under key gives key[5], key[-1] and key[-2].
                            var id = child.Value<long>("Id");

                            if (id == 0)
                            {
                                id = child.Value<long>("id");
                            }

                            var filho = key;

                            if (id == 0)
                            {
                                filho += $"[{--count}]";
                            }
                            else
                            {
                                filho += $"[{id}]";
                            }

                            DescobrirSerializar((JObject) child, extracao, filho);
                        }

                        continue;
                }

                // Leaves keep the JToken itself, JSON nulls included. A repeated path, such as two
                // array elements with the same id, makes Add throw ArgumentException.
                extracao.Add(key, x.Value);
            }

            return extracao;
        }

        private void RefletirAtualizar<T>(KeyValuePair<string, object> campo, T entidade)
            where T : EntidadeBase
        {
            try
            {
                // A path like Itens[5].Valor is resolved one segment at a time, with obj and type
                // tracking the current object and its type.
                var partes = campo.Key.Split('.').ToList();

                var type = entidade.GetType();
                object obj = entidade;

                var count = 0;
                foreach (var s in partes)
                {
                    object encontrado;
                    PropertyInfo property;

                    if (s.Contains("["))
                    {
                        var prop = s.Split('[')[0];
                        var idEncontrado = Convert.ToInt64(s.Split('[', ']')[1]);

                        property = EncontrarPropriedade(type, prop);

                        type = property.PropertyType.GetTypeInfo().GenericTypeArguments.FirstOrDefault();
                        var colecao = (IList) property.GetValue(obj);

                        // The bracketed number is matched against Id or IdControle. If nothing
                        // matches, a new item of the list's element type is added with IdControle
                        // set to that number, so later paths with the same index reach it. A found
                        // item is also marked, which keeps it through the cleanup.
                        var objFind =
                            colecao.OfType<EntidadeBase>().FirstOrDefault(x => x.Id == idEncontrado || x.IdControle == idEncontrado);

                        if (objFind == null && type != null)
                        {
                            var val = (EntidadeBase)Activator.CreateInstance(type);
                            val.IdControle = idEncontrado;

                            colecao.Add(val);
                            objFind = val;
                        }
                        else if(objFind != null)
                        {
                            objFind.IdControle = idEncontrado;
                        }

                        encontrado = objFind;

                    }
                    else
                    {
                        property = EncontrarPropriedade(type, s);

                        type = property.PropertyType;

                        encontrado = property.GetValue(obj);

                        // Null intermediate objects are created and stored so the walk can go on;
                        // this needs a parameterless constructor, which string lacks, hence its
                        // exclusion.
                        if (encontrado == null && type != typeof (string))
                        {
                            encontrado = Activator.CreateInstance(type);

                            property.SetValue(obj, encontrado);
                        }
                    }
                    
                    count++;

                    if(count == partes.Count)
                    {
                        // Only the last segment is assigned, converting the JValue leaf through
                        // IConvertible to the property type.
                        property.SetValue(obj, Cast(campo.Value, property.PropertyType), null);
                        break;
                    }

                    obj = encontrado;
                }
            }
            catch (Exception e)
            {
                // Any failure, such as an unknown name making EncontrarPropriedade return null, is
                // only written to the console, and objects created earlier in the walk stay
                // attached.
                Console.WriteLine(e.Message);
            }
        }

        private static dynamic Cast(dynamic obj, Type castTo)
        {
            return Convert.ChangeType(obj, castTo);
        }

        private PropertyInfo EncontrarPropriedade(Type partindoDe, string buscar)
        {
            // Lookup is by exact, case-sensitive public property name and returns null when
            // absent.
            return partindoDe.GetProperty(buscar);
        }
    }
}
