/*
 * Builds the list of permission resources, each a controller name plus an action, by reflecting
 * over Web API controllers in an assembly. Each ListaRecursos overload picks candidate types and
 * decides which public methods to inspect, depending on whether the controller derives from the
 * CRUD base controller, the plain generic base controller, or neither. It adds one resource per
 * method marked with Autorizacao, then a whole-controller entry with empty Acao and an "Auditar"
 * entry. Both overloads finish by appending the fixed defaults from AddRecursosPadrao, and the
 * namespace-filtered one omits "Auditar" for two named controllers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Http;
using Fenbetec.Api.Controllers;
using Fenbetec.Api.Filters;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Api.Util
{
    public static class InitPermissoes
    {
        /// <summary>
        /// Walks from toCheck up its base-type chain, comparing each type's generic definition to
        /// generic. For class ClienteController : BaseWebApiCrudController&lt;Cliente&gt;, the
        /// first base reduces to BaseWebApiCrudController&lt;&gt; and matches. toCheck itself is
        /// tested first, and reaching object or null returns false.
        /// </summary>
        private static bool IsSubclassOfRawGeneric(Type generic, Type toCheck)
        {
            while (toCheck != null && toCheck != typeof(object))
            {
                var cur = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (generic == cur)
                {
                    return true;
                }
                toCheck = toCheck.BaseType;
            }
            return false;
        }


        /// <summary>
        /// Scans every type in the assembly; a type counts as a controller only by deriving from
        /// ApiController, whatever its namespace.
        /// </summary>
        public static IEnumerable<Recurso> ListaRecursos(this Assembly assembly)
        {
            var recursos = new List<Recurso>();
            var controllers = assembly.GetTypes();

            // Public instance methods declared on the open generic bases themselves; Autorizacao
            // is read from these definitions, so a marked base action yields a resource for every
            // derived controller.
            var metodosBaseWebApiController = typeof(BaseWebApiController<>).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);

            var metodosBaseWebApiCrudController = typeof(BaseWebApiCrudController<>).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);


            foreach (var controller in controllers)
            {
                // IsSubclassOf is false for ApiController itself; the open generic bases are
                // excluded explicitly so they never appear as resources of their own.
                if (controller.IsSubclassOf(typeof(ApiController)) && controller != typeof(BaseWebApiController<>)
                                                                && controller != typeof(BaseWebApiCrudController<>))
                {
                    var metodosControllerAtual = controller.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    MethodInfo[] metodos;


                    // The CRUD check comes first so a CRUD controller receives the CRUD base
                    // methods, its own, and the plain base methods; a controller matching neither
                    // base contributes only its own declared methods.
                    if (IsSubclassOfRawGeneric(typeof(BaseWebApiCrudController<>), controller))
                    {
                        metodos = metodosBaseWebApiCrudController.Union(metodosControllerAtual).Union(metodosBaseWebApiController)
                                                                    .ToArray();
                    }
                    else if (IsSubclassOfRawGeneric(typeof(BaseWebApiController<>), controller))
                    {
                        metodos = metodosBaseWebApiController.Union(metodosControllerAtual).ToArray();
                    }
                    else
                    {
                        metodos = metodosControllerAtual;
                    }


                    // For a controller with no Autorizacao methods this loop adds nothing, and
                    // only the two entries below are produced.
                    foreach (var metodo in metodos)
                    {
                        // Inherited attributes count. Overloaded methods sharing a name each add
                        // an entry, so Acao values can repeat for one controller.
                        if (metodo.GetCustomAttributes(typeof(Autorizacao), true).Any())
                        {
                            recursos.Add(new Recurso
                            {
                                Nome = controller.Name,
                                Acao = metodo.Name
                            });
                        }
                    }

                    // Added for every controller, marked or not: an empty Acao stands for the
                    // controller as a whole, followed by an Auditar entry.
                    recursos.Add(new Recurso
                    {
                        Nome = controller.Name,
                        Acao = string.Empty,
                    });

                    recursos.Add(new Recurso
                    {
                        Nome = controller.Name,
                        Acao = "Auditar"
                    });
                }
            }

            // Defaults are appended even when the assembly has no controllers, without checking
            // for entries the scan already produced.
            AddRecursosPadrao(recursos);

            return recursos;
        }

        /// <summary>
        /// Same scan as the overload above, restricted to types whose namespace contains from; the
        /// generic bases are only inspected for their method lists, so they need not lie in that
        /// namespace.
        /// </summary>
        public static IEnumerable<Recurso> ListaRecursos(this Assembly assembly, string from)
        {
            var recursos = new List<Recurso>();

            // Substring match, case-sensitive: "Controllers" matches
            // "Fenbetec.Api.Controllers.Admin". Types without a namespace are skipped.
            var controllers = assembly.GetTypes().Where(x => x.Namespace != null && x.Namespace.Contains(from));

            var metodosBaseWebApiController = typeof(BaseWebApiController<>).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);

            var metodosBaseWebApiCrudController = typeof(BaseWebApiCrudController<>).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);

            foreach (var controller in controllers)
            {
                if (controller.IsSubclassOf(typeof(ApiController)) && controller != typeof(BaseWebApiController<>)
                                                                && controller != typeof(BaseWebApiCrudController<>))
                {
                    var metodosControllerAtual = controller.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    MethodInfo[] metodos;

                    if (IsSubclassOfRawGeneric(typeof(BaseWebApiCrudController<>), controller))
                    {
                        metodos = metodosBaseWebApiCrudController.Union(metodosControllerAtual).Union(metodosBaseWebApiController)
                                                                    .ToArray();
                    }
                    else if (IsSubclassOfRawGeneric(typeof(BaseWebApiController<>), controller))
                    {
                        metodos = metodosBaseWebApiController.Union(metodosControllerAtual).ToArray();
                    }
                    else
                    {
                        metodos = metodosControllerAtual;
                    }


                    foreach (var metodo in metodos)
                    {
                        if (metodo.GetCustomAttributes(typeof(Autorizacao), true).Any())
                        {
                            recursos.Add(new Recurso
                            {
                                Nome = controller.Name,
                                Acao = metodo.Name
                            });
                        }
                    }


                    recursos.Add(new Recurso
                    {
                        Nome = controller.Name,
                        Acao = string.Empty,
                    });

                    // Compared with controller.Name exactly and case-sensitively; these two
                    // controllers get no Auditar entry, while every other one does.
                    var notExcludedControllers = new List<string> { "logEntidadeController", "logPropriedadeController" };
                    if (!notExcludedControllers.Contains(controller.Name))
                    {
                        recursos.Add(new Recurso
                        {
                            Nome = controller.Name,
                            Acao = "Auditar"
                        });
                    }
                }
            }

            AddRecursosPadrao(recursos);
            
            return recursos;
        }

        /// <summary>
        /// Appends 17 fixed resources: eight for UsuarioController and seven for
        /// ContratoController, each set including an empty-Acao whole-controller entry, plus
        /// TokenController.GetPermissoes and PerfilController.Get. They are added whether or not
        /// those controllers exist in the scanned assembly.
        /// </summary>
        private static void AddRecursosPadrao(IList<Recurso> recursosClient)
        {
            recursosClient.Add(new Recurso
            {
                Nome = "UsuarioController",
                Acao = "GetOData"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "UsuarioController",
                Acao = "Get"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "UsuarioController",
                Acao = "GetPorLogin"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "UsuarioController",
                Acao = "Post"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "UsuarioController",
                Acao = "Put"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "UsuarioController",
                Acao = "Delete"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "UsuarioController",
                Acao = "GetValueMapper"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "UsuarioController",
                Acao = string.Empty
            });
            recursosClient.Add(new Recurso
            {
                Nome = "ContratoController",
                Acao = "GetOData"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "ContratoController",
                Acao = "Get"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "ContratoController",
                Acao = "Post"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "ContratoController",
                Acao = "Put"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "ContratoController",
                Acao = "Delete"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "ContratoController",
                Acao = "GetValueMapper"
            });            
            recursosClient.Add(new Recurso
            {
                Nome = "ContratoController",
                Acao = string.Empty
            });

            recursosClient.Add(new Recurso
            {
                Nome = "TokenController",
                Acao = "GetPermissoes"
            });
            recursosClient.Add(new Recurso
            {
                Nome = "PerfilController",
                Acao = "Get"
            });
        }


      

    }

}
