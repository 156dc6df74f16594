/*
 * Manages administrator records that are kept in two places: the local database and a remote
 * authentication service reached through the injected proxy. Each public method that takes a Token
 * sends the token string and the application token as headers to that service. Each method that
 * writes locally opens a session and transaction, does the local work, and makes the remote call
 * inside the same try block, so a failed remote call rolls the local changes back. Errors are
 * reported through Mensagens, and the method returns false or null. The base-class overloads that
 * take a plain login are overridden and marked obsolete as errors, so callers must use the Token
 * overloads.
 */
using System;
using System.Linq;
using System.Net;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using Fenbetec.Auth.Dominio.ViewModels;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAdministrador : ServicoCrud<Administrador>
    {
        /// <summary>
        /// Proxy used for every call to the authentication service; the service URL and application
        /// token are built into each request.
        /// </summary>
        private readonly IProxy _proxy;
        /// <summary>
        /// Read once in the constructor, so this instance keeps the parameter values that were
        /// current when it was created.
        /// </summary>
        private readonly string _appToken;
        private readonly string _urlAuth;
        public ServicoAdministrador(IRepositorioHelper repositorioHelper, IProxy proxy)
            : base(repositorioHelper)
        {
            _proxy = proxy;
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlAuth = ServicoParametro.ParametrosAtuais.UrlAuth;
        }

        /// <summary>
        /// Passes five values to the database function: the lowercased order, the application
        /// schema, the lowercased UsuarioMed type name and the value. The fifth is a filter text
        /// built from this class's entity name, giving tipo='Administrador'. The scalar result is
        /// cast to long.
        /// </summary>
        public override long GetValueMapper(long value, string order)
        {
            return (long)ExecutaFunctionScalar(
                "select * from public.getvaluemapper(?, ?, ?, ?, ?)",
                order.ToLower(), ServicoParametro.ParametrosAtuais.SchemaApp, typeof(UsuarioMed).Name.ToLower(), value,
                $"tipo='{typeof(Administrador).Name}'");
        }

        public override bool Valida(Administrador entidade)
        {
            // The phone mask is stripped before any check and even when validation fails, so the
            // entity is changed by validating it.
            entidade.CelularNumero = entidade.CelularNumero.RemoveMascara();

            // Stops at the first failure, so at most one message is added per call.
            if (string.IsNullOrEmpty(entidade.Login))
            {
                Mensagens.Add(ValidacoesTools.GetPropertyName(entidade, x => x.Login)
                        .FromPascalToCamelCase(), "Login é obrigatório!");
                return false;
            }

            // A password is required only for a new record (Id 0), so an edit may leave Senha
            // empty.
            if (string.IsNullOrWhiteSpace(entidade.Senha) && entidade.Id == 0)
            {
                Mensagens.Add(ValidacoesTools.GetPropertyName(entidade, x => x.Senha)
                    .FromPascalToCamelCase(), "Senha é obrigatória!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines the local record with the phone number and deactivation date held by the
        /// authentication service. Returns null when the id is unknown locally, or when the remote
        /// lookup fails; in the second case the proxy's messages replace Mensagens.
        /// </summary>
        public Administrador Retorna(long id, Token token)
        {
            var entidade = Retorna(id);
            if (entidade == null)
                return null;
            IList<Retorno> mensagens;

            var cabecalho = new WebHeaderCollection { { "Token", token.TokenString }, { "AppAuthId", _appToken} };
            var usuario = _proxy.Get<JObject>(
                $"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId}",
                TipoRequisicaoProxy.Json,
                TipoRetornoProxy.String,
                out mensagens, cabecalho);

            if (usuario == null)
            {
                Mensagens = mensagens as List<Retorno>;
                return null;
            }

            // These two fields are overwritten from the remote user, so the remote values win over
            // whatever was stored locally.
            entidade.CelularNumero = (string)usuario["celularNumero"];
            entidade.DataDesativacao = (DateTime?)usuario["dataDesativacao"];

            return entidade;
        }

        /// <summary>
        /// Creates the local record and the matching remote user in one flow. It returns false if
        /// validation fails, if the contract cannot be read, or if the remote user cannot be
        /// created. It also returns false on any exception.
        /// </summary>
        public bool Inclui(Administrador entidade, Token token)
        {
            if (!Validacoes(entidade))
                return false;

            // Keeps a creation date the caller already set and fills it only when it is null.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            IList<Retorno> mensagens;
            var cabecalho = new WebHeaderCollection { { "Token", token.TokenString }, { "AppAuthId", _appToken} };
            var contrato = _proxy.Get<JObject>(
                $"{_urlAuth}/api/AuthOld/GetContrato/{token.ContratoId}",
                TipoRequisicaoProxy.Json,
                TipoRetornoProxy.String,
                out mensagens, cabecalho);

            if (contrato == null)
            {
                Mensagens = mensagens as List<Retorno>;
                return false;
            }

            // Looks for the contract profile whose name equals this entity's type name. The loop
            // does not break, so if there are several matches the last one wins. If there is no
            // match, the profile id sent is null.
            var perfis = contrato["perfis"];
            JToken perfil = null;
            foreach (var item in perfis)
            {
                if ((string)item["nome"] == typeof(Administrador).Name)
                {
                    perfil = item;
                }
            }

            // Payload for the remote user. Anonymous property names become the JSON keys, for
            // example Nome and Perfis.
            var usuario = JObject.FromObject(new
            {
                entidade.Nome,
                entidade.CelularNumero,
                entidade.Login,
                entidade.Senha,
                Perfis = new JArray(JObject.FromObject(new { Id = perfil?["id"] }))
            });

            using (var tran = Repositorio.AbrirSessao())
            {
                var repAdministrador = tran.GetRepositorio<Administrador>();
                var repLogEntidade = tran.GetRepositorio<LogEntidade>();

                try
                {
                    tran.IniciaTransacao();
                    // The local insert comes first, so a failed POST can still be undone by
                    // rolling back the transaction.
                    repAdministrador.Inclui(entidade);
                    var user = _proxy.Post<JObject>(
                        $"{_urlAuth}/api/AuthOld/PostUsuario", TipoRequisicaoProxy.Json,
                        TipoRetornoProxy.String, usuario, out mensagens, cabecalho, TipoSerializacao.JsonSdk);
                    if (user == null)
                    {
                        tran.RollBackTransacao();
                        Mensagens = mensagens as List<Retorno>;
                        return false;
                    }
                    // The id returned by the service is stored back on the entity. The second
                    // write saves that link inside the same transaction.
                    entidade.UsuarioId = (long)user["id"];
                    repAdministrador.Altera(entidade);

                    var logSync = GeraLog(entidade, token.Login, TipoLog.Inclusao);
                    if (logSync != null)
                        repLogEntidade.Inclui(logSync);

                    tran.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    tran.RollBackTransacao();
                    Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Updates the local record and then the remote user. It reads the remote user first so
        /// that fields this method does not set are sent back unchanged. Returns the entity on
        /// success, or null on any failure.
        /// </summary>
        public Administrador Merge(Administrador entidade, Token token)
        {
            if (!Validacoes(entidade))
                return null;

            entidade.UltimaAlteracao = DateTime.Now;
            IList<Retorno> mensagens;
            var cabecalho = new WebHeaderCollection { { "Token", token.TokenString }, { "AppAuthId", _appToken} };
            var usuario = _proxy.Get<JObject>(
                $"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId}",
                TipoRequisicaoProxy.Json,
                TipoRetornoProxy.String,
                out mensagens, cabecalho);
            if (usuario == null)
            {
                Mensagens = mensagens as List<Retorno>;
                return null;
            }

            // Only these four fields are copied to the remote user. The password is not changed by
            // this method.
            usuario["nome"] = entidade.Nome;
            usuario["celularNumero"] = entidade.CelularNumero;
            usuario["login"] = entidade.Login;
            usuario["dataDesativacao"] = entidade.DataDesativacao;
            
            using (var tran = Repositorio.AbrirSessao())
            {
                var repAdministrador = tran.GetRepositorio<Administrador>();
                var repLogEntidade = tran.GetRepositorio<LogEntidade>();

                try
                {
                    tran.IniciaTransacao();
                    // The local merge and its log entry are written before the PUT. A rejected PUT
                    // can then roll both of them back.
                    repAdministrador.Merge(entidade);

                    var log = GeraLog(entidade, token.Login, TipoLog.Alteracao);
                    if (log != null)
                        repLogEntidade.Inclui(log);
                    var putUser = _proxy.Put<JObject>(
                        $"{_urlAuth}/api/AuthOld/PutUsuario",
                        TipoRequisicaoProxy.Json,
                        TipoRetornoProxy.String,
                        usuario, out mensagens, cabecalho, TipoSerializacao.JsonSdk);

                    if (putUser == null)
                    {
                        tran.RollBackTransacao();
                        Mensagens = mensagens as List<Retorno>;
                        return null;
                    }

                    tran.CommitaTransacao();
                    return entidade;
                }
                catch (Exception ex)
                {
                    tran.RollBackTransacao();
                    Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }

        /// <summary>
        /// Deletes the local record, writes its log entry and deletes the remote user. It returns
        /// the deleted entity, or null if the record is missing or any step fails.
        /// </summary>
        public Administrador Exclui(long id, Token token)
        {
            Mensagens.Clear();
            // Loaded before the session is opened; only its UsuarioId is used, to build the remote
            // delete URL.
            var administrador = Retorna(id);

            using (var tran = Repositorio.AbrirSessao())
            {
                var repAdministrador = tran.GetRepositorio<Administrador>();
                var repLogEntidade = tran.GetRepositorio<LogEntidade>();
                try
                {
                    tran.IniciaTransacao();
                    var entity = repAdministrador.Retorna(id);

                    // When the record is missing, an error message is added. The transaction is
                    // still committed, which is harmless because nothing has been written yet.
                    if ((object)entity == null)
                    {
                        Mensagens.Add(new Exception("Registro não existe!"), HttpStatusCode.InternalServerError);
                        tran.CommitaTransacao();
                        return null;
                    }
                    // The log entry is generated from the entity before it is deleted.
                    var logSync = GeraLog(entity, token.Login, TipoLog.Exclusao);
                    if (logSync != null)
                        repLogEntidade.Inclui(logSync);
                    
                    repAdministrador.Exclui(entity);
                    // Forces the pending delete to run now, so a database error such as a
                    // foreign-key violation is raised here, before the remote user is deleted.
                    tran.Flush();
                    
                    IList<Retorno> mensagens;
                    var cabecalho = new WebHeaderCollection { { "Token", token.TokenString }, { "AppAuthId", _appToken} };
                    var user = _proxy.Delete<JObject>(
                        $"{_urlAuth}/api/AuthOld/DeleteUsuario/{administrador.UsuarioId}", TipoRequisicaoProxy.Json,
                        TipoRetornoProxy.String, out mensagens, cabecalho);
                    if (user == null)
                    {
                        tran.RollBackTransacao();
                        Mensagens = mensagens as List<Retorno>;
                        return null;
                    }

                    tran.CommitaTransacao();
                    return entity;
                }

                catch (Exception ex)
                {
                    tran.RollBackTransacao();
                    // When an inner exception mentions "FK" in any letter case, the raw error is
                    // replaced with a message saying the record is in use. Otherwise the inner
                    // exception is reported if there is one, or else the exception itself.
                    Mensagens.Add((ex.InnerException != null && ex.InnerException.Message.ToUpper().Contains("FK")) ?
                        new Exception("Atenção! Esse Registro está sendo utilizado e não pode ser excluído!") :
                        (ex.InnerException ?? ex), HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }

        /// <summary>
        /// Obsolete with error set to true, so any call that binds to this overload fails to
        /// compile. The body only returns a failure value.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(Administrador entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Altera(Administrador entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Salva(Administrador entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Administrador Exclui(long id, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Administrador Merge(Administrador entidade, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool SalvaSemLog(Administrador entidade)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(string loginUsuario, params Administrador[] entidades)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Administrador Patch(object estrutura, string loginUsuario)
        {
            return null;
        }
    }
}
