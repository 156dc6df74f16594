/*
 * Read-side base service. It resolves the caller's token and a database connection once at
 * construction, then runs each query in its own short-lived session on that connection. Types
 * whose name ends in Auth use the auth connection; all others use the connection tied to the
 * token. Connection and Token are mutable instance state: SetConnection and the FunctionScalar
 * overload that takes a connection replace them for every later call. GetOdata also limits
 * app-token queries to the token's own contract.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.OData;
using Pelnerex.SharedKernel.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.Json;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Services
{
    public class ServiceQuery<T> where T : EntityBase
    {
        protected IHelperRepository HelperRepository { get; }
        public AppSettings AppSettings { get; set; }
        protected ITokenProvider TokenProvider { get; set; }
        public Token Token { get; private set; }
        protected Connection Connection { get; set; }
        /// <summary>
        /// Decided by the type name alone: for example UsuarioAuth matches, while AuthUsuario does
        /// not.
        /// </summary>
        protected bool IsAuth => typeof(T).Name.EndsWith("Auth");

        public ServiceQuery(IHelperRepository helperRepository, AppSettings appSettings, ITokenProvider tokenProvider)
        {
            HelperRepository = helperRepository;
            AppSettings = appSettings;
            TokenProvider = tokenProvider;
            // Blocks on the token task because a constructor cannot await; the token is read once
            // per instance.
            Token = TokenProvider.GetToken().Result;
            // Auth types ignore the token when the connection is chosen.
            Connection = IsAuth ? TokenProvider.GetConnectionAuth() : TokenProvider.GetConnection(Token);
        }

        public virtual async Task<T> Get(long id)
        {
            // Each query opens and disposes its own session; calls share nothing except
            // Connection.
            using var session = HelperRepository.OpenSession(Connection);
            return await session.GetQueryRepository<T>().Get(id);
        }

        public virtual async Task<T> Get(Expression<Func<T, bool>> where)
        {
            using var session = HelperRepository.OpenSession(Connection);
            return await session.GetQueryRepository<T>().Get(where);
        }

        public virtual async Task<T> Get(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.ASC)
        {
            using var session = HelperRepository.OpenSession(Connection);
            return await session.GetQueryRepository<T>().Get(where, order, tipoOrdenacao);
        }

        public virtual async Task<IList<T>> GetAll(Expression<Func<T, bool>> where)
        {
            using var session = HelperRepository.OpenSession(Connection);
            return await session.GetQueryRepository<T>().GetAll(where);
        }

        public virtual async Task<IList<T>> GetAll(Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.ASC)
        {
            using var session = HelperRepository.OpenSession(Connection);
            return await session.GetQueryRepository<T>().GetAll(order, tipoOrdenacao);
        }

        public virtual async Task<IList<T>> GetAll(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.ASC)
        {
            using var session = HelperRepository.OpenSession(Connection);
            return await session.GetQueryRepository<T>().GetAll(where, order, tipoOrdenacao);
        }

        public virtual async Task<JsonElement> GetOdata(string odata, bool all = false)
        {
            // App tokens are limited to their own contract. contratoAuthId is ANDed onto any
            // caller filter, or becomes the filter when none is given. For example, with
            // ContratoAuthId 7, "ativo eq true" becomes "(ativo eq true) and contratoAuthId eq 7".
            if (Token.IsAppToken(AppSettings))
            {
                var filterAppToken = $"contratoAuthId eq {Token.ContratoAuthId}";

                // ODataParts splits the query so that only the filter is rewritten; ToQueryString
                // rebuilds the rest of the query.
                var oDataParts = new ODataParts(odata);
                if (string.IsNullOrWhiteSpace(oDataParts.Filter))
                {
                    oDataParts.Filter = filterAppToken;
                }
                else
                {
                    // The parentheses keep a caller's OR inside: "a or b" becomes "(a or b) and
                    // contratoAuthId eq 7". Without them the contract test would bind only to b.
                    oDataParts.Filter = $"({oDataParts.Filter}) and {filterAppToken}";
                }

                odata = oDataParts.ToQueryString();
            }

            using var session = HelperRepository.OpenSession(Connection);
            return await session.GetQueryRepository<T>().GetOdata(odata, all);
        }

        public async Task<object> FunctionScalar(string comando, Connection connection, params object[] args)
        {
            // This replaces Connection for the instance, so later calls keep using it, not just
            // this one.
            Connection = connection;
            return await FunctionScalar(comando, args);
        }

        /// <summary>
        /// Runs the function inside a transaction so any writes it makes are committed. A failure
        /// rolls back and rethrows the original exception unchanged, unlike the ServiceCrud writes.
        /// </summary>
        public async Task<object> FunctionScalar(string comando,  params object[] args)
        {
            using var sessao = HelperRepository.OpenSession(Connection);
            var repo = sessao.GetQueryRepository<T>();
            
            try
            {
                sessao.StartTransaction();
                var result = await repo.FunctionScalar(comando, args);
                sessao.CommitTransaction();
                return result;
            }
            catch (Exception)
            {
                sessao.RollBackTransaction();
                throw;
            }
        }

        public virtual void SetConnection(Token token)
        {
            Token = token;
            // IsAuth is not consulted here, so even Auth types move to the token's connection.
            Connection = TokenProvider.GetConnection(token);
        }
    }
}
