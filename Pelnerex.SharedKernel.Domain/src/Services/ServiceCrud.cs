/*
 * Adds transactional writes with audit logging on top of the read service for aggregate roots.
 * Insert, Update and each Delete first validate the entity through Validator for the matching
 * operation. They then open one session on the inherited Connection, write the entity and a
 * LogEntidade row in the same transaction, and commit. A failure inside the transaction rolls back
 * both writes and reaches the caller as a ValidatorException. GeraLog builds the audit row and
 * returns null for entity types configured to skip auditing.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Services
{
    public class ServiceCrud<T> : ServiceQuery<T>
        where T : EntityBase, IAggregateRoot, new()
    {
        /// <summary>
        /// Called before every write; Delete(List) calls it once per id inside the open
        /// transaction.
        /// </summary>
        public Validator<T> Validator { get; set; }

        public ServiceCrud(IHelperRepository helperRepository, Validator<T> validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, appSettings, tokenProvider)
        {
            Validator = validator;
        }

        public virtual async Task Insert(T entity)
        {
            // This runs before validation, so the validator sees the entity after
            // AddInverseReferences has changed it.
            entity.AddInverseReferences();

            var result = await Validator.Validate(entity, ValidationTypes.Insert);

            if (!result.IsValid)
                throw new ValidatorException(result.Errors);

            // The session is disposed when the method returns, whether it committed or rolled
            // back.
            using var session = HelperRepository.OpenSession(Connection);
            var repo = session.GetRepository<T>();
            var repoLog = session.GetRepository<LogEntidade>();

            try
            {
                session.StartTransaction();

                await repo.Insert(entity);

                //gera o log
                var logEnt = GeraLog(entity, Token?.Login, TipoLog.Insert);
                // The log row shares the entity's transaction, so a failed log insert also undoes
                // the entity write.
                if (logEnt != null)
                    await repoLog.Insert(logEnt);

                session.CommitTransaction();
            }
            catch (Exception ex)
            {
                session.RollBackTransaction();
                // The rethrown exception carries only the message; the original exception type and
                // stack trace are not passed on.
                throw new ValidatorException(ex.Message);
            }
        }

        public virtual async Task Update(T entity)
        {
            entity.AddInverseReferences();

            var validation = await Validator.Validate(entity, ValidationTypes.Update);

            if (!validation.IsValid)
                throw new ValidatorException(validation.Errors);

            using var session = HelperRepository.OpenSession(Connection);
            var repo = session.GetRepository<T>();
            var repoLog = session.GetRepository<LogEntidade>();

            try
            {
                session.StartTransaction();

                // The timestamp is set before both the update and GeraLog, so the saved row and
                // the logged JSON carry the same modification time.
                entity.DataAlteracao = DateTime.Now;
                await repo.Update(entity);

                //gera o log
                var logEnt = GeraLog(entity, Token?.Login, TipoLog.Update);
                if (logEnt != null)
                    await repoLog.Insert(logEnt);

                session.CommitTransaction();
            }
            catch (Exception ex)
            {
                session.RollBackTransaction();
                throw new ValidatorException(ex.Message);
            }
        }

        public virtual async Task Delete(long id)
        {
            // Loaded through the query repository in its own session, separate from the
            // transaction opened below.
            var entity = await Get(id);
            var validation = await Validator.Validate(entity, ValidationTypes.Delete);

            if (!validation.IsValid)
                throw new ValidatorException(validation.Errors);

            using var session = HelperRepository.OpenSession(Connection);
            var repo = session.GetRepository<T>();
            var repoLog = session.GetRepository<LogEntidade>();

            try
            {
                session.StartTransaction();

                //gera o log
                var logEnt = GeraLog(entity, Token?.Login, TipoLog.Delete);
                // The log row is written before the delete, while the entity is still as it was
                // loaded; both writes share the transaction.
                if (logEnt != null)
                    await repoLog.Insert(logEnt);

                await repo.Delete(entity);

                session.CommitTransaction();
            }
            catch (Exception ex)
            {
                session.RollBackTransaction();
                throw new ValidatorException(ex.Message);
            }
        }

        /// <summary>
        /// Deletes every id in one transaction. The first id that fails validation or deletion
        /// rolls back all earlier deletes and log rows. Validation failures keep their error list;
        /// any other failure keeps only its message.
        /// </summary>
        public virtual async Task Delete(List<long> listId)
        {
            using var session = HelperRepository.OpenSession(Connection);
            var repo = session.GetRepository<T>();
            var repoLog = session.GetRepository<LogEntidade>();

            try
            {
                session.StartTransaction();

                foreach (var id in listId)
                {
                    // Loaded through the write repository inside the open session, unlike
                    // Delete(long), which loads outside it.
                    var entity = await repo.Get(id);
                    var validation = await Validator.Validate(entity, ValidationTypes.Delete);

                    if (!validation.IsValid)
                        throw new ValidatorException(validation.Errors);

                    //gera o log
                    var logEnt = GeraLog(entity, Token?.Login, TipoLog.Delete);
                    if (logEnt != null)
                        await repoLog.Insert(logEnt);

                    await repo.Delete(entity);
                }

                session.CommitTransaction();
            }
            catch (ValidatorException ex)
            {
                // This handler comes before the general one so the structured Errors list survives
                // the rollback instead of being flattened to a message.
                session.RollBackTransaction();
                throw new ValidatorException(ex.Errors);
            }
            catch (Exception ex)
            {
                session.RollBackTransaction();
                throw new ValidatorException(ex.Message);
            }
        }

        /// <summary>
        /// Returns null when the entity's runtime type name is listed in EntidadesSemAuditoria, and
        /// callers then skip the log insert. A null user is recorded as System.
        /// </summary>
        public LogEntidade GeraLog(EntityBase entity, string user, TipoLog tipo)
        {
            if (AppSettings?.EntidadesSemAuditoria != null)
            {
                // The check uses the runtime type name, so a subclass is matched by its own name,
                // not by T.
                var contains = AppSettings.EntidadesSemAuditoria.Any(x => x == entity.GetType().Name);
                if (contains)
                    return null;
            }

            //Serializa a entidade
            var options = TextJsonHelper.GetOptionsDefault();
            // The default options write through 032's depth-limited writer, which leaves out what
            // lies deeper than MaxDepth, so a deep graph or one with back-references is cut at 4
            // levels instead of failing the log.
            options.MaxDepth = 4;

            // DataHora uses local server time, like DataAlteracao in Update.
            var logEnt = new LogEntidade()
            {
                NomeEntidade = entity.GetType().Name,
                LoginUsuario = user ?? "System",
                Tipo = tipo,
                DataHora = DateTime.Now,
                EntidadeId = entity.Id,
                EntidadeJson = TextJsonHelper.ToString(entity, options)
            };

            return logEnt;
        }

        /// <summary>
        /// Novo dados para uma entidade
        /// </summary>
        public virtual async Task<T> New() => await System.Threading.Tasks.Task.FromResult(new T());
    }
}
