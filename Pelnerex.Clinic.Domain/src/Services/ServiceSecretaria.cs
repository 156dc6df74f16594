using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.OData;
using Pelnerex.SharedKernel.Domain.Repositories;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using SecretariaModel = Pelnerex.Clinic.Domain.Model.Entities.Secretaria;

namespace Pelnerex.Clinic.Domain.Services;

/// <summary>
/// Serviço com as regras de negócio da secretaria
/// </summary>
public class ServiceSecretaria : ServiceUsuarioClinic<SecretariaModel>
{
    #region Constructors

    /// <summary>
    /// Construtor da classe
    /// </summary>
    /// <param name="helperRepository"></param>
    /// <param name="validator"></param>
    /// <param name="serviceContratoAuth"></param>
    /// <param name="appSettings"></param>
    /// <param name="tokenProvider"></param>
    /// <param name="serviceUsuarioAuth"></param>
    /// <param name="serviceUsuarioPerfilAuth"></param>
    public ServiceSecretaria(IHelperRepository helperRepository,
                               ValidatorSecretaria validator,
                               ServiceUsuarioAuth serviceUsuarioAuth,
                               ServiceUsuarioPerfilAuth serviceUsuarioPerfilAuth,
                               ServiceContratoAuth serviceContratoAuth,
                               AppSettings appSettings,
                               ITokenProvider tokenProvider) :
        base(helperRepository,
            serviceUsuarioAuth,
            serviceContratoAuth,
            validator,
            appSettings,
            tokenProvider,
            serviceUsuarioPerfilAuth)
    {
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Metodo que retorna todos os usuarios no odata
    /// </summary>
    /// <param name="odata"></param>
    /// <param name="all"></param>
    /// <returns></returns>
    public override async Task<JsonElement> GetOdata(string odata, bool all = false)
    {
        // Appends a fixed type condition to whatever filter the caller sent, so this endpoint
        // returns only secretary users even though the underlying user listing is shared.
        var odataParts = new ODataParts(odata);
        // With an empty filter the condition is joined with a space, otherwise with "and"; e.g.
        // "nome eq 'Ana'" becomes "(nome eq 'Ana') and tipo eq 'Secretaria'".
        var concat = string.IsNullOrWhiteSpace(odataParts.Filter) ? " " : " and ";
        concat += "tipo eq 'Secretaria'";
        if (!string.IsNullOrWhiteSpace(odataParts.Filter))
            odataParts.Filter = "(" + odataParts.Filter + ")";
        odataParts.Filter += concat;
        // Rebuilds the query string so paging, ordering and select options from the original
        // request are kept.
        odata = odataParts.ToQueryString();

        return await base.GetOdata(odata, all);
    }

    /// <summary>
    /// Metodo para retornar a lista de todas as instancias
    /// </summary>
    /// <returns></returns>
    public async Task<IList<SecretariaModel>> GetAll()
    {
        // Opens a session on the current tenant connection; disposing it at the end of the method
        // releases it.
        using var session = HelperRepository.OpenSession(Connection);

        var queryRepository = session.GetQueryRepository<Secretaria>();
        // Identity projection: loads every Secretaria row with no filter or paging, so the result
        // grows with the table.
        var query = queryRepository.Query.Select(x => x);
        return await queryRepository.List<Secretaria>(query);
    }

    #endregion
}
