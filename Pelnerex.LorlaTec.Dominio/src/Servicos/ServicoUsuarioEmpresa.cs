/*
 * Manages company user records that live both in the local database and in a remote auth service,
 * and keeps the two in step. Inclui and Merge validate the entity first. Inclui, Merge and Exclui
 * then call the auth service through the injected proxy, sending the caller's token and the app
 * token as headers. Each wraps its local writes and an audit log entry in one session transaction,
 * which is rolled back when the remote call returns nothing or an exception is thrown. Retorna
 * adds phone and deactivation data from the remote user to the local row. The base class's
 * login-string overloads are blocked at compile time in favour of the token-based ones.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using Newtonsoft.Json.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoUsuarioEmpresa : ServicoCrud<UsuarioEmpresa>
    {
        #region Métodos
        private readonly IProxy _proxy;
        private readonly string _appToken;
        private readonly string _urlAuth;
        public ServicoUsuarioEmpresa(IRepositorioHelper repositorioHelper, IProxy proxy) : base(repositorioHelper)
        {
            _proxy = proxy;
            // Both values are read once, when the service is built, so a later change to the
            // current parameters does not reach an existing instance.
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlAuth = ServicoParametro.ParametrosAtuais.UrlAuth;
        }
        public override long GetValueMapper(long value, string order)
        {
            // Passes five arguments to the database function getvaluemapper: the lowercased order,
            // the app schema, the lowercased UsuarioMed type name, the value and the filter text
            // tipo='UsuarioEmpresa'. The single scalar result is cast to long.
            return (long)ExecutaFunctionScalar("select * from public.getvaluemapper(?, ?, ?, ?, ?)", order.ToLower(), ServicoParametro.ParametrosAtuais.SchemaApp, typeof(UsuarioMed).Name.ToLower(), value, $"tipo='{typeof(UsuarioEmpresa).Name}'");
        }
        public override bool Valida(UsuarioEmpresa entidade)
        {
            // The mask is stripped on the entity itself before any check, so the change stays even
            // when validation then fails.
            entidade.CelularNumero = entidade.CelularNumero.RemoveMascara();

            // Checks stop at the first failure, so each call adds at most one message.
            if (string.IsNullOrEmpty(entidade.Login))
            {
                Mensagens.Add(ValidacoesTools.GetPropertyName<UsuarioEmpresa>(entidade, x => x.Login).FromPascalToCamelCase(),"Login é obrigatório!");
                return false;
            }
            // A password is only required for a new record. For example, Id 0 with Senha "" fails,
            // while Id 5 with Senha "" passes.
            if (string.IsNullOrWhiteSpace(entidade.Senha) && entidade.Id == 0)
            {
                Mensagens.Add(ValidacoesTools.GetPropertyName<UsuarioEmpresa>(entidade, x => x.Senha).FromPascalToCamelCase(),"Senha é obrigatória!");
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Returns null with a message when the local row is missing, and null when the remote
        /// lookup fails. Otherwise the phone and deactivation date are overwritten with the auth
        /// service's values.
        /// </summary>
        public UsuarioEmpresa Retorna(long id, Token token)
        {
            var entidade = base.Retorna(id);
            if (entidade == null)
            {
                Mensagens.Add(new Exception("Registro não existe!"), HttpStatusCode.InternalServerError);
                return null;
            }

            IList<Retorno> mens;
            WebHeaderCollection headercol = new WebHeaderCollection{
                            { "Token", token.TokenString },
                            { "AppAuthId", _appToken } };
            var usuario = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId}", TipoRequisicaoProxy.Token, TipoRetornoProxy.Json, out mens, headercol);
            if (usuario == null)
            {
                // The message list is replaced by what the proxy reported, not appended to.
                Mensagens = mens as List<Retorno>;
                return null;
            }
            entidade.CelularNumero = (string)usuario["celularNumero"];
            entidade.DataDesativacao = (DateTime?)usuario["dataDesativacao"];
            return entidade;
        }
        public bool Inclui(UsuarioEmpresa entidade, Token token)
        {
            if (!Validacoes(entidade))
                return false;
            // CriadoEm keeps any value already set, while UltimaAlteracao is reset to now on every
            // call.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            IList<Retorno> mens;
            WebHeaderCollection headercol = new WebHeaderCollection{
                            { "Token", token.TokenString },
                            { "AppAuthId", _appToken } };
            // The contract is fetched before the session opens, so a failure here leaves nothing
            // written locally.
            var contrato = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetContrato/{token.ContratoId}", TipoRequisicaoProxy.Token, TipoRetornoProxy.Json, out mens, headercol);
            if (contrato == null)
            {
                Mensagens = mens as List<Retorno>;
                return false;
            }
            var perfis = contrato["perfis"];
            JToken perfil = null;
            // The loop does not stop at a match. With several profiles named UsuarioEmpresa the
            // last one wins, and with none perfil stays null and is sent as null.
            foreach (var item in perfis)
            {
                if ((string)item["nome"] == typeof(UsuarioEmpresa).Name)
                {
                    perfil = item;
                }
            }
            
            // The payload carries the plain password and a single-item profile array that wraps
            // the chosen contract profile.
            var objJson = JObject.FromObject(new
            {
                nome = entidade.Nome,
                celularNumero = entidade.CelularNumero,
                login = entidade.Login,
                senha = entidade.Senha,
                perfis = new JArray(JObject.FromObject( new {
                    Perfil = perfil,
                }))
            });
            

            using (IRepositorioSessao sessao = Repositorio.AbrirSessao())
            {
                IRepositorio<UsuarioEmpresa> repoEntidade = sessao.GetRepositorio<UsuarioEmpresa>();
                IRepositorio<LogEntidade> logEntidade = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();
                    // The local insert comes before the remote post, so a failed post can be
                    // undone by rolling back the transaction.
                    repoEntidade.Inclui(entidade);
                    var usuario = _proxy.Post<JObject>($"{_urlAuth}/api/AuthOld/PostUsuario", TipoRequisicaoProxy.Token, TipoRetornoProxy.Json, objJson, out mens, headercol, TipoSerializacao.Json);
                    if (usuario == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = mens as List<Retorno>;
                        return false;
                    }
                    // The id assigned by the auth service is written back with Altera in the same
                    // transaction, which links the local row to the remote user.
                    entidade.UsuarioId = (long)usuario["id"];
                    repoEntidade.Altera(entidade);

                    LogEntidade log = GeraLog(entidade, token.Login, TipoLog.Inclusao);
                    if (log != null)
                    {
                        logEntidade.Inclui(log);
                    }

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    // Any exception, local or from the proxy, undoes the insert and is reported as
                    // an internal server error.
                    sessao.RollBackTransacao();
                    Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return false;
                }
            }
            return true;
        }
        public UsuarioEmpresa Merge(UsuarioEmpresa entidade, Token token)
        {
            if (!Validacoes(entidade))
                return null;
            entidade.UltimaAlteracao = DateTime.Now;

            IList<Retorno> mens;
            WebHeaderCollection headercol = new WebHeaderCollection{
                            { "Token", token.TokenString },
                            { "AppAuthId", _appToken } };
            // The current remote user is loaded first and only name, phone, login and deactivation
            // date are overwritten. Other remote fields, such as the password, are sent back as
            // they were read.
            var usuario = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId}", TipoRequisicaoProxy.Token, TipoRetornoProxy.Json, out mens, headercol);
            if (usuario == null)
            {
                Mensagens = mens as List<Retorno>;
                return null;
            }
            usuario["nome"] = entidade.Nome;
            usuario["celularNumero"] = entidade.CelularNumero;
            usuario["login"] = entidade.Login;
            usuario["dataDesativacao"] = entidade.DataDesativacao;

            using (IRepositorioSessao sessao = Repositorio.AbrirSessao())
            {
                IRepositorio<UsuarioEmpresa> repoEntidade = sessao.GetRepositorio<UsuarioEmpresa>();
                IRepositorio<LogEntidade> logEntidade = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();
                    // The local merge and the log run before the PUT, so a failed PUT rolls both
                    // back.
                    repoEntidade.Merge(entidade);

                    LogEntidade log = GeraLog(entidade, token.Login, TipoLog.Alteracao);
                    if (log != null)
                    {
                        logEntidade.Inclui(log);
                    }
                    var result = _proxy.Put<JObject>($"{_urlAuth}/api/AuthOld/PutUsuario", TipoRequisicaoProxy.Token, TipoRetornoProxy.Json, usuario, out mens, headercol, TipoSerializacao.Json);
                    if (result == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = mens as List<Retorno>;
                        return null;
                    }

                    sessao.CommitaTransacao();
                    return entidade;
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }
        public UsuarioEmpresa Exclui(long id, Token token)
        {
            Mensagens.Clear();
            // This read, made outside the session, is used only for the UsuarioId in the remote
            // delete URL. The row that is actually deleted is read again inside the transaction.
            var entidade = base.Retorna(id);
            using (IRepositorioSessao sessao = Repositorio.AbrirSessao())
            {
                IRepositorio<UsuarioEmpresa> repoEntidade = sessao.GetRepositorio<UsuarioEmpresa>();
                IRepositorio<LogEntidade> logEntidade = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();

                    UsuarioEmpresa usuarioEmpresa = repoEntidade.Retorna(id);
                    // When the row is missing, a message is added, the transaction is committed
                    // with no changes, and null is returned.
                    if (usuarioEmpresa == null || usuarioEmpresa.Equals(default(UsuarioEmpresa)))
                    {
                        Mensagens.Add(new Exception("Registro não existe!"), HttpStatusCode.InternalServerError);
                        sessao.CommitaTransacao();
                        return null;
                    }
                    // The log is built from the row as it was before deletion.
                    LogEntidade log = GeraLog(usuarioEmpresa, token.Login, TipoLog.Exclusao);
                    if (log != null)
                    {
                        logEntidade.Inclui(log);
                    }
                    repoEntidade.Exclui(usuarioEmpresa);
                    // Flushing before the remote call lets a database error from the delete, such
                    // as the FK case handled below, surface and roll back before the auth service
                    // has removed the user.
                    sessao.Flush();
                    // The local commit happens only after the remote delete succeeds.

                    IList<Retorno> mens;
                    WebHeaderCollection headercol = new WebHeaderCollection{
                            { "Token", token.TokenString },
                            { "AppAuthId", _appToken } };
                    var result = _proxy.Delete<JObject>($"{_urlAuth}/api/AuthOld/DeleteUsuario/{entidade.UsuarioId}", TipoRequisicaoProxy.Token, TipoRetornoProxy.Json, out mens, headercol);
                    // The local delete is not yet committed, so a failed remote delete rolls it
                    // back and the local account is kept.
                    if (result == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = mens as List<Retorno>;
                        return null;
                    }

                    sessao.CommitaTransacao();
                    return usuarioEmpresa;
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    // A message containing "FK" is taken to mean the row is still referenced and
                    // is turned into a readable message; otherwise the inner exception, or the
                    // exception itself when there is none, is passed on as is.
                    Mensagens.Add(ex.InnerException != null && ex.InnerException.Message.ToUpper().Contains("FK") ? new Exception("Atenção! Esse Registro está sendo utilizado e não pode ser excluído!") : ex.InnerException ?? ex, HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }
        #endregion
        /// <summary>
        /// Obsolete with error set to true, so any call to this overload fails to compile. The body
        /// exists only to satisfy the override, and the same holds for each overload below.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(UsuarioEmpresa entidade, string loginUsuario)
        {
            return false;
        }
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Altera(UsuarioEmpresa entidade, string loginUsuario)
        {
            return false;
        }
        /// <summary>
        /// Salva is blocked too, so callers must choose Inclui or Merge with a token.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Salva(UsuarioEmpresa entidade, string loginUsuario)
        {
            return false;
        }
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioEmpresa Exclui(long id, string loginUsuario)
        {
            return null;
        }
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioEmpresa Merge(UsuarioEmpresa entidade, string loginUsuario)
        {
            return null;
        }
        /// <summary>
        /// SalvaSemLog would save without an audit entry. Like the others, it returns false and
        /// cannot be called.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool SalvaSemLog(UsuarioEmpresa entidade)
        {
            return false;
        }
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(string loginUsuario, params UsuarioEmpresa[] entidades)
        {
            return false;
        }
        /// <summary>
        /// Patch returns null and cannot be called, so no partial update through this service
        /// reaches either the database or the auth service.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioEmpresa Patch(object estrutura, string loginUsuario)
        {
            return null;
        }
    }
}
