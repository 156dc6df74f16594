/*
 * Holds one SimpleInjector container, shared by the whole process, behind static methods.
 * StartKernel creates it lazily and only once; ConfigureServices and Configure hook that same
 * container into ASP.NET Core's service registration and request pipeline.
 * StartKernel(AppSettings) registers the settings and then, depending on context and proxy type,
 * repository and proxy types. Bind, BindInstance and BindSingleton add registrations and Get
 * resolves them; all of these throw if the container has not been created yet.
 */
using System;
using SimpleInjector;
using System.Reflection;
using Pelnerex.SharedKernel.Domain;
using Microsoft.AspNetCore.Builder;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using SimpleInjector.Lifestyles;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.NHibernate.Repositories;
using Pelnerex.SharedKernel.Domain.Model.Settings;

using Microsoft.Extensions.DependencyInjection;

namespace Pelnerex.SharedKernel.DependencyInjector
{
    public class Kernel
    {
        /// <summary>
        /// Shared by every caller and null until the first StartKernel call.
        /// </summary>
        private static Container _kernel;

        public static void ConfigureServices(IServiceCollection services)
        {
            StartKernel();
            services.AddSimpleInjector(_kernel, options =>
            {
                options.AddAspNetCore()
                .AddControllerActivation()
                .AddViewComponentActivation()
                .AddPageModelActivation();
            });
        }

        public static void Configure(IApplicationBuilder app)
        {
            StartKernel();
            app.UseSimpleInjector(_kernel);
        }

        public static void StartKernel()
        {
            // Later calls keep the existing container and its registrations, so ConfigureServices
            // and Configure both work on the same instance.
            if (_kernel is not null)
                return;
            _kernel = new Container();
            // Lets Get resolve concrete classes that were never registered.
            _kernel.Options.ResolveUnregisteredConcreteTypes = true;
        }

        public static void StartKernel(AppSettings appSettings)
        {
            StartKernel();
            _kernel.RegisterInstance(appSettings);
            // The NHibernate repositories are registered for every context except Default.
            if (appSettings.Context != Context.Default)
                StartNHibernate();
            if (appSettings.ProxyType == ProxyType.Domain)
            {
                // These are open generic mappings, so IProxyQuery<Foo> resolves to
                // ProxyQueryDomain<Foo> for any Foo.
                _kernel.Register(typeof(Domain.Model.Proxies.IProxyQuery<>), typeof(Domain.Proxies.ProxyQueryDomain<>));
                _kernel.Register(typeof(Domain.Model.Proxies.IProxyCrud<>), typeof(Domain.Proxies.ProxyCrudDomain<>));
            }
        }

        public static void StartNHibernate()
        {
            StartKernel();
            _kernel.Register<IHelperRepository, HelperRepository>();
            _kernel.Register<ICreateDatabase, CreateDatabase>();
        }

        public static T Get<T>() where T : class
        {
            // Get never creates the container, so a start method must run first.
            if (_kernel is null)
                throw new Exception("Kernel não foi inicializado");

            return _kernel.GetInstance<T>();
        }

        public static void Bind<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            if (_kernel is null)
                throw new Exception("Kernel não foi inicializado");
            // SimpleInjector locks the container after the first resolution, so bindings must be
            // made before the first Get.
            _kernel.Register<TFrom, TTo>();
        }

        public static void Bind(Type type1, Type type2)
        {
            if (_kernel is null)
                throw new Exception("Kernel não foi inicializado");
            _kernel.Register(type1, type2);
        }

        public static void BindInstance<T>(T obj) where T : class
        {
            if (_kernel is null)
                throw new Exception("Kernel não foi inicializado");
            _kernel.RegisterInstance(obj);
        }

        public static void BindSingleton<T>() where T : class
        {
            if (_kernel is null)
                throw new Exception("Kernel não foi inicializado");
            _kernel.RegisterSingleton<T>();
        }

        public static void BindSingleton(Type type)
        {
            if (_kernel is null)
                throw new Exception("Kernel não foi inicializado");
            // Registers the given type as its own implementation with a singleton lifestyle.
            _kernel.RegisterSingleton(type, type);
        }
    }
}
