/*
 * Creates, updates and lists AppAuth records on top of the generic ServiceCrud base, keeping the
 * Secret out of callers' hands. Insert generates a new Secret, Update puts back the stored one,
 * and GetAll opens its own repository session to read every record.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{
    public class ServiceAppAuth : ServiceCrud<AppAuth>
    {
        public ServiceAppAuth(IHelperRepository helperRepository,
                              ValidatorAppAuth validator,
                              AppSettings appSettings, ITokenProvider tokenProvider)
            : base(helperRepository, validator,appSettings, tokenProvider)
        {
            // Links the validator back to this service instance once base construction has
            // finished.
            validator.Service = this;
        }

        public override async Task Update(AppAuth entity)
        {
            var old = await base.Get(entity.Id);
            // Any Secret the caller sent is replaced with the stored value, so an update never
            // changes it.
            entity.Secret = old.Secret;
            await base.Update(entity);
        }

        public override Task Insert(AppAuth entity)
        {
            // Format "N" gives 32 hex digits with no hyphens, and the first 20 become the Secret.
            entity.Secret = Guid.NewGuid().ToString("N").Substring(0, 20);
            return base.Insert(entity);
        }

        public async Task<IList<AppAuth>> GetAll()
        {
            using var session = HelperRepository.OpenSession(Connection);

            return await session.GetQueryRepository<AppAuth>().GetAll();
        }

    }
}
