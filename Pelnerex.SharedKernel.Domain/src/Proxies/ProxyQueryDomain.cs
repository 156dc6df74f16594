/*
 * Exposes read access to entities of type T by delegating to a ServiceQuery: Get fetches one
 * entity by id, and GetOdata returns the result of an OData query as a string.
 */
using System;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Proxies;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.SharedKernel.Domain.Proxies
{
    public class ProxyQueryDomain<T>
         : IProxyQuery<T>
        where T : EntityBase
    {
        protected ServiceQuery<T> Service { get; set; }
        public ProxyQueryDomain(ServiceQuery<T> service)
        {
            this.Service = service;
        }

        public async Task<T> Get(long id)
        {
            return await this.Service.Get(id);
        }
        public async Task<string> GetOdata(string odata)
        {
            // The literal false is passed through to ServiceQuery.GetOdata unchanged. The caller
            // cannot choose this value.
            var result = await this.Service.GetOdata(odata, false);

            // Whatever object the service returns is turned into text with ToString, so the string
            // form depends entirely on that result type.
            return result.ToString();
        }
    }
}
