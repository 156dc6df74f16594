/*
 * Restricts OData queries over administrator records by appending filter clauses before handing
 * the query to the base service. It parses the incoming query and asks the injected clinic-user
 * service for the current user's profile. It always adds a type filter, and for Secretaria or
 * Profissional profiles it also limits results to the caller's own user id.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.OData;
using Pelnerex.SharedKernel.Domain.Repositories;
using System.Text.Json;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services;

public class ServiceAdministrador : ServiceUsuarioClinic<Administrador>
{
    private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;

    public ServiceAdministrador(
        IHelperRepository helperRepository,
        AppSettings appSettings,
        ServiceUsuarioAuth serviceUsuarioAuth,
        ServiceContratoAuth serviceContratoAuth,
        ServiceUsuarioPerfilAuth serviceUsuarioPerfilAuth,
        ValidatorAdministrador validator,
        ITokenProvider tokenProvider,
        ServiceUsuarioClinic<UsuarioClinic> serviceUsuarioClinic
        ) : base(helperRepository, serviceUsuarioAuth, serviceContratoAuth, validator, appSettings, tokenProvider, serviceUsuarioPerfilAuth)
    {
        _serviceUsuarioClinic = serviceUsuarioClinic;
    }
    public override async Task<JsonElement> GetOdata(string odata, bool all = false)
    {
        var odataParts = new ODataParts(odata);

        var currentUsuarioAuthPerfilAdmin = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();
        // With no incoming filter, a leading space replaces " and ", so the filter does not start
        // with a dangling operator.
        var filterAdmin = !string.IsNullOrWhiteSpace(odataParts.Filter) ? " and " : " ";
        filterAdmin += "tipo eq 'Administrador'";
        switch (currentUsuarioAuthPerfilAdmin.PerfilAuth.GetNamePerfilBase())
        {
            case "Secretaria":
            case "Profissional":
                // Other base profiles get only the type filter and see every administrator.
                filterAdmin += " and usuarioId eq " + currentUsuarioAuthPerfilAdmin.UsuarioAuth.Id;
                break;
            default:
                break;
        }

        if (!string.IsNullOrWhiteSpace(odataParts.Filter))
            odataParts.Filter = "(" + odataParts.Filter + ")";
        odataParts.Filter += filterAdmin;
        odata = odataParts.ToQueryString();
        return await base.GetOdata(odata, all);
    }
}
