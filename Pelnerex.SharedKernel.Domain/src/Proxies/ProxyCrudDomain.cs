/*
 * Adds insert, update and delete on top of the read operations of ProxyQueryDomain, forwarding
 * each call to a ServiceCrud and returning the entity the caller passed in.
 */
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Proxies;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.SharedKernel.Domain.Proxies
{
    public class ProxyCrudDomain<T>
         : ProxyQueryDomain<T>, IProxyCrud<T>
        where T : EntityBase, IAggregateRoot, new()
    {
        /// <summary>
        /// Hides the base Service with the wider ServiceCrud type. The constructor gives the same
        /// service to the base, so reads and writes go through one service.
        /// </summary>
        protected new ServiceCrud<T> Service { get; set; }
        public ProxyCrudDomain(ServiceCrud<T> service) 
            : base(service)
        {
            this.Service = service;
        }

        public async Task<T> Insert(T entity)
        {
            await this.Service.Insert(entity);

            // Returns the caller's own instance rather than a reloaded copy, so whatever
            // Service.Insert sets on it is what comes back.
            return entity;
        }

        public async Task<T> Update(T entity)
        {
            await this.Service.Update(entity);

            return entity;
        }

        public async Task Delete(long id)
        {
            await this.Service.Delete(id);
        }       
    }
}
