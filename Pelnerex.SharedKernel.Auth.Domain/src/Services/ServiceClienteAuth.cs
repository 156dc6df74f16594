/*
 * Provides create, read, update and delete operations for ClienteAuth entities through the generic
 * ServiceCrud base, and links its validator back to this service.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Text.Json;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{
    public class ServiceClienteAuth : ServiceCrud<ClienteAuth>
    {
        /// <summary>
        /// Passes all four dependencies unchanged to the ServiceCrud base constructor.
        /// </summary>
        public ServiceClienteAuth(
            IHelperRepository helperRepository,
            ValidatorClienteAuth validator,
            AppSettings appSettings,
            ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // Runs after the base constructor; if one validator instance is shared, the service
            // constructed last owns it.
            validator.Service = this;
        }
    }
}
