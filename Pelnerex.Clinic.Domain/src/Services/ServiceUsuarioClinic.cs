/*
 * Keeps each clinic user in step with an account in a separate auth database, and lists the
 * records the current user may see based on their profile. Insert, Update and both Delete
 * overloads open two sessions: one on the clinic connection and one on the connection from
 * TokenProvider.GetConnectionAuth(). They start a transaction on each, write the entity and the
 * auth account together with their LogEntidade audit rows, and commit the clinic session before
 * the auth session. Any exception inside that block rolls back both sessions and is rethrown as a
 * ValidatorException carrying only the message. GetContratados and GetAgenda first load the
 * caller's profile through GetCurrentUsuarioPerfil, then branch on the base profile name to pick a
 * query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Services
{
    /// <summary>
    /// Generic over UsuarioClinic subtypes. It extends ServiceCrud with the auth-account handling
    /// that the base CRUD methods do not do.
    /// </summary>
    public class ServiceUsuarioClinic<T> : ServiceCrud<T>
        where T : UsuarioClinic, new()
    {
        /// <summary>
        /// Reads auth accounts, supplies the auth validator used before every write, and performs
        /// password changes.
        /// </summary>
        private readonly ServiceUsuarioAuth _serviceUsuarioAuth;
        /// <summary>
        /// Used only by GetCurrentUsuarioPerfil to resolve the profile named in the current token.
        /// </summary>
        private readonly ServiceUsuarioPerfilAuth _serviceUsuarioPerfilAuth;

        public ServiceUsuarioClinic(
            IHelperRepository helperRepository,
            ServiceUsuarioAuth serviceUsuarioAuth,
            ServiceContratoAuth serviceContratoAuth,
            ValidatorUsuarioClinic<T> validator,
            AppSettings appSettings,
            ITokenProvider tokenProvider,
            ServiceUsuarioPerfilAuth serviceUsuarioPerfilAuth)
            : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // The validator is handed this service and serviceContratoAuth. serviceContratoAuth is
            // not kept anywhere else in this class, so the validator is its only holder. Both are
            // assigned here in the constructor, before any Validate call can run.
            validator.Service = this;
            validator.ServiceContratoAuth = serviceContratoAuth;
            _serviceUsuarioAuth = serviceUsuarioAuth;
            _serviceUsuarioPerfilAuth = serviceUsuarioPerfilAuth;
        }

        /// <summary>
        /// Overlays phone number and deactivation date from the auth account onto the clinic
        /// record. Users without a login are returned exactly as the base service loaded them.
        /// </summary>
        public override async Task<T> Get(long id)
        {
            var usuario = await base.Get(id);
            if (!usuario.TemLogin)
            {
                return usuario;
            }

            // Looks up the auth account by UsuarioId. If none is found, the null-conditional reads
            // below set both fields to null, replacing whatever the clinic record held.
            var usuarioPerfilAuth = await _serviceUsuarioAuth.Get(usuario.UsuarioId);
            usuario.CelularNumero = usuarioPerfilAuth?.CelularNumero;
            usuario.DataDesativacao = usuarioPerfilAuth?.DataDesativacao;
            return usuario;
        }

        /// <summary>
        /// Creates the auth account (when one is needed) and the clinic user in one pair of
        /// transactions, so the clinic row can receive the new account's Id.
        /// </summary>
        public override async Task Insert(T entity)
        {
            // Runs before validation, so both the validator and the repository insert see the
            // entity with its inverse references filled in.
            entity.AddInverseReferences();

            // Validation happens before any session is opened. A failure throws with the full
            // error list and nothing is written.
            var resultValid = await Validator.Validate(entity, ValidationTypes.Insert);
            if (!resultValid.IsValid)
                throw new ValidatorException(resultValid.Errors);

            using var sessaoRepository = HelperRepository.OpenSession(Connection);
            var repository = sessaoRepository.GetRepository<T>();
            var logEntidadeRepository = sessaoRepository.GetRepository<LogEntidade>();

            UsuarioAuth? usuarioAuth = null;
            // A new auth account is built only when the user has a login and no UsuarioId yet. If
            // UsuarioId is already set, the entity is simply linked to that existing account, and
            // no profile link is created.
            if (entity.UsuarioId.IsNullOrDefault() && entity.TemLogin)
            {
                usuarioAuth = new UsuarioAuth(entity.Nome, entity.Login, entity.Senha, null);
                // The auth account is validated as an insert before the transactions start, so a
                // bad login or password aborts the call without touching either database.
                resultValid = await _serviceUsuarioAuth.Validator.Validate(usuarioAuth, ValidationTypes.Insert);
                if (!resultValid.IsValid)
                {
                    throw new ValidatorException(resultValid.Errors);
                }
            }

            // Second session on the auth database. Its transaction is independent of the clinic
            // session, so the two are started, committed and rolled back side by side.
            using var sessaoRepositoryAuth = HelperRepository.OpenSession(TokenProvider.GetConnectionAuth());
            var usuarioAuthRepository = sessaoRepositoryAuth.GetRepository<UsuarioAuth>();
            var usuarioPerfilAuthRepository = sessaoRepositoryAuth.GetRepository<UsuarioPerfilAuth>();
            var logEntidadeRepositoryAuth = sessaoRepositoryAuth.GetRepository<LogEntidade>();
            try
            {
                sessaoRepository.StartTransaction();
                sessaoRepositoryAuth.StartTransaction();

                if (usuarioAuth is not null)
                {
                    // The auth account is inserted first because its generated Id is needed both
                    // for the profile link and for entity.UsuarioId below.
                    await usuarioAuthRepository.Insert(usuarioAuth);
                    // GeraLog may return null, and a log row is inserted only when it does not.
                    // Auth-side logs go to the LogEntidade table reached through the auth session.
                    var log = GeraLog(usuarioAuth, Token?.Login, TipoLog.Insert);
                    if (log is not null)
                    {
                        await logEntidadeRepositoryAuth.Insert(log);
                    }

                    // Links the new account to the profile chosen on the entity, so the account
                    // can be resolved later by GetCurrentUsuarioPerfil-style lookups.
                    var usuarioPerfilAuth = new UsuarioPerfilAuth(usuarioAuth, entity.PerfilAuth);
                    await usuarioPerfilAuthRepository.Insert(usuarioPerfilAuth);
                    var logUsuarioPerfil = GeraLog(usuarioPerfilAuth, Token?.Login, TipoLog.Insert);
                    if (logUsuarioPerfil is not null)
                    {
                        await logEntidadeRepositoryAuth.Insert(logUsuarioPerfil);
                    }

                    // Relies on the auth insert having filled usuarioAuth.Id. It is copied before
                    // the clinic insert so the clinic row stores the link.
                    entity.UsuarioId = usuarioAuth.Id;
                }

                await repository.Insert(entity);
                var logEntidadeClinic = GeraLog(entity, Token?.Login, TipoLog.Insert);
                if (logEntidadeClinic is not null)
                {
                    await logEntidadeRepository.Insert(logEntidadeClinic);
                }

                // Clinic commits first, then auth. An exception thrown by either commit lands in
                // the catch below.
                sessaoRepository.CommitTransaction();
                sessaoRepositoryAuth.CommitTransaction();
            }
            catch (Exception ex)
            {
                sessaoRepository.RollBackTransaction();
                sessaoRepositoryAuth.RollBackTransaction();
                // Every failure, including ValidatorException raised inside the block, reaches
                // callers as a ValidatorException built from ex.Message alone.
                throw new ValidatorException(ex.Message);
            }
        }

        /// <summary>
        /// Handles three cases. No UsuarioId plus a login creates an account as in Insert. A
        /// UsuarioId plus a login updates the existing account. A user without a login leaves the
        /// auth database untouched apart from opening the session.
        /// </summary>
        public override async Task Update(T entity)
        {
            entity.AddInverseReferences();

            var resultValid = await Validator.Validate(entity, ValidationTypes.Update);
            if (!resultValid.IsValid)
                throw new ValidatorException(resultValid.Errors);

            UsuarioAuth? usuarioAuth = null;
            if (entity.UsuarioId.IsNullOrDefault() && entity.TemLogin)
            {
                // The password is read from the entity only when creating an account. The
                // existing-account branch never changes it; AlterarSenha does that.
                usuarioAuth = new UsuarioAuth(entity.Nome, entity.Login, entity.Senha, null);
                resultValid = await _serviceUsuarioAuth.Validator.Validate(usuarioAuth, ValidationTypes.Insert);
                if (!resultValid.IsValid)
                {
                    throw new ValidatorException(resultValid.Errors);
                }
            }
            else if (!entity.UsuarioId.IsNullOrDefault() && entity.TemLogin)
            {
                // Loads the current auth account and copies name, login, phone and deactivation
                // date onto it. DataAlteracao is stamped with local time, and the result is
                // validated as an auth update.
                usuarioAuth = await _serviceUsuarioAuth.Get(entity.UsuarioId);
                usuarioAuth.Nome = entity.Nome;
                usuarioAuth.Login = entity.Login;
                usuarioAuth.CelularNumero = entity.CelularNumero;
                usuarioAuth.DataDesativacao = entity.DataDesativacao;
                usuarioAuth.DataAlteracao = DateTime.Now;
                resultValid = await _serviceUsuarioAuth.Validator.Validate(usuarioAuth, ValidationTypes.Update);
                if (!resultValid.IsValid)
                {
                    throw new ValidatorException(resultValid.Errors);
                }
            }

            using var sessaoRepository = HelperRepository.OpenSession(Connection);
            var repository = sessaoRepository.GetRepository<T>();
            var logEntidadeRepository = sessaoRepository.GetRepository<LogEntidade>();

            using var sessaoRepositoryAuth = HelperRepository.OpenSession(TokenProvider.GetConnectionAuth());
            var usuarioAuthRepository = sessaoRepositoryAuth.GetRepository<UsuarioAuth>();
            var usuarioPerfilAuthRepository = sessaoRepositoryAuth.GetRepository<UsuarioPerfilAuth>();
            var logEntidadeRepositoryAuth = sessaoRepositoryAuth.GetRepository<LogEntidade>();
            try
            {
                sessaoRepository.StartTransaction();
                sessaoRepositoryAuth.StartTransaction();

                if (usuarioAuth is not null)
                {
                    LogEntidade? log = null;
                    // Tells the two cases apart: an account loaded by Get has an Id, while one
                    // just constructed above still has the default Id.
                    if (!usuarioAuth.Id.IsNullOrDefault())
                    {
                        await usuarioAuthRepository.Update(usuarioAuth);
                        log = GeraLog(usuarioAuth, Token?.Login, TipoLog.Update);
                    }
                    else
                    {
                        await usuarioAuthRepository.Insert(usuarioAuth);
                        log = GeraLog(usuarioAuth, Token?.Login, TipoLog.Insert);

                        // Only a newly created account gets a profile link. Updating an existing
                        // account leaves its profiles as they are.
                        var usuarioPerfilAuth = new UsuarioPerfilAuth(usuarioAuth, entity.PerfilAuth);
                        await usuarioPerfilAuthRepository.Insert(usuarioPerfilAuth);
                        var logUsuarioPerfil = GeraLog(usuarioPerfilAuth, Token?.Login, TipoLog.Insert);
                        if (logUsuarioPerfil is not null)
                        {
                            await logEntidadeRepositoryAuth.Insert(logUsuarioPerfil);
                        }

                        entity.UsuarioId = usuarioAuth.Id;
                    }

                    // In the creation branch, the account's log is written after the profile
                    // link's log. In the update branch, it is the only auth log row.
                    if (log is not null)
                    {
                        await logEntidadeRepositoryAuth.Insert(log);
                    }
                }

                // Set inside the transaction, just before the clinic update, so the stored row and
                // its log carry the same timestamp.
                entity.DataAlteracao = DateTime.Now;
                await repository.Update(entity);
                var logEntidadeClinic = GeraLog(entity, Token?.Login, TipoLog.Update);
                if (logEntidadeClinic is not null)
                {
                    await logEntidadeRepository.Insert(logEntidadeClinic);
                }
                sessaoRepository.CommitTransaction();
                sessaoRepositoryAuth.CommitTransaction();
            }
            catch (Exception ex)
            {
                // Rolls back auth first, then clinic; the other write methods roll back clinic
                // first.
                sessaoRepositoryAuth.RollBackTransaction();
                sessaoRepository.RollBackTransaction();
                throw new ValidatorException(ex.Message);
            }
        }

        /// <summary>
        /// Checks only that the new password and its confirmation match, then delegates the change
        /// to the auth service for the given account Id.
        /// </summary>
        public async Task AlterarSenha(AlterarSenha alterarSenhaDto)
        {
            if (alterarSenhaDto.SenhaNova != alterarSenhaDto.ConfirmacaoSenha)
            {
                // The error carries a message key and names SenhaNova as the failing field, so the
                // mismatch is reported against that input.
                throw new ValidatorException("validation.usuarioAuth.senhaNaoConfere", null, nameof(alterarSenhaDto.SenhaNova));
            }

            // ConfirmacaoSenha equals SenhaNova at this point, so passing either gives the same
            // new password.
            await _serviceUsuarioAuth.AlterarSenha(alterarSenhaDto.UsuarioAuthId, alterarSenhaDto.ConfirmacaoSenha);
        }

        /// <summary>
        /// Returns the contracted professionals visible to the caller, ordered by Id. Any profile
        /// other than Secretaria, Profissional or Administrador gets an empty list. Each branch
        /// opens its own session and disposes it once the list is materialised.
        /// </summary>
        public async Task<IList<ContratadoDto>> GetContratados()
        {
            var usuarioPerfilAuth = await GetCurrentUsuarioPerfil();
            switch (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase())
            {
                case "Secretaria":
                    using (var sessao = HelperRepository.OpenSession(Connection))
                    {
                        var repository = sessao.GetQueryRepository<ContratadoSecretaria>();
                        // A secretary sees the contracted parties linked to her through
                        // ContratadoSecretaria, where the secretary's UsuarioId equals the current
                        // auth account Id. UtilizarProfissionalExecutante can only be true for
                        // Prestador rows, because it is the Tipo check combined with the Prestador
                        // flag.
                        var query = repository.Query
                            .Where(x => x.Secretaria.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id)
                            .OrderBy(x => x.Id)
                            .Select(x => new ContratadoDto
                            {
                                Id = x.Contratado.Id,
                                Nome = x.Contratado.Nome,
                                Tipo = x.Contratado.Tipo,
                                UtilizarProfissionalExecutante = x.Contratado.Tipo == "Prestador" && ((Prestador)x.Contratado).UtilizarProfissionalExecutante,
                            });
                        return await repository.List<ContratadoDto>(query);
                    }

                case "Profissional":
                    using (var sessao = HelperRepository.OpenSession(Connection))
                    {
                        var repository = sessao.GetQueryRepository<Profissional>();
                        // A professional sees only the records linked to their own auth account.
                        // UtilizarProfissionalExecutante is not projected, so it keeps its default
                        // value.
                        var query = repository.Query
                            .Where(x => x.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id)
                            .OrderBy(x => x.Id)
                            .Select(x => new ContratadoDto
                            {
                                Id = x.Id,
                                Nome = x.Nome,
                                Tipo = x.Tipo,
                            });
                        return await repository.List<ContratadoDto>(query);
                    }

                case "Administrador":
                    using (var sessao = HelperRepository.OpenSession(Connection))
                    {
                        var repository = sessao.GetQueryRepository<UsuarioClinic>();
                        // An administrator sees every clinic user whose Tipo is Prestador or
                        // Profissional. For example, a Secretaria-typed user is excluded.
                        var query = repository.Query
                            .Where(x => x.Tipo == "Prestador" || x.Tipo == "Profissional")
                            .OrderBy(x => x.Id)
                            .Select(x => new ContratadoDto
                            {
                                Id = x.Id,
                                Nome = x.Nome,
                                Tipo = x.Tipo,
                                UtilizarProfissionalExecutante = x.Tipo == "Prestador" && ((Prestador)x).UtilizarProfissionalExecutante,
                            });
                        return await repository.List<ContratadoDto>(query);
                    }

                default:
                    return new List<ContratadoDto>();
            }
        }

        /// <summary>
        /// Returns the active agendas visible to the caller. Every branch filters out agendas
        /// marked Desativada and orders by Sinonimo. A profile outside the listed cases gets an
        /// empty list.
        /// </summary>
        public async Task<List<UsuarioClinicAgenda>> GetAgenda()
        {
            var usuarioPerfilAuth = await GetCurrentUsuarioPerfil();
            List<UsuarioClinicAgenda> agendas = new List<UsuarioClinicAgenda>();
            // One session serves every query in this method and is disposed when the method
            // returns.
            using var sessao = HelperRepository.OpenSession(Connection);
            var repository = sessao.GetQueryRepository<AgendaProfissional>();
            switch (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase())
            {
                case "Secretaria":
                    // First step for a secretary: collect the Ids of the contracted parties linked
                    // to her. The query is executed through the agenda repository's List.
                    var contratadosQuery = sessao.GetQueryRepository<ContratadoSecretaria>().Query
                        .Where(x => x.Secretaria.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id)
                        .Select(x => x.Contratado.Id);
                    var contratados = await repository.List<long>(contratadosQuery);
                    foreach (var contratadoId in contratados)
                    {
                        // One query per contracted party. Results are appended in the order the
                        // Ids came back, so the final list is grouped by contracted party and
                        // sorted by Sinonimo only within each group.
                        var agendasContratadoQuery = repository.Query
                            .Where(x => x.Profissional.Id == contratadoId && !x.UsuarioClinicAgenda.Desativada)
                            .OrderBy(x => x.UsuarioClinicAgenda.Sinonimo)
                            .Select(x => new UsuarioClinicAgenda
                            {
                                Id = x.UsuarioClinicAgenda.Id,
                                DataInclusao = x.UsuarioClinicAgenda.DataInclusao,
                                DataAlteracao = x.UsuarioClinicAgenda.DataAlteracao,
                                Descricao = x.UsuarioClinicAgenda.Descricao,
                                IntervaloTempo = x.UsuarioClinicAgenda.IntervaloTempo,
                                AgendaOnline = x.UsuarioClinicAgenda.AgendaOnline,
                                Desativada = x.UsuarioClinicAgenda.Desativada,
                                Sinonimo = x.UsuarioClinicAgenda.Sinonimo,
                                Dias = x.UsuarioClinicAgenda.Dias,
                            });
                        var agendasContratado = await repository.List<UsuarioClinicAgenda>(agendasContratadoQuery);
                        var agendasContratadoList = agendasContratado.ToList();
                        agendas.AddRange(agendasContratadoList);
                    }

                    break;
                case "Administrador":
                    // An administrator gets every active agenda linked to any professional.
                    var agendasAdmQuery = repository.Query.Where(x => !x.UsuarioClinicAgenda.Desativada)
                        .OrderBy(x => x.UsuarioClinicAgenda.Sinonimo)
                        .Select(x => new UsuarioClinicAgenda
                        {
                            Id = x.UsuarioClinicAgenda.Id,
                            DataInclusao = x.UsuarioClinicAgenda.DataInclusao,
                            DataAlteracao = x.UsuarioClinicAgenda.DataAlteracao,
                            Descricao = x.UsuarioClinicAgenda.Descricao,
                            IntervaloTempo = x.UsuarioClinicAgenda.IntervaloTempo,
                            AgendaOnline = x.UsuarioClinicAgenda.AgendaOnline,
                            Desativada = x.UsuarioClinicAgenda.Desativada,
                            Sinonimo = x.UsuarioClinicAgenda.Sinonimo,
                            Dias = x.UsuarioClinicAgenda.Dias,
                        });
                    var agendasAdm = await repository.List<UsuarioClinicAgenda>(agendasAdmQuery);
                    agendas = agendasAdm.ToList();
                    break;
                case "Prestador":
                case "Profissional":
                    // Prestador and Profissional share this branch and see only agendas whose
                    // professional is linked to their own auth account.
                    var agendasNoRepQuery = repository.Query
                        .Where(x => x.Profissional.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id &&
                                    !x.UsuarioClinicAgenda.Desativada)
                        .OrderBy(x => x.UsuarioClinicAgenda.Sinonimo)
                        .Select(x => new UsuarioClinicAgenda
                        {
                            Id = x.UsuarioClinicAgenda.Id,
                            DataInclusao = x.UsuarioClinicAgenda.DataInclusao,
                            DataAlteracao = x.UsuarioClinicAgenda.DataAlteracao,
                            Descricao = x.UsuarioClinicAgenda.Descricao,
                            IntervaloTempo = x.UsuarioClinicAgenda.IntervaloTempo,
                            AgendaOnline = x.UsuarioClinicAgenda.AgendaOnline,
                            Desativada = x.UsuarioClinicAgenda.Desativada,
                            Sinonimo = x.UsuarioClinicAgenda.Sinonimo,
                            Dias = x.UsuarioClinicAgenda.Dias,
                        });
                    var agendasNoRep = await repository.List<UsuarioClinicAgenda>(agendasNoRepQuery);
                    agendas = agendasNoRep.ToList();
                    break;
            }

            // An agenda linked to several professionals can be listed once per link. Distinct
            // merges these using UsuarioClinicAgenda's Equals, and since the projections create
            // new instances, they merge only if that type defines value equality.
            return agendas.Distinct().ToList();
        }

        /// <summary>
        /// Deletes the clinic user and, if it is linked to an auth account, that account too,
        /// inside one pair of transactions. Both validations run before either transaction starts.
        /// </summary>
        public override async Task Delete(long id)
        {
            // Goes through the overridden Get, so a user with a login also triggers a read from
            // the auth service before validation.
            T value = await Get(id);
            var resultValid = await Validator.Validate(value, ValidationTypes.Delete);
            if (!resultValid.IsValid)
                throw new ValidatorException(resultValid.Errors);

            using var sessaoRepository = HelperRepository.OpenSession(Connection);
            var repository = sessaoRepository.GetRepository<T>();
            var repositoryLog = sessaoRepository.GetRepository<LogEntidade>();

            using var sessaoRepositoryAuth = HelperRepository.OpenSession(TokenProvider.GetConnectionAuth());
            var usuarioAuthRepository = sessaoRepositoryAuth.GetRepository<UsuarioAuth>();
            var logEntidadeRepositoryAuth = sessaoRepositoryAuth.GetRepository<LogEntidade>();

            UsuarioAuth? usuarioAuth = null;
            // The decision depends on UsuarioId rather than TemLogin: any linked account is
            // loaded, validated and deleted.
            if (!value.UsuarioId.IsNullOrDefault())
            {
                usuarioAuth = await usuarioAuthRepository.Get(value.UsuarioId);
                resultValid = await _serviceUsuarioAuth.Validator.Validate(usuarioAuth, ValidationTypes.Delete);
                if (!resultValid.IsValid)
                    throw new ValidatorException(resultValid.Errors);
            }

            try
            {
                sessaoRepository.StartTransaction();
                sessaoRepositoryAuth.StartTransaction();

                // The log is generated before the delete, so it records the entity as it stood.
                var log = GeraLog(value, Token?.Login, TipoLog.Delete);
                if (log is not null)
                {
                    await repositoryLog.Insert(log);
                }

                await repository.Delete(value);

                // The auth account's log is written before the account is deleted, mirroring the
                // clinic side.
                if (usuarioAuth is not null)
                {
                    var logEntidade = GeraLog(usuarioAuth, Token?.Login, TipoLog.Delete);
                    if (logEntidade is not null)
                    {
                        await logEntidadeRepositoryAuth.Insert(logEntidade);
                    }

                    await usuarioAuthRepository.Delete(usuarioAuth);
                }

                sessaoRepository.CommitTransaction();
                sessaoRepositoryAuth.CommitTransaction();
            }
            catch (Exception ex)
            {
                sessaoRepository.RollBackTransaction();
                sessaoRepositoryAuth.RollBackTransaction();
                throw new ValidatorException(ex.Message);
            }
        }

        /// <summary>
        /// Deletes many users in one pair of transactions. Validation happens inside the loop, so
        /// one failure undoes every earlier deletion in the call. For example, with ids [5, 8], if
        /// 8 fails validation, the deletion of 5 is rolled back as well. An empty list starts and
        /// commits both transactions with nothing written.
        /// </summary>
        public override async Task Delete(List<long> listId)
        {
            using var sessaoRepository = HelperRepository.OpenSession(Connection);
            var repository = sessaoRepository.GetRepository<T>();
            var repositoryLog = sessaoRepository.GetRepository<LogEntidade>();

            using var sessaoRepositoryAuth = HelperRepository.OpenSession(TokenProvider.GetConnectionAuth());
            var repositoryAuth = sessaoRepositoryAuth.GetRepository<UsuarioAuth>();
            var logEntidadeRepositoryAuth = sessaoRepositoryAuth.GetRepository<LogEntidade>();
            try
            {
                sessaoRepository.StartTransaction();
                sessaoRepositoryAuth.StartTransaction();
                foreach (var id in listId)
                {
                    // Loaded through the session repository rather than this.Get, so no auth
                    // fields are merged before validation.
                    T value = await repository.Get(id);
                    var resultValid = await Validator.Validate(value, ValidationTypes.Delete);
                    if (!resultValid.IsValid)
                        throw new ValidatorException(resultValid.Errors);

                    var log = GeraLog(value, Token?.Login, TipoLog.Delete);
                    if (log is not null)
                    {
                        await repositoryLog.Insert(log);
                    }

                    await repository.Delete(value);
                    // Uses UsuarioId > 0 as the test for a linked account; the single-id Delete
                    // uses IsNullOrDefault.
                    if (value.UsuarioId > 0)
                    {
                        var usuarioAuth = await repositoryAuth.Get(value.UsuarioId);
                        // The auth account is validated after the clinic delete has been issued. A
                        // failure here still rolls back that delete through the catch.
                        resultValid = await _serviceUsuarioAuth.Validator.Validate(usuarioAuth, ValidationTypes.Delete);
                        if (!resultValid.IsValid)
                            throw new ValidatorException(resultValid.Errors);

                        var logEntidade = GeraLog(usuarioAuth, Token?.Login, TipoLog.Delete);
                        if (logEntidade is not null)
                        {
                            await logEntidadeRepositoryAuth.Insert(logEntidade);
                        }

                        await repositoryAuth.Delete(usuarioAuth);
                    }
                }

                sessaoRepository.CommitTransaction();
                sessaoRepositoryAuth.CommitTransaction();
            }
            catch (Exception ex)
            {
                sessaoRepository.RollBackTransaction();
                sessaoRepositoryAuth.RollBackTransaction();
                throw new ValidatorException(ex.Message);
            }
        }

        /// <summary>
        /// Resolves the profile link named by Token.UsuarioPerfilAuthId. GetContratados and
        /// GetAgenda branch on its base profile name and filter on its UsuarioAuth.Id.
        /// </summary>
        public async Task<UsuarioPerfilAuth> GetCurrentUsuarioPerfil()
        {
            return await _serviceUsuarioPerfilAuth.Get(Token.UsuarioPerfilAuthId);
        }
    }
}
