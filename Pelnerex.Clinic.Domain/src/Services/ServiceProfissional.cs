/*
 * Serves professional records scoped to the caller's profile: a professional sees only their own
 * record, a secretary sees only the professionals linked to them through ContratadoSecretaria
 * rows, and an administrator sees all of them. GetAll applies that scoping as a repository
 * predicate. GetOdata appends the same scoping as text to the OData $filter and then calls the
 * base service. SetConnection passes the token to the helper services and to the validator's
 * ServiceConvenio. Other methods return a contract's online agendas from its URL token and obtain
 * a Memed token for a CRM-registered professional.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Memed;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Memed;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.OData;
using Pelnerex.SharedKernel.Domain.Model.Settings;

#endregion

namespace Pelnerex.Clinic.Domain.Services;

/// <summary>
/// Specialises the clinic user service for Profissional entities and keeps the auth, agenda,
/// record-section and Memed services that its methods call.
/// </summary>
public class ServiceProfissional : ServiceUsuarioClinic<Profissional>
{
    private readonly ServiceContratoAuth _serviceContratoAuth;
    private readonly ServiceUsuarioClinicAgenda _serviceUsuarioClinicAgenda;
    private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;
    private readonly ServiceMemed _serviceMemed;
    private readonly MemedSettings _memedSettings;
    private readonly ValidatorProfissional _validatorProfissional;
    private readonly ServiceUsuarioClinicSecaoProntuario _serviceUsuarioClinicSecaoProntuario;

    public ServiceProfissional(IHelperRepository helperRepository,
        ValidatorProfissional validator,
        ServiceUsuarioAuth serviceUsuarioAuth,
        ServiceContratoAuth   serviceContratoAuth,
        ServiceMemed          serviceMemed,
        ServiceUsuarioPerfilAuth serviceUsuarioPerfilAuth,
        ServiceConvenio          serviceConvenio,
        AppSettings appSettings,
        MemedSettings memedSettings,
        ITokenProvider tokenProvider,
        ServiceUsuarioClinicAgenda serviceUsuarioClinicAgenda,
        ServiceUsuarioClinic<UsuarioClinic> serviceUsuarioClinic,
        ServiceUsuarioClinicSecaoProntuario  serviceUsuarioClinicSecaoProntuario) : base(helperRepository, serviceUsuarioAuth, serviceContratoAuth, validator, appSettings, tokenProvider, serviceUsuarioPerfilAuth)
    {
        _serviceContratoAuth = serviceContratoAuth;
        // The validator receives the convenio and auth user services here. SetConnection later
        // gives ServiceConvenio the current token.
        validator.ServiceConvenio = serviceConvenio;
        validator.ServiceUsuarioAuth = serviceUsuarioAuth;
        _validatorProfissional = validator;
        _serviceMemed = serviceMemed;
        _memedSettings = memedSettings;
        _serviceUsuarioClinicAgenda =  serviceUsuarioClinicAgenda;
        _serviceUsuarioClinic =  serviceUsuarioClinic;
        _serviceUsuarioClinicSecaoProntuario = serviceUsuarioClinicSecaoProntuario;
    }

    public async Task<List<Profissional>> GetAll()
    {
        // The base name of the current user's profile picks one of the branches below.
        var usuarioPerfilAuth = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();
        using var repository = HelperRepository.OpenSession(Connection);
        repository.GetRepository<Profissional>();
        IList<Profissional> profissionais;

        switch (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase())
        {
            case "Profissional":
                {
                    // Only records whose UsuarioId equals the caller's auth user id are returned.
                    profissionais = await (GetAll(x=> x.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id));
                    break;
                }
            case "Secretaria":
            {
                 var queryRepository = repository.GetQueryRepository<ContratadoSecretaria>();
                 // Each secretary link is projected to just the contracted professional's id, and
                 // the ids are then used in a Contains filter. With no links the list is empty and
                 // nothing matches.
                 var profissionaisVinculados = (await queryRepository.List<Profissional>(queryRepository.Query
                    .Where(x => x.Secretaria.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id)
                    .Select(x => new Profissional()
                    {
                        Id = x.Contratado.Id
                    })))
                    .Select(x => x.Id).ToList();
                 
                 profissionais = await GetAll(x => profissionaisVinculados.Contains(x.Id));
                break;
            }
            case "Administrador":
                // Administrators call the base GetAll directly, with a predicate that only
                // requires a positive id.
                profissionais = await (base.GetAll(x => x.Id > 0));
                break;
            default:
                // Any other base profile name is rejected.
                throw new ArgumentOutOfRangeException();
        }
        return profissionais.ToList();
    }

    public override async Task<JsonElement> GetOdata(string odata,  bool all = false)
    {
        // The caller's query is split into parts so the type and profile restrictions can be added
        // to its $filter.
        var parts             = new ODataParts(odata);
        var usuarioPerfilAuth = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();

        // The joining " and " is added only when a filter already exists. For example, "nome eq
        // 'A'" ends up as "(nome eq 'A') and tipo eq 'Profissional'".
        var filterAppend = string.IsNullOrWhiteSpace(parts.Filter) ? " " : " and ";
        filterAppend += $"tipo eq 'Profissional'";

        // Unlike GetAll, profiles other than Profissional and Secretaria are not rejected here.
        // They get only the tipo restriction.
        switch (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase())
        {
            case "Profissional":
                // A professional is limited to the record carrying their own auth user id.
                filterAppend += $" and usuarioId eq {usuarioPerfilAuth.UsuarioAuth.Id}";
                break;
            case "Secretaria":
                using (var repository = HelperRepository.OpenSession(Connection))
                {
                    var queryRepository = repository.GetQueryRepository<ContratadoSecretaria>();
                    var profissionaisVinculados = (await queryRepository.List<Profissional>(queryRepository.Query
                        .Where(x => x.Secretaria.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id).Select(x =>
                            new Profissional() { Id = x.Contratado.Id })))
                        .ToList();

                    // Without this clause, a secretary with no linked professionals would get
                    // every professional. "id eq 0" keeps the result narrowed.
                    if (profissionaisVinculados.Count == 0)
                        filterAppend += " and id eq 0";

                    // Builds a parenthesised OR chain. Ids 3, 7 and 9 append " and (id eq 3 or id
                    // eq 7 or id eq 9)", while a single id 3 appends " and (id eq 3)".
                    for (var i = 0; i < profissionaisVinculados.Count; i++)
                    {
                        if (i == 0)
                        {
                            filterAppend += $" and (id eq {profissionaisVinculados[i].Id}";
                            if (profissionaisVinculados.Count == 1)
                                filterAppend += ")";
                            continue;
                        }

                        if (i == profissionaisVinculados.Count - 1)
                        {
                            filterAppend += $" or id eq {profissionaisVinculados[i].Id})";
                            continue;
                        }

                        filterAppend += $" or id eq {profissionaisVinculados[i].Id}";
                    }
                }

                break;
        }

        // The parentheses stop an "or" in the caller's filter from escaping the appended "and"
        // clauses.
        if (!string.IsNullOrWhiteSpace(parts.Filter))
            parts.Filter = "(" + parts.Filter + ")";
        parts.Filter += filterAppend;
        // The rewritten parts are turned back into a query string for the base OData call.
        odata        =  parts.ToQueryString();
        return  await base.GetOdata(odata, all);
    }

    public override void SetConnection(Token token)
    {
        base.SetConnection(token);
        _serviceUsuarioClinic.SetConnection(token);
        _serviceUsuarioClinicAgenda.SetConnection(token);
        _serviceUsuarioClinicSecaoProntuario.SetConnection(token);
        _validatorProfissional.ServiceConvenio.SetConnection(token);
        // Validator is set to the professional validator after the base call, so later validation
        // uses the instance whose ServiceConvenio was just connected.
        Validator =  _validatorProfissional;

    }

    public override async Task Insert(Profissional entity)
    {
        // The base insert runs first. Only professionals with a login then get the default
        // record-section configuration.
        await base.Insert(entity);
        if(entity.TemLogin)
            _serviceUsuarioClinicSecaoProntuario.SetProntuarioConfiguracaoDefault(entity);
    }

    public async Task<IList<AgendaProfissional>> GetProfissionaisByContrato(string tokenUrl)
    {
        // The contract is found in the auth store by its public URL token. An unknown token
        // returns null instead of throwing.
        var contrato = await _serviceContratoAuth.Get(x => x.TokenUrl == tokenUrl);
        if (contrato == null)
            return null;
        // The token is built from the contract's database and domain assembly, so the query runs
        // against that clinic's database and not the current connection.
        var token    = new Token
        {
            Context = contrato.DataBase,
            DomainAssembly = contrato.AppAuth.AppDomainAssembly
        };
        var connection = TokenProvider.GetConnection(token);
        using(var repository = HelperRepository.OpenSession(connection))
        {
            var queryRepository = repository.GetQueryRepository<AgendaProfissional>();
            // Only agendas that are neither deactivated nor closed to online booking are listed.
            // The projection keeps just the ids, the professional's name, the time interval and
            // the weekdays.
            return await queryRepository.List<AgendaProfissional>(queryRepository.Query
                                    .Where(x => !x.UsuarioClinicAgenda.Desativada && x.UsuarioClinicAgenda.AgendaOnline)
                                    .Select(x => new AgendaProfissional()
                                    {
                                        Id = x.Id,                                        
                                        Profissional = new Profissional()
                                        {
                                            Id = x.Profissional.Id,
                                            Nome = x.Profissional.Nome
                                        },                                        
                                        UsuarioClinicAgenda = new UsuarioClinicAgenda()
                                        {
                                            Id = x.UsuarioClinicAgenda.Id,
                                            IntervaloTempo = x.UsuarioClinicAgenda.IntervaloTempo,
                                            Dias = x.UsuarioClinicAgenda.Dias.Select(y=> new UsuarioClinicAgendaDia()
                                            {
                                                Id = y.Id,
                                                DiaSemana = y.DiaSemana
                                            }).ToList()
                                        }
                                    }));
        }
    }
    /// <summary>
    /// With no id, the professional is looked up by the auth user id in the current token.
    /// Otherwise the given id is used.
    /// </summary>
    public async Task<string> GetTokenMemed(long? profissionalId = null)
    {
        Profissional profissional;
        if (profissionalId == null)
            profissional = (await Get(x => x.UsuarioId == Token.UsuarioAuthId));
        else
            profissional = (await Get(profissionalId.Value));
        // A missing professional, a missing council or a non-CRM council all raise the same
        // naoMedico error.
        if (profissional == null)
            throw new ValidatorException("validation.usuarioClinic.naoMedico");
        if (profissional.ConselhoProfissional == null)
            throw new ValidatorException("validation.usuarioClinic.naoMedico");
        if (!profissional.ConselhoProfissional.IsCRM())
            throw new ValidatorException("validation.usuarioClinic.naoMedico");
        // The remaining required fields are collected into one result, so every missing field is
        // reported in a single exception.
        var resultValidar = new ValidatorResult();
        if (profissional.DataNascimento == null)
            resultValidar.AddError("validation.profissional.dataNascimento.vazio");
        if (string.IsNullOrWhiteSpace(profissional.NumeroConselhoProfissional))
            resultValidar.AddError("validation.profissional.numeroConselho.vazio");
        if (profissional.UfConselho == null)
            resultValidar.AddError("validation.profissional.ufConselho.vazio");
        if (profissional.GetCboPrincipal() == null)
            resultValidar.AddError("validation.profissional.cboPrincipal.vazio");
        if (!resultValidar.IsValid)
            throw new ValidatorException(resultValidar.Errors);

        // The birth date is sent as dd/MM/yyyy. UfConselho cannot be null here because of the
        // check above.
        var usuarioMemed = new UsuarioMemed(profissional.Login, profissional.FirstName(), profissional.LastName(), profissional.DataNascimento?.ToString("dd/MM/yyyy"), profissional.UfConselho.Sigla, profissional.NumeroConselhoProfissional);
        usuarioMemed = await _serviceMemed.GetUsuario(usuarioMemed, _memedSettings);
        // The token comes from the user record that the Memed service returns.
        return usuarioMemed.token;
    }
}
