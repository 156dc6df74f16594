/*
 * Implements the generic repository over the single ISession owned by a SessionRepository. Reads
 * run asynchronously through the NHibernate LINQ provider behind Query, OData strings go to
 * ODataQuery over that same queryable, and FunctionScalar runs native SQL. Insert, Update and
 * Delete end in FlushOutsideTransaction, which asks the SessionRepository whether its transaction
 * is active and, if so, leaves the changes for the commit. Repositories taken from one
 * SessionRepository therefore share one session, one first-level cache and one transaction.
 */
using NHibernate;
using NHibernate.Linq;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.NHibernate.OData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.NHibernate.Repositories
{
    /// <summary>
    /// Repository over the session of a SessionRepository. Writes outside a transaction are flushed at once.
    /// </summary>
    public class Repository<T> : IRepository<T> where T : class
    {
        private readonly SessionRepository _sessionRepository;

        public Repository(SessionRepository sessionRepository)
        {
            _sessionRepository = sessionRepository;
        }

        /// <summary>
        /// Read through on every use, so this always follows the session the SessionRepository
        /// holds.
        /// </summary>
        protected ISession Session => _sessionRepository.Session;

        public IQueryable<T> Query => Session.Query<T>();

        /// <summary>
        /// Gives null when no row has that id.
        /// </summary>
        public async Task<T> Get(long id) => await Session.GetAsync<T>(id);

        /// <summary>
        /// With no ordering, which row comes first when several match is up to the database.
        /// </summary>
        public async Task<T> Get(Expression<Func<T, bool>> where) => await Query.Where(where).FirstOrDefaultAsync();

        /// <summary>
        /// Any tipoOrdenacao other than DESC sorts ascending (see Order).
        /// </summary>
        public async Task<T> Get(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.ASC)
            => await Order(Query.Where(where), order, tipoOrdenacao).FirstOrDefaultAsync();

        public async Task<IList<T>> GetAll() => await Query.ToListAsync();

        public async Task<IList<T>> GetAll(Expression<Func<T, bool>> where) => await Query.Where(where).ToListAsync();

        public async Task<IList<T>> GetAll(Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao)
            => await Order(Query, order, tipoOrdenacao).ToListAsync();

        public async Task<IList<T>> GetAll(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao)
            => await Order(Query.Where(where), order, tipoOrdenacao).ToListAsync();

        /// <summary>
        /// Runs a query the caller built, for example from Query; the TR overload lets that query
        /// end in a projection.
        /// </summary>
        public async Task<IList<T>> List(IQueryable<T> query) => await query.ToListAsync();

        public async Task<IList<TR>> List<TR>(IQueryable<TR> query) => await query.ToListAsync();

        public async Task<JsonElement> GetOdata(string odata, bool all = false) => await ODataQuery.Execute(Query, odata, all);

        /// <summary>
        /// Native SQL with positional parameters (?); the single value it returns. Needs no mapping of T.
        /// </summary>
        public async Task<object> FunctionScalar(string comando, params object[] args)
        {
            var query = Session.CreateSQLQuery(comando);
            // A null args gives no parameters. Index i binds the i-th ? from the left, counting
            // from 0.
            for (var i = 0; i < (args?.Length ?? 0); i++)
                query.SetParameter(i, args[i]);
            // The CLR type of the value is whatever the driver returns for that column.
            return await query.UniqueResultAsync<object>();
        }

        public async Task Insert(T entity)
        {
            // After this the entity carries its generated Id, which callers read right after
            // Insert.
            await Session.SaveAsync(entity);
            await FlushOutsideTransaction();
        }

        /// <summary>
        /// Merge, since callers pass detached graphs.
        /// </summary>
        public async Task Update(T entity)
        {
            // Merge copies the state onto the session's persistent instance and returns that
            // instance; it is discarded here, so the entity passed in stays detached.
            await Session.MergeAsync(entity);
            await FlushOutsideTransaction();
        }

        public async Task Delete(T entity)
        {
            var persistent = entity;
            // A detached EntityBase is reloaded by its runtime type and Id so the session deletes
            // its own instance. A detached entity that is not an EntityBase goes to DeleteAsync as
            // given.
            if (!Session.Contains(entity) && entity is EntityBase entityBase)
                persistent = (T)await Session.GetAsync(entity.GetType(), entityBase.Id);
            // A row already gone makes Delete a silent no-op.
            if (persistent == null)
                return;
            await Session.DeleteAsync(persistent);
            await FlushOutsideTransaction();
        }

        /// <summary>
        /// Left empty because the session belongs to the SessionRepository, which disposes it.
        /// </summary>
        public void Dispose()
        {
        }

        private async Task FlushOutsideTransaction()
        {
            if (!_sessionRepository.InTransaction)
                await Session.FlushAsync();
        }

        private static IQueryable<T> Order(IQueryable<T> query, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao)
            => tipoOrdenacao == TipoOrdenacao.DESC ? query.OrderByDescending(order) : query.OrderBy(order);
    }
}
