/*
 * Keeps Secretaria records in the local database in step with user accounts held by a separate
 * auth service reached over HTTP through IProxy. Each token-taking operation sends the caller's
 * Token and the app token as headers. When the proxy returns null, it puts the proxy's Retorno
 * list into Mensagens. Writes open a repository session and transaction, change the local row, add
 * a LogEntidade when GeraLog returns one, and make the remote call inside that transaction,
 * rolling back when the call fails. Reads return the local entity with fields filled in from the
 * remote user. The inherited string-login write methods are overridden as obsolete methods that do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;
using Newtonsoft.Json.Linq;
using Fenbetec.Dominio.ViewModels;
using System.Net;
using Newtonsoft.Json;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Auth.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoSecretaria : ServicoCrud<Secretaria>
    {
        /// <summary>
        /// HTTP client for every auth service call here; each call fills an out list of Retorno
        /// that becomes the message list when the reply is null.
        /// </summary>
        private readonly IProxy _proxy;
        private readonly string _appToken;
        private readonly string _urlAuth;

        public ServicoSecretaria(IRepositorioHelper repositorioHelper, IProxy proxy) : base(repositorioHelper)
        {
            _proxy = proxy;
            // Both values are copied once, so this instance keeps the app token and auth base URL
            // that were current at construction even if ServicoParametro.ParametrosAtuais later
            // changes.
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlAuth = ServicoParametro.ParametrosAtuais.UrlAuth;
        }

        public override long GetValueMapper(long value, string order)
        {
            // Passes five arguments to the database function public.getvaluemapper: the lowercased
            // order, the app schema, the lowercased UsuarioMed type name, the value, and the
            // literal filter tipo='Secretaria' built from the type name. The scalar result is
            // unboxed to long, so a null result or one that is not a boxed long throws here.
            return (long)this.ExecutaFunctionScalar("select * from public.getvaluemapper(?, ?, ?, ?, ?)", order.ToLower(), ServicoParametro.ParametrosAtuais.SchemaApp, typeof(UsuarioMed).Name.ToLower(), value, "tipo='" + typeof(Secretaria).Name + "'");
        }

        public override bool Valida(Secretaria entidade)
        {
            // Runs before any check and changes the entity, so the phone number stays unmasked
            // even when validation then fails.
            entidade.CelularNumero = entidade.CelularNumero.RemoveMascara();
            // Checks stop at the first failure, so at most one message is added per call; its key
            // is the property name passed through FromPascalToCamelCase.
            if (string.IsNullOrEmpty(entidade.Login))
            {
                this.Mensagens.Add((entidade.GetPropertyName(x => x.Login)).FromPascalToCamelCase(), "Login é obrigatório!");
                return false;
            }
            // A password is required only for a new record (Id == 0), so updates may leave it
            // blank; whitespace-only counts as blank here, while the login check above accepts
            // whitespace.
            if (string.IsNullOrWhiteSpace(entidade.Senha) && entidade.Id == 0)
            {
                this.Mensagens.Add((entidade.GetPropertyName(x => x.Senha)).FromPascalToCamelCase(), "Senha é obrigatória!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the local row, then fills CelularNumero, Perfil and DataDesativacao from the auth
        /// user whose id is UsuarioId. A missing local row returns null without a message; a failed
        /// remote call returns null with the proxy's messages.
        /// </summary>
        public Secretaria Retorna(long id, Token token)
        {
            Secretaria entidade = base.Retorna(id);
            if (entidade == null) { return null; }
            IList<Retorno> retorno;
            WebHeaderCollection headers = new WebHeaderCollection()
            {
                {"Token", token.TokenString },
                {"AppAuthId",_appToken}
            };

            JObject oUsuario = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId.ToString()}", TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.Salvar_RetornaJsonInvalido, out retorno, headers);
            
            if (oUsuario == null)
            {
                // The assignment replaces the whole message list instead of appending to it, so
                // messages added earlier on this service are dropped.
                Mensagens = retorno as List<Retorno>;
                return null;
            }

            entidade.CelularNumero = (string)oUsuario["celularNumero"];
            // Only the first usuarioPerfis entry is read; its perfilAuth object is deserialized
            // into Perfil.
            entidade.Perfil = oUsuario["usuarioPerfis"][0]["perfilAuth"].ToObject<Perfil>();
            // The nullable cast yields null when the field is null or absent.
            entidade.DataDesativacao = (DateTime?)oUsuario["dataDesativacao"];
                
            return entidade;
        }

        /// <summary>
        /// Finds the local row by its auth user id and takes the first match, then refreshes only
        /// CelularNumero from the auth service; unlike Retorna(long, Token), Perfil and
        /// DataDesativacao stay as loaded.
        /// </summary>
        public Secretaria RetornaUsuarioAuthId(long usuarioAuthId, Token token)
        {
            Secretaria entidade = this.Consulta(x => x.UsuarioId == usuarioAuthId).FirstOrDefault();

            if (entidade == null) { return null;}

            IList<Retorno> retorno;
            WebHeaderCollection headers = new WebHeaderCollection()
            {
                {"Token", token.TokenString },
                {"AppAuthId",_appToken}
            };

            JObject oUsuario = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId.ToString()}", TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.Salvar_RetornaJsonInvalido, out retorno, headers);

            if (oUsuario == null)
            {
                Mensagens = retorno as List<Retorno>;

                return null;
            }

            entidade.CelularNumero = (string)oUsuario["celularNumero"];

            return entidade;
        }

        /// <summary>
        /// Creates the local row and the auth user in one transaction. Returns false on validation
        /// failure, on a null auth reply or on any exception; the last two roll back the local
        /// insert.
        /// </summary>
        public bool Inclui(Secretaria entidade, Token token)
        {
            if (!Validacoes(entidade))
            {
                return false;
            }

            // A caller-supplied CriadoEm is kept and set only when null; UltimaAlteracao is always
            // overwritten.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            // Auth payload: it carries Senha as given and wraps Perfil in a one-element
            // usuarioPerfis array, the shape Retorna and Merge read back at index 0.
            var oUser = new
            {
                nome = entidade.Nome,
                celularNumero = entidade.CelularNumero,
                login = entidade.Login,
                senha = entidade.Senha,
                usuarioPerfis = new JArray(JObject.FromObject(new { perfilAuth = entidade.Perfil}))
            };
            JObject oJUser = JObject.FromObject(oUser);

            using (IRepositorioSessao sessao = base.Repositorio.AbrirSessao())
            {
                IRepositorio<Secretaria> repositorio = sessao.GetRepositorio<Secretaria>();
                IRepositorio<LogEntidade> repositorioLog = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();

                    // The local insert runs before the POST, so a database error here reaches the
                    // catch without a remote user being created.
                    repositorio.Inclui(entidade);

                    IList<Retorno> retorno;
                    WebHeaderCollection headers = new WebHeaderCollection()
                    {
                        {"Token", token.TokenString },
                        {"AppAuthId",_appToken}
                    };

                    JObject oUsuario = _proxy.Post<JObject>($"{_urlAuth}/api/AuthOld/PostUsuario", TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.Salvar_RetornaJsonInvalido, oJUser, out retorno, headers);
                    
                    if (oUsuario == null)
                    {
                        // Undoes the local insert so no Secretaria row is left without an auth
                        // user.
                        sessao.RollBackTransacao();
                        Mensagens = retorno as List<Retorno>;
                        return false;
                    }

                    // The id returned by the auth service links the local row to the remote user;
                    // the row is updated again inside the same transaction to store it.
                    entidade.UsuarioId = (long)oUsuario["id"];
                    repositorio.Altera(entidade);

                    LogEntidade log = GeraLog(entidade, token.Login, TipoLog.Inclusao);
                    if (log != null)
                    {
                        repositorioLog.Inclui(log);
                    }
                   
                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    this.Mensagens.Add(ex, System.Net.HttpStatusCode.InternalServerError);                    
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Updates the local row and the auth user. The current remote user is fetched first and
        /// only nome, celularNumero, login, the first profile and dataDesativacao are overwritten,
        /// so other remote fields go back as they were and Senha is not sent. Returns the given
        /// entity on success, otherwise null with messages.
        /// </summary>
        public Secretaria Merge(Secretaria entidade, Token token)
        {
            if (!Validacoes(entidade))
            {
                return null;
            }

            entidade.UltimaAlteracao = DateTime.Now;

            IList<Retorno> retorno;

            WebHeaderCollection headers = new WebHeaderCollection()
            {
                {"Token", token.TokenString },
                {"AppAuthId",_appToken}
            };

            // This read happens outside the transaction, so its failure returns before any local
            // change.
            JObject oJUser = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId.ToString()}", TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.Salvar_RetornaJsonInvalido, out retorno, headers);

            if (oJUser == null)
            {
                Mensagens = retorno as List<Retorno>;
                return null;
            }

            oJUser["nome"] = entidade.Nome;
            oJUser["celularNumero"] = entidade.CelularNumero;
            oJUser["login"] = entidade.Login;
            // Indexes usuarioPerfis at 0, so the fetched user needs at least one entry; only that
            // entry's perfilAuth is replaced.
            oJUser["usuarioPerfis"][0]["perfilAuth"] = JToken.FromObject(entidade.Perfil);
            oJUser["dataDesativacao"] = entidade.DataDesativacao;

            using (IRepositorioSessao sessao = base.Repositorio.AbrirSessao())
            {
                IRepositorio<Secretaria> repositorio = sessao.GetRepositorio<Secretaria>();
                IRepositorio<LogEntidade> repositorioLog = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();
                    // The local merge and log come before the PUT so a failed PUT rolls both back;
                    // the caller gets the passed entidade, not the result of repositorio.Merge.
                    repositorio.Merge(entidade);

                    LogEntidade log = GeraLog(entidade, token.Login, TipoLog.Alteracao);
                    if (log != null)
                    {
                        repositorioLog.Inclui(log);
                    }

                    JObject oUsuario = _proxy.Put<JObject>($"{_urlAuth}/api/AuthOld/PutUsuario", TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.Salvar_RetornaJsonInvalido, oJUser, out retorno, headers);

                    if (oUsuario == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = retorno as List<Retorno>;
                        return null;
                    }
                    sessao.CommitaTransacao();
                    return entidade;
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    this.Mensagens.Add(ex, System.Net.HttpStatusCode.InternalServerError);                   
                    return null;
                }
            }
        }

        /// <summary>
        /// The local delete is committed only after the remote delete succeeds. If the remote call
        /// fails, the RollBackTransacao below undoes the local delete and null is returned.
        /// </summary>
        public Secretaria Exclui(long id, Token token)
        {
            // Cleared at the start so only messages from this deletion are reported.
            this.Mensagens.Clear();

            // Loaded outside the session only to supply UsuarioId for the delete URL; the row
            // actually deleted is the one read again inside the transaction.
            Secretaria entidade = base.Retorna(id);

            using (IRepositorioSessao sessao = Repositorio.AbrirSessao())
            {
                IRepositorio<Secretaria> repositorio = sessao.GetRepositorio<Secretaria>();
                IRepositorio<LogEntidade> repositorioLog = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();
                    Secretaria excluida = repositorio.Retorna(id);
                    if (excluida is null)
                    {
                        Mensagens.Add((new Exception("Registro não existe!")), System.Net.HttpStatusCode.InternalServerError);
                        sessao.CommitaTransacao();
                        return null;
                    }
                    // The log is built from the loaded row before that row is deleted.
                    LogEntidade log = GeraLog(excluida, token.Login, TipoLog.Exclusao);

                    if (log != null)
                    {
                        repositorioLog.Inclui(log);
                    }
                    repositorio.Exclui(excluida);
                    // Flush is called before the remote delete, so an exception raised while
                    // sending the local delete reaches the catch before the auth user has been
                    // deleted.
                    sessao.Flush();

                    IList<Retorno> retorno;
                    WebHeaderCollection headers = new WebHeaderCollection()
                    {
                        {"Token", token.TokenString },
                        {"AppAuthId",_appToken}
                    };
                    JObject oUsuario = _proxy.Delete<JObject>($"{_urlAuth}/api/AuthOld/DeleteUsuario/{entidade.UsuarioId.ToString()}", TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.Salvar_RetornaJsonInvalido, out retorno, headers);

                    if (oUsuario == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = retorno as List<Retorno>;
                        return null;
                    }

                    sessao.CommitaTransacao();
                    return excluida;
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    // An inner message containing "FK" is treated as the row still being in use.
                    // Otherwise the inner exception is added, or the exception itself when there is
                    // none.
                    this.Mensagens.Add((ex.InnerException != null && ex.InnerException.Message.ToUpper().Contains("FK")) ? new Exception("Atenção! Esse Registro está sendo utilizado e não pode ser excluído!") : ex.InnerException ?? ex, System.Net.HttpStatusCode.InternalServerError);                   
                    return null;
                }
            }
        }

        /// <summary>
        /// This and the overrides below are marked obsolete as errors, so calls through a
        /// ServicoSecretaria reference fail to compile; calls through a base-class reference still
        /// dispatch here and only return false or null.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(Secretaria entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Altera(Secretaria entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Salva(Secretaria entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Secretaria Exclui(long id, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Secretaria Merge(Secretaria entidade, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool SalvaSemLog(Secretaria entidade)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(string loginUsuario, params Secretaria[] entidades)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Secretaria Patch(object estrutura, string loginUsuario)
        {
            return null;
        }


        /// <summary>
        /// Fetches the contract named by token.ContratoId and returns a new array of its perfis
        /// whose nome contains the type name Secretaria, matched ordinally and case-sensitively.
        /// For example, "Secretaria Geral" is kept and "secretaria" is not. Returns null with the
        /// proxy's messages when the contract cannot be fetched.
        /// </summary>
        public JArray ConsultaPerfis(Token token)
        {          
            IList<Retorno> retorno;
            WebHeaderCollection headers = new WebHeaderCollection()
            {
                {"Token", token.TokenString },
                {"AppAuthId",_appToken}
            };
            
            JObject oContrato = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetContrato/{token.ContratoId.ToString()}", TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.Salvar_RetornaJsonInvalido, out retorno, headers);

            if (oContrato == null)
            {
                Mensagens = retorno as List<Retorno>;
                return null;
            }

            JToken perfis = oContrato["perfis"];
            JArray retornoPerfis = new JArray();
            foreach (var perfil in perfis)
            {
                if (((string)perfil["nome"]).Contains(typeof(Secretaria).Name))
                {
                    retornoPerfis.Add(perfil);
                }
            }
            return retornoPerfis;
        }
    }
}
