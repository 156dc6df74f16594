// Stand-in for Ninject.Web.WebApi (not served): Web API asks the kernel for controllers and
// services; an unbound interface or abstract type gives null (none for GetServices), so Web API
// keeps its own defaults.
using System;
using System.Collections.Generic;
using System.Web.Http.Dependencies;

namespace Ninject.Web.WebApi
{
    public class NinjectDependencyResolver : IDependencyResolver
    {
        private readonly IKernel _kernel;

        public NinjectDependencyResolver(IKernel kernel)
        {
            _kernel = kernel;
        }

        public object GetService(Type serviceType) => _kernel.TryGet(serviceType);

        public IEnumerable<object> GetServices(Type serviceType) => _kernel.GetAll(serviceType);

        public IDependencyScope BeginScope() => this;

        public void Dispose()
        {
        }
    }
}
