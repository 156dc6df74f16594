/*
 * Read-side contract for any entity type: lookup by id, deferred IQueryable queries with optional
 * filter and ordering, raw query strings, OData query strings, and database function calls
 * returning scalars or lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.ViewModels;

namespace Fenbetec.Dominio.Repositorios
{
    public interface IRepositorioConsulta<T> where T: IEntidade
    {
        T Retorna(long id);
        IQueryable<T> Consulta();
        IQueryable<T> Consulta(Expression<Func<T, bool>> where);
        /// <summary>
        /// Ordering defaults to Ascendente when omitted; the selector returns object, so value-type
        /// keys are boxed.
        /// </summary>
        IQueryable<T> Consulta(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.Ascendente);
        IQueryable<T> Consulta(Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.Ascendente);
        /// <summary>
        /// Unlike the IQueryable overloads, this returns an already materialized IList.
        /// </summary>
        IList<T> Consulta(string comandoHql);
        /// <summary>
        /// Two OData forms: pre-split key/value pairs, or the whole query string.
        /// </summary>
        ResultOData<T> ConsultaOData(List<KeyValuePair<string, string>> queryStringParts);
        ResultOData<T> ConsultaOData(string queryString);
        object ExecutaFunctionScalar(string comando, params object[] args);
        object ExecutaFunctionScalar(string comando, IList<FunctionScalarParam> parametros);
        IEnumerable<T> ExecutaFunctionList(string comando, params object[] args);
        /// <summary>
        /// params object[] overloads pass positional arguments; the FunctionScalarParam overloads
        /// pass a parameter list instead.
        /// </summary>
        IEnumerable<T1> ExecutaFunctionList<T1>(string comando, params object[] args);
        IEnumerable<T1> ExecutaFunctionList<T1>(string comando, IList<FunctionScalarParam> parametros);
        IEnumerable<T1> ExecutaFunctionListPrimitivo<T1>(string comando, params object[] args);
    }
}
