/*
 * Holds one process-wide Ninject kernel behind static methods. Start or StartTest must run first:
 * each builds a fresh kernel, dropping earlier bindings, and registers the shared services. Every
 * other member uses the field directly, so calling one beforehand throws NullReferenceException.
 * Start also binds handler classes found in this library's folder and points DomainEvents at
 * HandlerResolver, which calls back into ResolveAllEventHandlers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Fenbetec.Dominio.Eventos;
using Fenbetec.Dominio.Log;
using Fenbetec.Dominio.Mailing;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Util;
using Fenbetec.Ioc.Eventos;
using Fenbetec.Log;
using Fenbetec.Repositorio;
using Fenbetec.Util.Cripto;
using Fenbetec.Util.Mailing;
using Fenbetec.Util.Proxy;
using Fenbetec.Util.Server;
using Fenbetec.Util.Templating;
using Ninject;


using Ninject.Extensions.Conventions;

namespace Fenbetec.Ioc
{
    public class Kernel
    {
        /// <summary>
        /// Null until Start or StartTest assigns it.
        /// </summary>
        private static StandardKernel _kernel;

        public static IKernel GetKernel()
        {
            return _kernel;
        }

        public static void Start()
        {
            _kernel = new StandardKernel();

            _kernel.Bind<IRepositorioHelper>().To<RepositorioHelper>();
            _kernel.Bind<IEnderecoIp>().To<EnderecoIp>();
            _kernel.Bind<ICriptografia>().To<Criptografia>();

            _kernel.Bind<IProxy>().To<Proxy>();

            _kernel.Bind<IJson>().To<Json>();
            _kernel.Bind<IXml>().To<Xml>();
            _kernel.Bind<IReplaceTemplate>().To<ReplaceTemplate>();

            // Open generic binding: ILogRepository<X> resolves to LogRepository<X> for any X.
            _kernel.Bind(typeof(ILogRepository<>)).To(typeof(LogRepository<>));

            _kernel.Bind<IEnviaEmail>().To<EnviaEmail>();

            // Scans the assemblies in the folder from GetPath and binds classes implementing
            // IHandle<> to their interface, so new handlers need no manual registration.
            _kernel.Bind(x => x.FromAssembliesInPath(GetPath())
                .SelectAllClasses()
                .InheritedFrom(typeof(IHandle<>))
                .BindSingleInterface());

            // inicia o serviço de resolução de eventos                    
            DomainEvents.HendlerResolver = new HandlerResolver();

        }

        public static void StartTest()
        {
            // Registers the same services as Start, but neither scans for event handlers nor sets
            // DomainEvents.HendlerResolver.
            _kernel = new StandardKernel();

            _kernel.Bind<IRepositorioHelper>().To<RepositorioHelper>();
            _kernel.Bind<IEnderecoIp>().To<EnderecoIp>();
            _kernel.Bind<ICriptografia>().To<Criptografia>();

            _kernel.Bind<IProxy>().To<Proxy>();

            _kernel.Bind<IJson>().To<Json>();
            _kernel.Bind<IXml>().To<Xml>();
            _kernel.Bind<IReplaceTemplate>().To<ReplaceTemplate>();

            _kernel.Bind(typeof(ILogRepository<>)).To(typeof(LogRepository<>));

            _kernel.Bind<IEnviaEmail>().To<EnviaEmail>();

        }



        public static T Get<T>()
        {
            return _kernel.Get<T>();
        }

        /// <summary>
        /// Adds a binding; a second binding for the same TFrom makes resolving it ambiguous, so use
        /// ReBind to replace one.
        /// </summary>
        public static void Bind<TFrom, TTo>() where TTo : TFrom
        {
            _kernel.Bind<TFrom>().To<TTo>();
        }

        public static void BindSingleton<TFrom, TTo>() where TTo : TFrom
        {
            // One TTo instance is shared for the life of the current kernel.
            _kernel.Bind<TFrom>().To<TTo>().InSingletonScope();
        }

        public static void Unbind<TFrom>()
        {
            _kernel.Unbind<TFrom>();
        }

        public static void ReBind<TFrom, TTo>() where TTo : TFrom
        {
            _kernel.Rebind<TFrom>().To<TTo>();
        }

        public static List<IHandle<T>> ResolveAllEventHandlers<T>() where T : IDomainEvent
        {
            return _kernel.Get<List<IHandle<T>>>();
        }

        public static string GetPath()
        {
            var uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            // The folder of this library, e.g. "C:\App\Bin\Fenbetec.Ioc.dll" gives "C:\App\Bin".
            return System.IO.Path.GetDirectoryName(uri.LocalPath);
        }
    }
}
