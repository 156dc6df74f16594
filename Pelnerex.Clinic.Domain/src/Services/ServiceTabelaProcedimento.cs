using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using ServiceTabelaProcedimentoModel = Pelnerex.Clinic.Domain.Model.Entities.TabelaProcedimento;

namespace Pelnerex.Clinic.Domain.Services;

/// <summary>
/// Serviço com as regras de negócio de TabelaProcedimento
/// </summary>
public class ServiceTabelaProcedimento : ServiceCrud<ServiceTabelaProcedimentoModel>
{
    #region Constructors

    /// <summary>
    /// Construtor da classe
    /// </summary>
    /// <param name="helperRepository"></param>
    /// <param name="validator"></param>
    /// <param name="appSettings"></param>
    /// <param name="tokenProvider"></param>
    public ServiceTabelaProcedimento(IHelperRepository helperRepository, ValidatorTabelaProcedimento validator, AppSettings appSettings, ITokenProvider tokenProvider)
        : base(helperRepository, validator, appSettings, tokenProvider)
    {
        // The validator receives this service so its rules can query existing tables through it.
        validator.Service = this;
    }

    #endregion
}
