/*
 * Manages contract records: it persists them and keeps their side data in step, meaning
 * permissions, a per-contract PostgreSQL database, the billable user count and history entries.
 * Insert and Update delegate to the base CRUD service and then, in a fixed order, refresh
 * permissions and recount users. Insert also creates the database, and Update records history when
 * the plan is added, changed or ended. ProcessarDia is a daily batch that uses the user count and
 * the QuantidadeUsuariosProcessamento baseline left by earlier runs. It detects changes in the
 * plan's value band and, on a month's last day, prices the month's software history.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Pelnerex.SharedKernel.Auth.Domain.Model.Entities.ContratoAuth;

namespace Pelnerex.SharedKernel.Auth.Domain.Services;

public class ServiceContratoAuth : ServiceCrud<ContratoAuth>
{
    private readonly ServiceClienteAuth _serviceClienteAuth;
    private readonly ServiceAppAuth _serviceAppAuth;
    private readonly ICreateDatabase _createDatabase;
    private readonly ServiceContratoHistoricoAuth _serviceContratoHistoricoAuth;
    private readonly ServiceQuery<UsuarioPerfilAuth> _serviceQueryUsuarioPerfilAuth;
    private readonly ServicePermissaoAuth _servicePermissaoAuth;
    public ServiceContratoAuth(
        IHelperRepository helperRepository,
        ValidatorContratoAuth validator,
        AppSettings appSettings,
        ITokenProvider tokenProvider,
        ServiceClienteAuth serviceClienteAuth,
        ServiceAppAuth serviceAppAuth,
        ICreateDatabase createDatabase,
        ServiceContratoHistoricoAuth serviceContratoHistoricoAuth,
        ServiceQuery<UsuarioPerfilAuth> serviceQueryUsuarioPerfilAuth,
        ServicePermissaoAuth servicePermissaoAuth) 
        : base(helperRepository, validator, appSettings, tokenProvider)
    {
        // Hands the validator a reference back to this service, so validation rules can query
        // contracts through it.
        validator.Service = this;
        _createDatabase = createDatabase;
        _serviceContratoHistoricoAuth = serviceContratoHistoricoAuth;
        _serviceQueryUsuarioPerfilAuth = serviceQueryUsuarioPerfilAuth;
        _serviceClienteAuth = serviceClienteAuth;
        _serviceAppAuth = serviceAppAuth;
        _servicePermissaoAuth = servicePermissaoAuth;
    }

    public override async Task Insert(ContratoAuth entity)
    {
        // Replaces the incoming AppAuth and ClienteAuth references with full records loaded by
        // their Ids. CreateDatabase later reads AppAuth.TemplateDb from the loaded record.
        entity.AppAuth = await _serviceAppAuth.Get(entity.AppAuth.Id);
        entity.ClienteAuth = await _serviceClienteAuth.Get(entity.ClienteAuth.Id);

        // Persists the contract first, because the later steps work from it; the user recount
        // reloads it by Id.
        await base.Insert(entity);

        await AtualizarPermissoes(entity);
        await CreateDatabase(entity);
        
        await AtualizarQuantidadeUsuariosPlano(entity.Id);
    }

    public override async Task Update(ContratoAuth entity)
    {
        // Loads the stored state before saving, so the plan comparisons below can tell what this
        // update changed.
        var entityOld = await Get(entity.Id);
        
        await base.Update(entity);
        // Reloads after saving, so the permission update, the recount and the history calls work
        // on the persisted contract, not the submitted object.
        entity = await Get(entity.Id);

        await AtualizarPermissoes(entity);
        await AtualizarQuantidadeUsuariosPlano(entity.Id);

        if (entity.EstaIncluindoPlano(entityOld))
        {
            await _serviceContratoHistoricoAuth.NovoContrato(entity);
        }
        else if (entity.EstaAlterandoPlano(entityOld))
        {
            // The old contract is passed with the change date, falling back to DataAlteracao when
            // no plan change date is set.
            await _serviceContratoHistoricoAuth.AlterandoContrato(entityOld, entity.DataUltimaAlteracaoPlano ?? entity.DataAlteracao);
        }
        else if (entity.EstaEncerrandoContrato(entityOld))
        {
            await _serviceContratoHistoricoAuth.EncerrandoContrato(entity);
        }
    }

    /// <summary>
    /// Recomputes QuantidadeUsuarios as the number of user-profile links whose profile has
    /// IncideLimitesPlano set and whose user is active and not an integration user. Any exception
    /// is caught and discarded, so the caller is never told whether the update happened.
    /// </summary>
    public async Task AtualizarQuantidadeUsuariosPlano(long contratoAuthId)
    {
        try
        {
            using var session = HelperRepository.OpenSession(Connection);

            var repo = session.GetRepository<ContratoAuth>();
            var contratoAuth = await Get(contratoAuthId);

            contratoAuth.QuantidadeUsuarios = 0;

            // Each counted profile is queried in its own short session; for example, profiles with
            // 3 and 2 qualifying links give a total of 5.
            foreach (var perfil in contratoAuth.Perfis.Where(x => x.IncideLimitesPlano))
            {
                using (var sessao = HelperRepository.OpenSession(Connection))
                {
                    var queryUsuariosPerfil = sessao.GetQueryRepository<UsuarioPerfilAuth>();
                    var query = queryUsuariosPerfil.Query
                                    .Where(x => x.PerfilAuth.Id == perfil.Id &&
                                        x.UsuarioAuth.DataDesativacao == null &&
                                        !x.UsuarioAuth.UsuarioIntegracao)
                                    .GroupBy(x => x.Id)
                                    .Select(g => g);

                    var usuariosPerfil = await queryUsuariosPerfil.List(query);

                    contratoAuth.QuantidadeUsuarios += usuariosPerfil.Count;
                }
            }

            // Sets the baseline only when it is still null, so the first count becomes the
            // reference that ProcessarDia later compares band changes against.
            contratoAuth.QuantidadeUsuariosProcessamento ??= contratoAuth.QuantidadeUsuarios;

            session.StartTransaction();

            await repo.Update(contratoAuth);

            session.CommitTransaction();
        }
        catch (System.Exception)
        {
        }
    }


    public async Task AddStorageUso(long contratoAuthId, int addStorage)
    {
        var contrato = await Get(contratoAuthId);

        contrato.StorageUso += addStorage;

        // Validates the increased storage usage as an edit before anything is written. A failure
        // throws with the validation errors and leaves the stored contract untouched.
        var resultValidation = await base.Validator.Validate(contrato, ValidationTypes.Edit);

        if (!resultValidation.IsValid)
        {
            throw new ValidatorException(resultValidation.Errors);
        }

        using var session = HelperRepository.OpenSession(base.Connection);

        var repo = session.GetRepository<ContratoAuth>();
        var repoLog = session.GetRepository<LogEntidade>();

        try
        {
            session.StartTransaction();

            contrato.DataAlteracao = DateTime.Now;

            await repo.Update(contrato);

            // The log is written in the same transaction as the update and is skipped when GeraLog
            // returns null.
            var logEntidade = base.GeraLog(contrato, base.Token?.Login, TipoLog.Inclusao);

            if (logEntidade is not null)
            {
                await repoLog.Insert(logEntidade);
            }
            
            session.CommitTransaction();

        }
        catch (Exception ex)
        {
            // Any failure undoes both writes and is rethrown as a ValidatorException that carries
            // only the message.
            session.RollBackTransaction();
            throw new ValidatorException(ex.Message);
        }
    }

    public async Task AtualizarPermissoes(ContratoAuth entity)
    {
        await _servicePermissaoAuth.AtualizarPermissoesContrato(entity);
    }

    public async Task CreateDatabase(ContratoAuth contratoAuth)
    {
        // The database is created from the app's template only when no database with that name
        // exists yet.
        if (!await ExistsDatabase(contratoAuth))
        {
            await _createDatabase.Create(contratoAuth.DataBase, contratoAuth.AppAuth.TemplateDb, base.Connection);
        }
    }    

    private async Task<bool> ExistsDatabase(ContratoAuth contratoAuth)
    {
        // Doubles single quotes, because the name is placed inside a quoted literal in the SQL
        // text.
        var dataBase = contratoAuth.DataBase?.Replace("'", "''");

        // Queries the PostgreSQL catalog and turns the scalar result into a bool by parsing its
        // string form.
        return bool.Parse((await FunctionScalar($"select case when t.count = 0 then false else true end from ( select count(*) as \"count\" from pg_database where datname = '{dataBase}') as t")).ToString());
    }
    
    /// <summary>
    /// Returns the app's template name first when requested, followed by each of its contracts'
    /// database names. Duplicates and nulls are kept as found.
    /// </summary>
    public async Task<List<string>> GetAllDataBases(AppAuth appAuth, bool addTemplateDb)
    {
        var databases = new List<string>();

        if (addTemplateDb)
        {
            databases.Add(appAuth.TemplateDb);
        }

        foreach (var contrato in await GetAll(x => x.AppAuth.Id == appAuth.Id))
        {
            databases.Add(contrato.DataBase);
        }

        return databases;
    }

    /// <summary>
    /// Lists every app's template database, then every contract's database, across all apps.
    /// </summary>
    public async Task<List<string>> GetAllDataBases()
    {
        var databases = new List<string>();

        foreach (var app in await _serviceAppAuth.GetAll())
        {
            databases.Add(app.TemplateDb);
        }
        foreach (var contrato in await GetAll())
        {
            databases.Add(contrato.DataBase);
        }

        return databases;
    }

    public async Task<IList<ContratoAuth>> GetAll()
    {
        using var sessao = HelperRepository.OpenSession(Connection);

        return await sessao
            .GetQueryRepository<ContratoAuth>()
            .GetAll();
    }

    public async Task<IList<Model.Dtos.Contrato>> GetAllDto()
    {
        using var sessao = HelperRepository.OpenSession(Connection);

        var queryRepo = sessao.GetQueryRepository<ContratoAuth>();

        // Builds one summary per contract from app name, client trade name and period start and
        // end, each date in short format.
        var query = queryRepo.Query
        .Select(x => new Model.Dtos.Contrato
        {
            Id = x.Id,
            Descricao = $"{x.AppAuth.Nome} - {x.ClienteAuth.NomeFantasia} - {x.Periodo.Inicio:d} - {x.Periodo.Fim:d}"
        });

        return await queryRepo.List(query);
    }

    /// <summary>
    /// Runs the daily batch for one day. Candidates have a plan, an open period and a status other
    /// than Encerrado, and have not yet been processed for this dateEndOfDay. All candidates share
    /// one transaction, so any exception rolls back every contract of the run, and it is not
    /// rethrown.
    /// </summary>
    public async Task ProcessarDia(DateTime dateEndOfDay)
    {
        var contratos = await GetAll(x => x.PlanoAuth != null &&
                                        x.Periodo.Fim == null &&
                                        x.StatusContrato != StatusContratoAuth.Encerrado &&
                                        (x.DataProcessamento == null || x.DataProcessamento < dateEndOfDay));

        using var session = HelperRepository.OpenSession(Connection);

        var repo = session.GetRepository<ContratoAuth>();
        var repoHist = session.GetRepository<ContratoHistoricoAuth>();


        try
        {
            session.StartTransaction();

            foreach (var contrato in contratos)
            {
                if (dateEndOfDay.IsLastDayOfMonth())
                {
                    // When the plan last changed on a day other than a month's last day, a new
                    // software history starting at dateEndOfDay is inserted before pricing.
                    if (contrato.DataUltimaAlteracaoPlano != null && !((DateTime)contrato.DataUltimaAlteracaoPlano).IsLastDayOfMonth())
                    {
                        var newHist = ContratoHistoricoAuth.NewSoftware(contrato, dateEndOfDay);
                        await repoHist.Insert(newHist);
                    }

                    // Looks for the software history entry that lies wholly inside the month being
                    // closed.
                    var historico = await repoHist.Get(x => x.ContratoAuth.Id == contrato.Id &&
                                                            x.TipoHistoricoContrato == TipoHistoricoContrato.Software &&
                                                            x.Periodo.Inicio >= dateEndOfDay.StartOfMonth() && x.Periodo.Fim <= dateEndOfDay);

                    if (historico is not null)
                    {
                        // Daily rate is the band value divided by the days in the month. For
                        // example, a value of 300 in a 30-day month gives 10, and with 15 history
                        // days and 4 users a per-user plan yields 600, stored as -600.
                        var valorDia = GetFaixaValor(contrato.PlanoAuth, contrato.QuantidadeUsuarios) / DateTime.DaysInMonth(dateEndOfDay.Year, dateEndOfDay.Month);

                        historico.Quantidade = contrato.QuantidadeUsuarios;

                        if (historico.Quantidade == 0)
                        {
                            // A count of zero is billed as one user.
                            historico.Quantidade = 1;
                        }

                        historico.Valor = (contrato.PlanoAuth.TipoPlano == TipoPlano.Usuario) ? valorDia * historico.Dias * historico.Quantidade : valorDia * historico.Dias;
                        historico.Valor *= -1;

                        await repoHist.Update(historico);
                    }
                    else
                    {
                        // Without a software history for the month, the contract is suspended
                        // instead of priced.
                        contrato.StatusContrato = StatusContratoAuth.Suspenso;
                    }
                }
                else
                {
                    if (contrato.QuantidadeUsuariosProcessamento is not null)
                    {
                        // On other days, compares the band for the previous run's user count with
                        // the band for the current count. A changed band records the change date
                        // and opens a new software history.
                        var faixaValorAnterior = GetFaixaValor(contrato.PlanoAuth, (int)contrato.QuantidadeUsuariosProcessamento);
                        var faixaValor = GetFaixaValor(contrato.PlanoAuth, contrato.QuantidadeUsuarios);

                        if (faixaValorAnterior != faixaValor)
                        {
                            contrato.DataUltimaAlteracaoPlano = dateEndOfDay;

                            var newHist = ContratoHistoricoAuth.NewSoftware(contrato, dateEndOfDay);
                            await repoHist.Insert(newHist);
                        }
                    }
                }

                contrato.DataAlteracao = DateTime.Now;

                contrato.DataProcessamento = dateEndOfDay;
                // Stores the current count as the baseline that the next run compares against.
                contrato.QuantidadeUsuariosProcessamento = contrato.QuantidadeUsuarios;

                await repo.Update(contrato);
            }

            session.CommitTransaction();
        }
        catch (Exception)
        {
            session.RollBackTransaction();
        }
    }

    public async Task<UsuarioPerfilAuth> GetUsuarioPerfilResponsavelContrato(ContratoAuth contratoAuth)
    {
        // The responsible user is the one on the lowest-Id profile, through its lowest-Id link.
        // Min throws when Perfis is empty, and a minimum Id of 0 returns null.
        var minPerfilId = contratoAuth.Perfis.Min(x => x.Id);

        if (minPerfilId == 0)
        {
            return null;
        }

        var usuariosPerfil = await _serviceQueryUsuarioPerfilAuth.GetAll(x => x.PerfilAuth.Id == minPerfilId);

        if (usuariosPerfil == null || !usuariosPerfil.Any())
        {
            return null;
        }

        var minUsuarioPerfilId = usuariosPerfil.Min(x => x.Id);

        if (minUsuarioPerfilId == 0)
        {
            return null;
        }

        // Returns the link that has the lowest Id among the profile's links.
        return usuariosPerfil.FirstOrDefault(x => x.Id == minUsuarioPerfilId);
    }
}
