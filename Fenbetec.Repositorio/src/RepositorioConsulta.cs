/*
 * Reads entities of T through an NHibernate session as deferred LINQ queries, HQL, OData query
 * strings handed to ConsultaODataTools, or native SQL. Each native SQL method builds its query in
 * ComValores, which binds arguments to the ? markers by position. The rows are then shaped as a
 * scalar, as entities, as objects filled by column alias, or as primitive values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.ViewModels;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Transform;

namespace Fenbetec.Repositorio
{
    /// <summary>
    /// Consultas de T por LINQ, HQL, OData e SQL com valores posicionais (?).
    /// </summary>
    public class RepositorioConsulta<T> : IRepositorioConsulta<T> where T : IEntidade
    {
        /// <summary>
        /// Session shared with every repository created by the same RepositorioSessao; this class
        /// neither opens nor closes it.
        /// </summary>
        protected readonly ISession Sessao;

        public RepositorioConsulta(ISession sessao)
        {
            Sessao = sessao;
        }

        public T Retorna(long id)
        {
            // Get returns null when no row has this id.
            return Sessao.Get<T>(id);
        }

        public IQueryable<T> Consulta()
        {
            // Nothing runs until the query is enumerated, so further Where, OrderBy or paging
            // calls are translated into the same SQL.
            return Sessao.Query<T>();
        }

        public IQueryable<T> Consulta(Expression<Func<T, bool>> where)
        {
            return Consulta().Where(where);
        }

        public IQueryable<T> Consulta(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.Ascendente)
        {
            return Ordena(Consulta(where), order, tipoOrdenacao);
        }

        public IQueryable<T> Consulta(Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.Ascendente)
        {
            return Ordena(Consulta(), order, tipoOrdenacao);
        }

        public IList<T> Consulta(string comandoHql)
        {
            // The HQL must select T, because each result is cast to it.
            return Sessao.CreateQuery(comandoHql).List<T>();
        }

        public ResultOData<T> ConsultaOData(List<KeyValuePair<string, string>> queryStringParts)
        {
            return ConsultaODataTools.Consulta(Consulta(), queryStringParts);
        }

        public ResultOData<T> ConsultaOData(string queryString)
        {
            return ConsultaOData(ConsultaODataTools.SeparaQueryString(queryString));
        }

        public object ExecutaFunctionScalar(string comando, params object[] args)
        {
            // Yields the first column of the first row, or null when there are no rows.
            return Primeiro(ComValores(comando, args).List());
        }

        public object ExecutaFunctionScalar(string comando, IList<FunctionScalarParam> parametros)
        {
            return Primeiro(ComValores(comando, parametros).List());
        }

        public IEnumerable<T> ExecutaFunctionList(string comando, params object[] args)
        {
            // AddEntity maps each row to T, so the SQL must return the columns that T's mapping
            // expects.
            return ComValores(comando, args).AddEntity(typeof(T)).List<T>();
        }

        public IEnumerable<T1> ExecutaFunctionList<T1>(string comando, params object[] args)
        {
            // AliasToBean fills T1 by matching column aliases to T1's property names.
            return ComValores(comando, args).SetResultTransformer(Transformers.AliasToBean<T1>()).List<T1>();
        }

        public IEnumerable<T1> ExecutaFunctionList<T1>(string comando, IList<FunctionScalarParam> parametros)
        {
            return ComValores(comando, parametros).SetResultTransformer(Transformers.AliasToBean<T1>()).List<T1>();
        }

        public IEnumerable<T1> ExecutaFunctionListPrimitivo<T1>(string comando, params object[] args)
        {
            // Takes the first column of each row and converts it to T1, or to the type under a
            // Nullable T1. A bigint read into int? is converted to int, and a null cell gives
            // default(T1).
            return ComValores(comando, args).List()
                .Cast<object>()
                .Select(linha => linha is object[] colunas ? colunas[0] : linha)
                .Select(valor => valor == null ? default(T1) : (T1)Convert.ChangeType(valor, Nullable.GetUnderlyingType(typeof(T1)) ?? typeof(T1)))
                .ToList();
        }

        private static IQueryable<T> Ordena(IQueryable<T> consulta, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao)
        {
            // Any value other than Descendente sorts ascending.
            return tipoOrdenacao == TipoOrdenacao.Descendente ? consulta.OrderByDescending(order) : consulta.OrderBy(order);
        }

        private ISQLQuery ComValores(string comando, object[] args)
        {
            // Binds args[i] to the i-th ? in order; a null args array binds nothing.
            var query = Sessao.CreateSQLQuery(comando);
            for (var i = 0; args != null && i < args.Length; i++)
            {
                // A null has no runtime type for GuessType, so it goes with ValorNuloType and the
                // database infers its type from where it is used.
                query.SetParameter(i, args[i], args[i] == null ? ValorNuloType.Instancia : NHibernateUtil.GuessType(args[i]));
            }
            return query;
        }

        private ISQLQuery ComValores(string comando, IList<FunctionScalarParam> parametros)
        {
            var query = Sessao.CreateSQLQuery(comando);
            for (var i = 0; parametros != null && i < parametros.Count; i++)
            {
                // Here the NHibernate type is guessed from Tipo, not from Valor.
                query.SetParameter(i, parametros[i].Valor, NHibernateUtil.GuessType(parametros[i].Tipo));
            }
            return query;
        }

        private static object Primeiro(System.Collections.IList linhas)
        {
            if (linhas.Count == 0)
            {
                return null;
            }
            // Multi-column rows come back as object[] and single-column rows as the bare value;
            // both give their first column.
            return linhas[0] is object[] colunas ? colunas[0] : linhas[0];
        }
    }
}
