/*
 * Serves kit records through the shared CRUD base and narrows OData reads by the caller's base
 * profile. GetOdata asks the clinic user service for the current profile and builds an extra
 * filter clause from it. It wraps any client filter in parentheses, appends the clause and passes
 * the rebuilt query string to the base. Two helpers list the kits owned by a clinic user and the
 * procedures linked to a kit.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;

using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.OData;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;


namespace Pelnerex.Clinic.Domain.Services;

public class ServiceKit : ServiceCrud<Kit>
{
    private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;

    public ServiceKit(
           IHelperRepository helperRepository,
           ValidatorKit validator,
           AppSettings appSettings,
           ITokenProvider tokenProvider,
           ServiceUsuarioClinic<UsuarioClinic> serviceUsuarioClinic) :
           base(helperRepository, validator, appSettings, tokenProvider)
    {
        _serviceUsuarioClinic = serviceUsuarioClinic;
        // The validator is handed a back-reference to this service.
        validator.Service = this;
    }

    public override async Task<JsonElement> GetOdata(string odata, bool all = false)
    {
        //Dar acesso aos kits que o usuario é o dono, mas também os kits que não tem dono
        var odataParts = new ODataParts(odata);
        var usuarioPerfilAuth = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();
        var filtro = "";

        switch (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase())
        {
            case "Profissional":
                // The separator is " and " when the client already sent a filter, so the clause
                // joins it, and a single space otherwise.
                filtro = string.IsNullOrWhiteSpace(odataParts.Filter) ? " " : " and ";
                // Professionals see kits whose owner has their own user id, plus kits with no
                // owner.
                filtro += "(usuarioClinic/usuarioId eq " + usuarioPerfilAuth.UsuarioAuth.Id + " or usuarioClinic eq null)";
                break;
            case "Secretaria":
                //Pegar os usuarioClinic do profissional assossiado com a secretária e colocar o filtro do OData
                filtro = string.IsNullOrWhiteSpace(odataParts.Filter) ? " " : " and ";

                using (var session = HelperRepository.OpenSession(Connection))
                {
                    var repository = session.GetQueryRepository<ContratadoSecretaria>();
                    var query = repository.Query
                        .Where(x => x.Secretaria.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id)
                        .Select(x => new Profissional() { Id = x.Contratado.Id });
                    // Each result carries only the Id of a professional hired by this secretary,
                    // projected from the link rows.
                    var profissionais = (await repository.List<Profissional>(query)).ToList();

                    // With no linked professionals, only kits without an owner remain visible.
                    if (profissionais.Count == 0)
                    {
                        filtro += "(usuarioClinic eq null)";
                    }
                    else
                    {
                        // For example, ids 4 and 9 give "(usuarioClinic/id eq 4 or
                        // usuarioClinic/id eq 9 or usuarioClinic eq null)".
                        for (int i = 0; i < profissionais.Count; i++)
                        {
                            if (i == 0)
                                filtro += "(usuarioClinic/id eq " + profissionais[i].Id;
                            else
                                filtro += " or usuarioClinic/id eq " + profissionais[i].Id;
                        }

                        filtro += " or usuarioClinic eq null)";
                    }
                }
                break;
            // Administrators, and any profile name not matched above, leave filtro empty, so the
            // client filter is not wrapped and gains nothing.
            case "Administrador":
                break;
        }

        // The parentheses keep the client's own "or" terms from binding to the appended clause, so
        // "a or b" becomes "(a or b) and (...)".
        if (!string.IsNullOrWhiteSpace(odataParts.Filter) && !string.IsNullOrEmpty(filtro))
            odataParts.Filter = "(" + odataParts.Filter + ")";

        odataParts.Filter += filtro;
        odata = odataParts.ToQueryString();

        return await base.GetOdata(odata, all);
    }

    public async Task<List<Kit>> GetKitsByUsuarioClinicId(long usuarioClinicId) =>
        (await GetAll(x => x.UsuarioClinic.Id == usuarioClinicId)).ToList();

    /// <summary>
    /// Each link entry in the kit's Procedimentos is mapped to its Procedimento.
    /// </summary>
    public async Task<List<Procedimento>> GetProcedimentosByKitId(long kitId) =>
        (await Get(kitId)).Procedimentos.Select(x => x.Procedimento).ToList();
}
