// Stand-in for Ninject (not served): the kernel interface Fenbetec.Ioc and Ninject.Web.WebApi use.
using System;
using System.Collections.Generic;

namespace Ninject
{
    public interface IKernel
    {
        IBindingToSyntax<T> Bind<T>();
        IBindingToSyntax<object> Bind(params Type[] services);
        IBindingToSyntax<T> Rebind<T>();
        void Unbind<T>();
        T Get<T>();
        object Get(Type service);
        /// <summary>Null when the type has no binding and cannot be self-bound.</summary>
        object TryGet(Type service);
        IEnumerable<object> GetAll(Type service);
    }

    public interface IBindingToSyntax<T>
    {
        IBindingInSyntax<T> To<TImplementation>() where TImplementation : T;
        IBindingInSyntax<T> To(Type implementation);
    }

    public interface IBindingInSyntax<T>
    {
        void InSingletonScope();
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message, Exception inner = null) : base(message, inner) { }
    }
}
