/*
 * Tests the secretary service with an in-memory repository and a sign-in proxy that fails on every
 * call, so no database or network is involved. The repository keeps entities in one shared list.
 * Each session opened from it queues inserts and deletes as actions, which run on that list only
 * when the session commits. A rollback or a new transaction drops the queued actions. Queries read
 * the list directly by runtime type, so a session never sees its own uncommitted writes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Xunit;

namespace Pelnerex.LorlaTec.Dominio.Tests
{
    public class ServicoSecretariaTests
    {
        [Fact]
        public void Exclui_mantem_a_secretaria_quando_a_exclusao_no_login_falha()
        {
            // ParametrosAtuais is static and shared by every test in the process. The ??= assigns
            // only when it is null, so a value set earlier is kept.
            ServicoParametro.ParametrosAtuais ??= new Parametro();
            // Secretary 7, linked to user 70, is the only entity. It sits in the list from the
            // start, without passing through any session.
            var repositorio = new RepositorioEmMemoria(new Secretaria { Id = 7, UsuarioId = 70, Login = "ana" });
            var servico = new ServicoSecretaria(repositorio, new LoginForaDoAr());

            // While the sign-in proxy fails, Exclui is expected to return null.
            Assert.Null(servico.Exclui(7, new Token { Login = "admin", TokenString = "t" }));
            // Exactly one secretary is still in the list, so no removal reached the committed
            // data.
            Assert.Single(repositorio.Dados.OfType<Secretaria>());
        }

        [Fact]
        public void Retorna_de_id_inexistente_devolve_null()
        {
            ServicoParametro.ParametrosAtuais ??= new Parametro();
            // An empty repository, so no entity carries Id 8.
            var servico = new ServicoSecretaria(new RepositorioEmMemoria(), new LoginForaDoAr());

            // Asking for a missing id is expected to return null rather than throw.
            Assert.Null(servico.Retorna(8, new Token { Login = "admin", TokenString = "t" }));
        }

        /// <summary>The sign-in service does not answer: every call returns null with an error.</summary>
        private class LoginForaDoAr : IProxy
        {
            /// <summary>
            /// Used by every proxy member. It sets the error list to one exception-type message and
            /// returns default, which is null for reference types and for IEnumerable results.
            /// </summary>
            private static T Falha<T>(out IList<Retorno> erros)
            {
                erros = new List<Retorno> { new Retorno { Mensagem = "Serviço de login indisponível", Tipo = RetornoTipo.ErroException } };
                return default;
            }

            /// <summary>
            /// Each verb ignores its arguments, so the test does not depend on the URL, headers or
            /// body the service builds.
            /// </summary>
            public T Get<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, out IList<Retorno> erros, NameValueCollection headers = null, Dictionary<string, string> parametros = null) => Falha<T>(out erros);
            public IEnumerable<T> GetList<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, out IList<Retorno> erros, NameValueCollection headers = null, Dictionary<string, string> parametros = null) => Falha<IEnumerable<T>>(out erros);
            public T Post<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, object objetoSerializacao, out IList<Retorno> erros, NameValueCollection headers = null, TipoSerializacao tipoSerializacao = TipoSerializacao.PascalCase) => Falha<T>(out erros);
            public T Put<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, object objetoSerializacao, out IList<Retorno> erros, NameValueCollection headers = null, TipoSerializacao tipoSerializacao = TipoSerializacao.PascalCase) => Falha<T>(out erros);
            public T Patch<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, object objetoSerializacao, out IList<Retorno> erros, NameValueCollection headers = null, TipoSerializacao tipoSerializacao = TipoSerializacao.PascalCase) => Falha<T>(out erros);
            public T Delete<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, out IList<Retorno> erros, NameValueCollection headers = null) => Falha<T>(out erros);
        }
    }

    /// <summary>
    /// Entities kept in a list; a session's inserts and deletes reach the list only on commit.
    /// </summary>
    internal class RepositorioEmMemoria : IRepositorioHelper
    {
        /// <summary>
        /// The committed contents. The field is public so tests can inspect the list or add
        /// entities to it directly. Every session and repository holds this same list instance.
        /// </summary>
        public readonly List<object> Dados;

        public RepositorioEmMemoria(params object[] dados)
        {
            // ToList copies the argument array into a new list. The entity objects inside are
            // shared, not copied.
            Dados = dados.ToList();
        }

        /// <summary>
        /// Every call returns a new session with its own empty queue. All sessions write to the
        /// same Dados.
        /// </summary>
        public IRepositorioSessao AbrirSessao() => new Sessao(this);

        public string GetSchema() => "public";

        private class Sessao : IRepositorioSessao
        {
            private readonly RepositorioEmMemoria _dono;
            /// <summary>
            /// Writes waiting for commit. Each action receives the shared list and is applied in
            /// the order it was queued.
            /// </summary>
            public readonly List<Action<List<object>>> Pendentes = new List<Action<List<object>>>();

            public Sessao(RepositorioEmMemoria dono)
            {
                _dono = dono;
            }

            public IRepositorioConsulta<T> GetRepositorioConsulta<T>() where T : IEntidade => new RepositorioConsulta<T>(_dono.Dados, this);
            public IRepositorio<T> GetRepositorio<T>() where T : class, IAggregateRoot => new Repositorio<T>(_dono.Dados, this);
            /// <summary>
            /// Starting a transaction discards anything queued before it. Inserts or deletes made
            /// before IniciaTransacao therefore never reach the list.
            /// </summary>
            public void IniciaTransacao() => Pendentes.Clear();
            /// <summary>
            /// Runs every queued action in order, then clears the queue so a second commit repeats
            /// nothing. For example, an insert followed by a delete of the same new entity leaves
            /// the list as it was.
            /// </summary>
            public void CommitaTransacao() { Pendentes.ForEach(p => p(_dono.Dados)); Pendentes.Clear(); }
            public void RollBackTransacao() => Pendentes.Clear();
            /// <summary>
            /// Flush and Dispose do nothing, so actions still queued are lost along with the
            /// session.
            /// </summary>
            public void Flush() { }
            public void Dispose() { }
        }

        /// <summary>
        /// Read side shared with Repositorio&lt;T&gt;. It works on the live list, so it sees
        /// committed data only.
        /// </summary>
        private class RepositorioConsulta<T> : IRepositorioConsulta<T> where T : IEntidade
        {
            private readonly List<object> _dados;
            protected readonly Sessao _sessao;

            public RepositorioConsulta(List<object> dados, Sessao sessao)
            {
                _dados = dados;
                _sessao = sessao;
            }

            /// <summary>
            /// Only entities deriving from EntidadeBase can match by Id; others never do. The first
            /// match is returned, or default when there is none; for example, Id 8 in an empty list
            /// gives null.
            /// </summary>
            public T Retorna(long id) => _dados.OfType<T>().FirstOrDefault(x => (x as EntidadeBase)?.Id == id);
            /// <summary>
            /// Filters the whole list by runtime type, so asking for a base type also returns
            /// derived entities. The expressions then run in memory through LINQ to Objects.
            /// </summary>
            public IQueryable<T> Consulta() => _dados.OfType<T>().AsQueryable();
            public IQueryable<T> Consulta(Expression<Func<T, bool>> where) => Consulta().Where(where);
            /// <summary>
            /// Orders first and filters afterwards, which gives the same items in the same order as
            /// filtering first.
            /// </summary>
            public IQueryable<T> Consulta(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.Ascendente) => Consulta(order, tipoOrdenacao).Where(where);
            public IQueryable<T> Consulta(Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.Ascendente) => tipoOrdenacao == TipoOrdenacao.Decrescente ? Consulta().OrderByDescending(order) : Consulta().OrderBy(order);
            /// <summary>
            /// HQL, OData and database functions have no in-memory form and throw
            /// NotSupportedException. Any service path that uses them fails with this repository.
            /// </summary>
            public IList<T> Consulta(string comandoHql) => throw new NotSupportedException();
            public ResultOData<T> ConsultaOData(List<KeyValuePair<string, string>> queryStringParts) => throw new NotSupportedException();
            public ResultOData<T> ConsultaOData(string queryString) => throw new NotSupportedException();
            public object ExecutaFunctionScalar(string comando, params object[] args) => throw new NotSupportedException();
            public object ExecutaFunctionScalar(string comando, IList<FunctionScalarParam> parametros) => throw new NotSupportedException();
            public IEnumerable<T> ExecutaFunctionList(string comando, params object[] args) => throw new NotSupportedException();
            public IEnumerable<T1> ExecutaFunctionList<T1>(string comando, params object[] args) => throw new NotSupportedException();
            public IEnumerable<T1> ExecutaFunctionList<T1>(string comando, IList<FunctionScalarParam> parametros) => throw new NotSupportedException();
            public IEnumerable<T1> ExecutaFunctionListPrimitivo<T1>(string comando, params object[] args) => throw new NotSupportedException();
        }

        /// <summary>
        /// Writable repository. Altera, Salva and Merge need no action, because the list already
        /// holds the very objects callers change.
        /// </summary>
        private class Repositorio<T> : RepositorioConsulta<T>, IRepositorio<T> where T : class, IAggregateRoot
        {
            public Repositorio(List<object> dados, Sessao sessao) : base(dados, sessao) { }

            /// <summary>
            /// The insert is only queued; the entity appears in Dados after CommitaTransacao.
            /// </summary>
            public void Inclui(T entidade) => _sessao.Pendentes.Add(d => d.Add(entidade));
            /// <summary>
            /// Remove compares with the entity's Equals, which is reference equality unless the
            /// type overrides it, and removes only the first match.
            /// </summary>
            public void Exclui(T entidade) => _sessao.Pendentes.Add(d => d.Remove(entidade));
            public void Altera(T entidade) { }
            public void Salva(T entidade) { }
            /// <summary>
            /// Returns the instance it was given; nothing is copied or attached.
            /// </summary>
            public T Merge(T entidade) => entidade;
        }
    }
}
