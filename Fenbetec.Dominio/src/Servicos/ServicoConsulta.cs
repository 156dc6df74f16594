/*
 * Runs read-only queries for entities of type T and collects their errors as messages instead of
 * throwing them. Each query method opens its own session from Repositorio, takes the query
 * repository for T, wraps the call in a transaction and disposes the session when it returns. On
 * an exception the method adds a Retorno to Mensagens and returns 0, null or default(T), so
 * callers must check Mensagens to tell a failure from an empty result. Uniqueness checks use
 * reflection: ValidaUnicidadeRecursivamente walks an entity's properties, ExisteRegistro runs an
 * equality query through a ServicoConsulta built for the entity's runtime type, and child lists
 * recurse through services created by NewInstanceOfType.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Validacoes;
using Fenbetec.Dominio.ViewModels;

#endregion

namespace Fenbetec.Dominio.Servicos
{
    /// <summary>
    /// T is bound to IEntidade so that NewInstanceOfType can close this same generic over another
    /// entity type, and the Id-based queries in ExisteRegistro apply to any service built that way.
    /// </summary>
    public class ServicoConsulta<T> where T : IEntidade
    {
        //Mensagens do ServicoConsulta
        public List<Retorno> Mensagens { get; set; }
        /// <summary>
        /// Session factory shared by every method. Each call opens and disposes its own session, so
        /// no session outlives a single method. Services created by NewInstanceOfType receive the
        /// same helper.
        /// </summary>
        public IRepositorioHelper Repositorio { get; set; }

        /// <summary>
        /// Mensagens starts empty and nothing in this class clears it, so messages from successive
        /// calls on one instance pile up until the caller resets them.
        /// </summary>
        public ServicoConsulta(IRepositorioHelper repositorio)
        {
            Repositorio = repositorio;
            Mensagens = new List<Retorno>();
        }

        /// <summary>
        /// Base version returns a plain new T1 with no values set; a subclass override can fill in
        /// initial values for a new record of a derived type.
        /// </summary>
        public virtual T1 Defaults<T1>() where T1 : T, new()
        {
            return new T1();
        }

        /// <summary>
        /// Counts every T row. On failure it returns 0 after the rollback, which looks the same as
        /// an empty table unless Mensagens is checked.
        /// </summary>
        public virtual long Count()
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    var retorno = repositorio.Consulta().Count();
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    // The rollback comes before the message is recorded, so the transaction is
                    // released even if building the message fails.
                    repSessao.RollBackTransacao();
                    MensagemTools.Add(Mensagens, e);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Same as Count() but with the predicate applied by the repository before counting; for
        /// example, x =&gt; x.Id &gt; 100 counts only the rows matching it.
        /// </summary>
        public virtual long Count(Expression<Func<T, bool>> where)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    var retorno = repositorio.Consulta(where).Count();
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    repSessao.RollBackTransacao();
                    MensagemTools.Add(Mensagens, e);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Rewrites only the first "$filter" entry by expanding its template against the token. The
        /// list is changed in place, and the same list object is returned.
        /// </summary>
        public virtual List<KeyValuePair<string, string>> ParseQueryStringPartsFromToken(List<KeyValuePair<string, string>> queryStringParts, object token)
        {
            KeyValuePair<string, string> filter = queryStringParts.FirstOrDefault(c => c.Key == "$filter");
            // FirstOrDefault on a list of KeyValuePair structs yields a pair with a null Value
            // when no "$filter" key exists, so this test covers both a missing key and a key whose
            // value is null; either way the list comes back unchanged.
            if (filter.Value != null)
            {
                // KeyValuePair compares by key and value, so IndexOf finds the first entry equal
                // to the one just found, which is that same entry.
                int indexOf = queryStringParts.IndexOf(filter);
                queryStringParts[indexOf] = new KeyValuePair<string, string>("$filter", ServicoParametro.ReplaceTemplate.Parse(token, filter.Value));
            }
            return queryStringParts;
        }

        /// <summary>
        /// Loads one entity by id. A missing row is not treated as an exception: the transaction is
        /// committed, a NotFound message is added and null is returned.
        /// </summary>
        public virtual T Retorna(long id)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    T retorno = repositorio.Retorna(id);
                    repSessao.CommitaTransacao();

                    //Valida Retorno nulo para retornar erro para o usuario, mas não desfazer a transação
                    if (retorno == null)
                    {
                        // The message text is a resource key, and the NotFound status lets the
                        // caller answer with that status instead of a generic error.
                        MensagemTools.Add(Mensagens, new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                    }
                    return retorno;
                }
                catch (Exception e)
                {
                    // Here the message is recorded before the rollback, unlike the Count and
                    // Consulta methods.
                    MensagemTools.Add(Mensagens, e);
                    repSessao.RollBackTransacao();
                    return default(T);
                }
            }
        }

        /// <summary>
        /// Retorna(id) for a caller with a token; a subclass may use the token to limit what it
        /// returns.
        /// </summary>
        public virtual T Retorna(long id, object token = null)
        {
            // This resolves to the one-argument overload because that overload needs no default
            // value; since it is virtual, a subclass override of Retorna(long) is also reached.
            return Retorna(id);
        }

        /// <summary>
        /// Loads every T row into memory with ToList while the transaction is still open; a failure
        /// yields null rather than an empty list.
        /// </summary>
        public virtual List<T> Consulta()
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    List<T> retorno = repositorio.Consulta().ToList();
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    repSessao.RollBackTransacao();
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// The predicate is passed to the repository as an expression tree, so the repository can
        /// translate it into its own query rather than filtering in memory.
        /// </summary>
        public virtual List<T> Consulta(Expression<Func<T, bool>> where)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    List<T> retorno = repositorio.Consulta(where).ToList();
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    repSessao.RollBackTransacao();
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Filters, then sorts by the order key in the requested direction, which defaults to
        /// ascending; the repository applies both.
        /// </summary>
        public virtual IList<T> Consulta(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.Ascendente)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    // The @ prefix is only C# escaping for the parameter named where.
                    List<T> retorno = repositorio.Consulta(@where, order, tipoOrdenacao).ToList();
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Sorts every row by the given key without filtering; a failure yields null.
        /// </summary>
        public virtual IList<T> Consulta(Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.Ascendente)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    List<T> retorno = repositorio.Consulta(order, tipoOrdenacao).ToList();
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds a query step by step from the optional parts of parametros; each part is skipped
        /// when it is null or equals the VALOR_PADRAO sentinel.
        /// </summary>
        public virtual IList<T> ConsultaParams(ConsultaParams<T> parametros)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    IQueryable<T> query = repositorio.Consulta();
                    // The steps run in this order, filter, sort, Skip, Take, so paging applies to
                    // the sorted, filtered rows: with Skip 20 and Limite 10 the result holds rows
                    // 21 to 30 of that order.
                    if (parametros.Predicado != null)
                    {
                        query = query.Where(parametros.Predicado);
                    }
                    if (parametros.Order != null)
                    {
                        query = query.OrderBy(parametros.Order);
                    }
                    // Only a value different from VALOR_PADRAO adds Skip, so the sentinel means no
                    // offset.
                    if (parametros.Skip != ConsultaParams<T>.VALOR_PADRAO)
                    {
                        query = query.Skip(parametros.Skip);
                    }
                    // Likewise, the sentinel for Limite means no row limit.
                    if (parametros.Limite != ConsultaParams<T>.VALOR_PADRAO)
                    {
                        query = query.Take(parametros.Limite);
                    }
                    repSessao.CommitaTransacao();
                    return query.ToList();
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Passes the parsed query string pairs, such as $filter or $orderby, to the repository,
        /// which builds the ResultOData; this method only adds the session, the transaction and
        /// error capture.
        /// </summary>
        public virtual ResultOData<T> ConsultaOData(List<KeyValuePair<string, string>> queryStringParts)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    ResultOData<T> retorno = repositorio.ConsultaOData(queryStringParts);
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// ConsultaOData(queryStringParts) for a caller with a token; a subclass may use the token
        /// to narrow the filter.
        /// </summary>
        public virtual ResultOData<T> ConsultaOData(List<KeyValuePair<string, string>> queryStringParts, object token)
        {
            return ConsultaOData(queryStringParts);
        }

        /// <summary>
        /// Same as the list overload, but the repository receives the raw query string and splits
        /// it itself.
        /// </summary>
        public virtual ResultOData<T> ConsultaOData(string queryString)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    ResultOData<T> retorno = repositorio.ConsultaOData(queryString);
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// The query text is passed unchanged to the repository's string overload of Consulta, and
        /// the rows are loaded with ToList; a failure yields null.
        /// </summary>
        public IList<T> ConsultaHql(string query)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    List<T> retorno = repositorio.Consulta(query).ToList();
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Runs a database function that returns one value. The args are passed in order to the
        /// repository; GetValueMapper shows the "?" placeholder form.
        /// </summary>
        public virtual object ExecutaFunctionScalar(string comando, params object[] args)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    object retorno = repositorio.ExecutaFunctionScalar(comando, args);
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Named-parameter version of the scalar call. When no parameter list is given, the
        /// repository receives null.
        /// </summary>
        public object ExecutaFunctionScalar(string comando, IList<FunctionScalarParam> parametros = null)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    object retorno = repositorio.ExecutaFunctionScalar(comando, parametros);
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Runs a function whose rows the repository maps to T; the repository's sequence is
        /// returned without copying it into a list.
        /// </summary>
        public IEnumerable<T> ExecutaFunctionList(string comando, params object[] args)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    var retorno = repositorio.ExecutaFunctionList(comando, args);
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Same as above, but the rows are mapped to T1, which need not be an entity type.
        /// </summary>
        public virtual IEnumerable<T1> ExecutaFunctionList<T1>(string comando, params object[] args)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    var retorno = repositorio.ExecutaFunctionList<T1>(comando, args);
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Parameter-list form of the mapped list call; when no list is given, the repository
        /// receives null.
        /// </summary>
        public IEnumerable<T1> ExecutaFunctionList<T1>(string comando, IList<FunctionScalarParam> parametros = null)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    var retorno = repositorio.ExecutaFunctionList<T1>(comando, parametros);
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Used when each row is a single value of type T1 rather than an object to map.
        /// </summary>
        public IEnumerable<T1> ExecutaFunctionListPrimitivo<T1>(string comando, params object[] args)
        {
            using (var repSessao = Repositorio.AbrirSessao())
            {
                IRepositorioConsulta<T> repositorio = repSessao.GetRepositorioConsulta<T>();
                try
                {
                    repSessao.IniciaTransacao();
                    var retorno = repositorio.ExecutaFunctionListPrimitivo<T1>(comando, args);
                    repSessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception e)
                {
                    MensagemTools.Add(Mensagens, e);
                    return null;
                }
            }
        }

        public virtual long GetValueMapper(long value, string order)
        {
            // This call binds to the params object[] overload, because a string cannot convert to
            // IList<FunctionScalarParam>. The four arguments fill the placeholders in order: the
            // lowercased order, the current app schema, the lowercased type name (a type named
            // Produto gives "produto") and the value. The result is unboxed as long.
            return (long)ExecutaFunctionScalar("select * from public.getvaluemapper(?, ?, ?, ?)", order.ToLower(), ServicoParametro.ParametrosAtuais.SchemaApp, typeof(T).Name.ToLower(), value);
        }

        /// <summary>
        /// Reloads the stored version of an entity from an attribute map that must contain the key
        /// "Id"; its value goes through Convert.ToInt64, so the string "42" gives 42.
        /// </summary>
        public virtual T RetornarDadoPersistido(Dictionary<string, object> listaAtributos)
        {
            try
            {
                var id = Convert.ToInt64(listaAtributos["Id"]);
                T dado = Retorna(id);
                if (dado == null)
                {
                    // Retorna has already added a NotFound message at this point; this throw only
                    // sends control to the catch.
                    throw new Exception("menu.mensagem.registro.nao.encontrado");
                }
                return dado;
            }
            catch (Exception e)
            {
                // The exception goes only to the console, not to Mensagens, so a missing key or a
                // failed conversion shows up to the caller only as a default(T) return.
                Console.WriteLine(e);
                return default(T);
            }
        }       

        /// <summary>
        /// Returns its own list of messages instead of using Mensagens. Each property marked
        /// UnicoAttribute is checked against the database. Each unmarked property holding a list of
        /// EntidadeBase subclasses is checked item by item through a service for the item type.
        /// </summary>
        public List<Retorno> ValidaUnicidadeRecursivamente(T entidade, Type parentType = null)
        {
            var retorno = new List<Retorno>();
            foreach (PropertyInfo propriedade in entidade.GetType().GetProperties())
            {
                // parentType is the type of the entity that recursed into this one. Skipping every
                // property of that type stops a child's reference back to its parent from
                // recursing upward without end. It also means unique properties of that type are
                // never checked.
                if (propriedade.PropertyType != parentType)
                {
                    var unique = propriedade.GetCustomAttributes(typeof(UnicoAttribute), false).FirstOrDefault() as UnicoAttribute;
                    if (unique != null)
                    {
                        // With IgnorarNull set, a null value is not checked; without it, the check
                        // also runs for null, looking for other rows whose value is null.
                        if (!unique.IgnorarNull || propriedade.GetValue(entidade, null) != null)
                        {
                            if (ExisteRegistro(entidade as EntidadeBase, propriedade.Name))
                            {
                                // For primitive types the message key is the attribute's resource
                                // name, or else the camelCase property name, and the offending
                                // value is passed along. Other types use the attribute's
                                // collection message.
                                if (propriedade.PropertyType.IsPrimitiveType())
                                {
                                    MensagemTools.Add(retorno, unique.ErrorMessageResourceName ?? propriedade.Name.FromPascalToCamelCase(), unique.ErrorMessage, new { valor = propriedade.GetValue(entidade, null) });
                                }
                                else
                                {
                                    MensagemTools.Add(retorno, propriedade.Name.FromPascalToCamelCase(), unique.ErrorMessageColecao);
                                }
                                
                            }
                        }
                    }
                    else
                    {
                        if (propriedade.PropertyType.IsGenericList() && propriedade.PropertyType.IsGenericListOfSubclass(typeof(EntidadeBase)) )
                        {
                            Type genericType = propriedade.PropertyType.GetGenericArguments().First();
                            var listaDefilhos = propriedade.GetValue(entidade, null) as IList;
                            if (listaDefilhos != null)
                            {
                                // One child service is built per list and reused for every item.
                                // The method is looked up by name and invoked by reflection
                                // because the item type is known only at run time.
                                var instanceFilho = NewInstanceOfType(genericType);
                                MethodInfo met = instanceFilho.GetType().GetMethod("ValidaUnicidadeRecursivamente");
                                foreach (object entidadeFilha in listaDefilhos)
                                {
                                    // The parent's runtime type is passed as parentType so that
                                    // the child skips its back-reference to this entity.
                                    Type propriedadeType = entidade.GetType();
                                    var mensagem = met.Invoke(instanceFilho, new object[] { entidadeFilha, propriedadeType }) as List<Retorno>;
                                    retorno.AddRange(mensagem);
                                }
                            }
                        }
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Checks whether any other row has the same value in campo. For Id 5 and a Codigo of "A1",
        /// the lambda built is x =&gt; x.Codigo == "A1" &amp;&amp; x.Id != 5, so the entity's own
        /// row never counts as a duplicate.
        /// </summary>
        public virtual bool ExisteRegistro(EntidadeBase entidade, string campo)
        {
            object instance = NewInstanceOfType(entidade.GetType());
            // The lookup uses this service's T while the instance is built for the entity's
            // runtime type, so the method is found only when the two are the same type, as they
            // are in the recursive calls.
            MethodInfo method = instance.GetType().GetMethod("Consulta", new[] { typeof(Expression<Func<T, bool>>) });
            PropertyInfo prop = entidade.GetType().GetProperty(campo);
            ParameterExpression prm = Expression.Parameter(typeof(T), "x");
            object valorPropriedade = prop.GetValue(entidade, null);
            // The constant is typed with the property's declared type, so that nullable or
            // reference properties can compare against a null value.
            BinaryExpression eqExpFirstPart = Expression.Equal(Expression.Property(prm, prop.Name), Expression.Constant(valorPropriedade, prop.PropertyType));
            BinaryExpression eqExpSecondPart = Expression.NotEqual(Expression.Property(prm, "Id"), Expression.Constant(entidade.Id));
            BinaryExpression eqExp = Expression.AndAlso(eqExpFirstPart, eqExpSecondPart);
            var query = Expression.Lambda<Func<T, bool>>(eqExp, prm);
            var retorno = method.Invoke(instance, new object[] { query }) as IList;
            // A failed query returns null from Consulta, which counts here as no duplicate.
            return retorno != null && retorno.Count > 0;
        }

        /// <summary>
        /// Closes ServicoConsulta over the given type and constructs it with this service's
        /// Repositorio. The type must satisfy the IEntidade constraint, or MakeGenericType throws.
        /// The new service keeps its own Mensagens.
        /// </summary>
        protected object NewInstanceOfType(Type tipo)
        {
            var instanceType = typeof(ServicoConsulta<>).MakeGenericType(tipo);
            return Activator.CreateInstance(instanceType, Repositorio);
        }

        public List<Retorno> GetAllMensagens()
        {
            // Starts from a copy, so adding the nested messages does not change this service's own
            // list.
            var mensagens = new List<Retorno>(Mensagens);
            // Every private field on the runtime type is probed for a public property named
            // Mensagens, so messages from service instances held in fields are gathered too.
            foreach (var prop in GetType().GetRuntimeFields()
                .Where(f => f.IsPrivate).ToArray())
            {
                try
                {
                    // Fields without such a property throw in First, and null fields throw in
                    // GetValue; the empty catch skips both. For example, the List<Retorno> backing
                    // field of Mensagens has no Mensagens property, so it adds nothing twice.
                    object msg = prop.FieldType.GetProperties().First(p => p.Name == "Mensagens").GetValue(prop.GetValue(this));
                    mensagens.AddRange((IEnumerable<Retorno>)msg);
                }
                catch (Exception)
                {
                }
            }
            return mensagens;

        }

        /// <summary>
        /// Turns a database error raised while saving entidade into a message. It reads the error
        /// code and the column name from the inner exception's Data.
        /// </summary>
        public void TryTranslateErrorDataBase(T entidade, Exception ex)
        {
            try
            {
                IDictionary data = ex.InnerException?.Data;
                var code = (string)data?["Code"];
                var properyName = (string)data?["ColumnName"];
                // If there is no inner exception or no column name, properyName is null and
                // GetProperty throws; the outer catch then records the generic 500 message. The
                // column name is matched to a property ignoring case.
                var prop = entidade.GetType().GetProperty(properyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                // Only code 23502 becomes a field message, keyed to the camelCase property name
                // and the notempty validation key. Any other code is recorded as a 500 error.
                if (code == "23502")
                {
                    MensagemTools.Add(Mensagens, prop?.Name.FromPascalToCamelCase(), "menu.validacoes.notempty");
                }
                else
                {
                    MensagemTools.Add(Mensagens, ex, HttpStatusCode.InternalServerError);
                }
            }
            catch (Exception)
            {
                MensagemTools.Add(Mensagens, ex, HttpStatusCode.InternalServerError);
            }
        }
    }
}
