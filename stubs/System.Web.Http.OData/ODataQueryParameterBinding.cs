// Stand-in for Microsoft.AspNet.WebApi.OData (not served): binds an ODataQueryOptions action
// parameter by building it from the request.
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;

namespace System.Web.Http.OData.Query
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Parameter, Inherited = true)]
    public sealed class ODataQueryParameterBindingAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter) => new ODataQueryParameterBinding(parameter);
    }

    public class ODataQueryParameterBinding : HttpParameterBinding
    {
        public ODataQueryParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {
        }

        public override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            // Builds the options from the request alone; the library also builds an
            // ODataQueryContext from the entity type and model.
            var opcoes = Activator.CreateInstance(Descriptor.ParameterType, actionContext.Request);
            SetValue(actionContext, opcoes);
            return Task.FromResult(0);
        }
    }
}
