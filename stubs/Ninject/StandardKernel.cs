// Stand-in for Ninject (not served): a small container with Ninject's resolution rules that the
// code relies on: explicit bindings (open generics too), Get<List<T>> = every binding of T,
// implicit self-binding of concrete types with the greediest constructor it can satisfy,
// transient unless InSingletonScope, and bindings may be added after the first Get.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ninject
{
    public class StandardKernel : IKernel
    {
        private readonly List<Binding> _bindings = new List<Binding>();
        private readonly object _lock = new object();

        private class Binding
        {
            public Type Service;
            public Type Implementation;
            public bool Singleton;
            public readonly Dictionary<Type, object> Instances = new Dictionary<Type, object>();
        }

        private class Syntax<T> : IBindingToSyntax<T>, IBindingInSyntax<T>
        {
            private readonly Binding _binding;
            public Syntax(Binding binding) { _binding = binding; }
            public IBindingInSyntax<T> To<TImplementation>() where TImplementation : T => To(typeof(TImplementation));
            public IBindingInSyntax<T> To(Type implementation) { _binding.Implementation = implementation; return this; }
            public void InSingletonScope() { _binding.Singleton = true; }
        }

        public IBindingToSyntax<T> Bind<T>() => new Syntax<T>(Add(typeof(T)));

        public IBindingToSyntax<object> Bind(params Type[] services)
        {
            // Only the first of the given types gets a binding here. Ninject's Bind(params Type[])
            // binds every given service type to one shared binding, so here the other types
            // resolve as if they had never been bound.
            var binding = Add(services[0]);
            return new Syntax<object>(binding);
        }

        public IBindingToSyntax<T> Rebind<T>()
        {
            Unbind<T>();
            return Bind<T>();
        }

        public void Unbind<T>()
        {
            lock (_lock) _bindings.RemoveAll(b => b.Service == typeof(T));
        }

        public T Get<T>() => (T)Get(typeof(T));

        public object Get(Type service) => Resolve(service, true);

        public object TryGet(Type service)
        {
            try
            {
                return Resolve(service, false);
            }
            catch (ActivationException)
            {
                return null;
            }
        }

        public IEnumerable<object> GetAll(Type service) => BindingsFor(service).Select(b => Activate(b, service)).ToList();

        private Binding Add(Type service)
        {
            var binding = new Binding { Service = service, Implementation = service };
            lock (_lock) _bindings.Add(binding);
            return binding;
        }

        private List<Binding> BindingsFor(Type service)
        {
            lock (_lock)
            {
                var exatos = _bindings.Where(b => b.Service == service).ToList();
                if (exatos.Any() || !service.IsGenericType) return exatos;
                var aberto = service.GetGenericTypeDefinition();
                return _bindings.Where(b => b.Service == aberto).ToList();
            }
        }

        private object Resolve(Type service, bool obrigatorio)
        {
            var bindings = BindingsFor(service);
            // When a type has several bindings, the one added last wins here. Ninject instead
            // throws an ActivationException when more than one unconditional binding matches, so
            // resolving one instance of a type with several bindings works here but fails under
            // Ninject.
            if (bindings.Any()) return Activate(bindings.Last(), service);

            var elemento = ElementType(service);
            if (elemento != null)
            {
                var lista = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elemento));
                foreach (var item in GetAll(elemento)) lista.Add(item);
                if (!service.IsArray) return lista;
                var array = Array.CreateInstance(elemento, lista.Count);
                lista.CopyTo(array, 0);
                return array;
            }

            if (!SelfBindable(service))
            {
                if (obrigatorio) throw new ActivationException($"No matching bindings are available for {service}.");
                return null;
            }

            return Construct(service);
        }

        private static Type ElementType(Type service)
        {
            if (service.IsArray) return service.GetElementType();
            if (!service.IsGenericType) return null;
            var definicao = service.GetGenericTypeDefinition();
            if (definicao == typeof(List<>) || definicao == typeof(IList<>) || definicao == typeof(IEnumerable<>) || definicao == typeof(ICollection<>))
                return service.GetGenericArguments()[0];
            return null;
        }

        private static bool SelfBindable(Type type) =>
            !type.IsInterface && !type.IsAbstract && !type.IsValueType && type != typeof(string) && !type.ContainsGenericParameters;

        private object Activate(Binding binding, Type service)
        {
            var implementation = binding.Implementation;
            if (implementation.IsGenericTypeDefinition)
                implementation = implementation.MakeGenericType(service.GetGenericArguments());

            if (!binding.Singleton) return Construct(implementation);

            lock (binding.Instances)
            {
                if (!binding.Instances.TryGetValue(implementation, out var instance))
                {
                    instance = Construct(implementation);
                    binding.Instances[implementation] = instance;
                }
                return instance;
            }
        }

        private object Construct(Type type)
        {
            Exception ultimoErro = null;
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                try
                {
                    var args = ctor.GetParameters().Select(p => Get(p.ParameterType)).ToArray();
                    return ctor.Invoke(args);
                }
                catch (ActivationException e)
                {
                    ultimoErro = e;
                }
            }
            throw new ActivationException($"Error activating {type}: no constructor could be satisfied.", ultimoErro);
        }
    }
}
