/*
 * Read contract for entity type T. It exposes the raw IQueryable, lookups by id or predicate with
 * optional ordering, materialization of arbitrary queries, OData queries returning JSON, and
 * scalar function calls. Implementations are disposable.
 */
using Pelnerex.SharedKernel.Domain.Model.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Repositories
{
    public interface IQueryRepository<T> : IDisposable where T : class
    {
        IQueryable<T> Query { get; }

        Task<T> Get(long id);

        Task<T> Get(Expression<Func<T, bool>> where);

        /// <summary>
        /// When the sort direction is omitted, it is ascending.
        /// </summary>
        Task<T> Get(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.ASC);

        Task<IList<T>> GetAll();

        Task<IList<T>> GetAll(Expression<Func<T, bool>> where);

        Task<IList<T>> GetAll(Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao);

        Task<IList<T>> GetAll(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao);

        Task<IList<T>> List(IQueryable<T> query);

        /// <summary>
        /// Materializes a query whose element type TR may differ from T, such as a projection.
        /// </summary>
        Task<IList<TR>> List<TR>(IQueryable<TR> query);

        Task<JsonElement> GetOdata(string odata, bool all = false);

        Task<object> FunctionScalar(string comando, params object[] args);
    }
}
