/*
 * Keeps operator users in the local database and mirrors their account data on a remote auth
 * service. Calls to that service go through the proxy with Token and AppAuthId headers. Retorna
 * reads the local row and fills in remote fields. Inclui fetches the caller's contract profiles,
 * inserts locally, posts the remote user and stores the id it returns. Merge and Exclui pair a
 * local merge or delete with a remote PUT or DELETE. Each write runs in a session transaction that
 * is rolled back when the remote call returns null or an exception is caught, and failures are
 * reported through Mensagens. The legacy overloads without a Token are marked obsolete as compile
 * errors.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoUsuarioOperadora : ServicoCrud<UsuarioOperadora>
    {
        /// <summary>
        /// Client for every auth-service request made by this class.
        /// </summary>
        private readonly IProxy _proxy;
        /// <summary>
        /// Read once at construction from the current parameters; Inclui reads both values again
        /// instead of using these fields.
        /// </summary>
        private readonly string _appToken;
        private readonly string _urlAuth;
        /// <summary>
        /// Used only by Exclui, to refuse deleting a user named as Responsavel on any protocol.
        /// </summary>
        private readonly ServicoProtocolo _servicoProtocolo;

        public ServicoUsuarioOperadora(IRepositorioHelper repositorioHelper, IProxy proxy, ServicoProtocolo servicoProtocolo)
            : base(repositorioHelper)
        {
            _proxy = proxy;
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlAuth = ServicoParametro.ParametrosAtuais.UrlAuth;
            _servicoProtocolo = servicoProtocolo;
        }
        /// <summary>
        /// Runs the database function getvaluemapper with the lowercased order (for example "DESC"
        /// becomes "desc"), the app schema, the lowercased name of UsuarioMed, the value and a tipo
        /// filter for UsuarioOperadora, then casts the scalar result to long.
        /// </summary>
        public override long GetValueMapper(long value, string order) =>
                  (long)ExecutaFunctionScalar("select * from public.getvaluemapper(?, ?, ?, ?, ?)",
                      order.ToLower(), ServicoParametro.ParametrosAtuais.SchemaApp, nameof(UsuarioMed).ToLower(),
                      value, $"tipo='{nameof(UsuarioOperadora)}'");

        /// <summary>
        /// Unmasks CelularNumero and Cpf on the entity itself, then checks login, password and CPF
        /// in that order. It stops at the first failure, adding one message keyed by the camelCase
        /// property name.
        /// </summary>
        public override bool Valida(UsuarioOperadora entidade)
        {
            entidade.CelularNumero = entidade.CelularNumero.RemoveMascara();

            if (string.IsNullOrEmpty(entidade.Login))
            {
                this.Mensagens.Add(ValidacoesTools.GetPropertyName<UsuarioOperadora>(entidade, x => x.Login).FromPascalToCamelCase(), "Login é obrigatório!");
                return false;
            }

            // Senha is required only for new entities (Id 0), so an update may leave it blank. A
            // whitespace-only password counts as missing, while Login is checked with
            // IsNullOrEmpty, so a login of spaces passes.
            if (string.IsNullOrWhiteSpace(entidade.Senha) && entidade.Id == 0)
            {
                this.Mensagens.Add(ValidacoesTools.GetPropertyName<UsuarioOperadora>(entidade, x => x.Senha).FromPascalToCamelCase(), "Senha é obrigatória!");
                return false;
            }

            entidade.Cpf = entidade.Cpf.RemoveMascara();
            // A CPF that is null after unmasking skips both the format check and the duplicate
            // check.
            if (entidade.Cpf != null)
            {

                if (!entidade.Cpf.ValidaCpf())
                {
                    this.Mensagens.Add(ValidacoesTools.GetPropertyName<UsuarioOperadora>(entidade, x => x.Cpf).FromPascalToCamelCase(), "CPF inválido!");
                    return false;
                }

                // Excluding the entity's own Id lets an existing user be saved again with its own
                // CPF. A new entity (Id 0) fails if any stored user has the same CPF.
                if (this.Consulta(x => x.Cpf == entidade.Cpf && x.Id != entidade.Id).Count > 0)
                {
                    this.Mensagens.Add(ValidacoesTools.GetPropertyName<UsuarioOperadora>(entidade, x => x.Cpf).FromPascalToCamelCase(), "CPF já cadastrado!");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns null when the local row is missing, or when the remote lookup fails. In the
        /// second case Mensagens is replaced by the proxy's returned list.
        /// </summary>
        public UsuarioOperadora Retorna(long id, Token token)
        {
            var entidade = Retorna(id);
            if (entidade == null)
            {
                return null;
            }

            var headersAux = new WebHeaderCollection
                             {
                                 { "Token", token.TokenString },
                                 { "AppAuthId", _appToken }
                             };
            var getUsuarioAuth = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId}",
                                         TipoRequisicaoProxy.WebRequest, TipoRetornoProxy.NewtownJsonSerialize,
                                         out var retorno, headers: headersAux);
            if (getUsuarioAuth == null)
            {
                Mensagens = retorno as List<Retorno>;

                return null;
            }

            // Only these two fields come from the remote record, and they overwrite the local
            // values on the returned object; nothing in this method persists them.
            entidade.CelularNumero = (string)getUsuarioAuth["celularNumero"];
            entidade.DataDesativacao = (DateTime?)getUsuarioAuth["dataDesativacao"];

            return entidade;
        }

        public bool Inclui(UsuarioOperadora entidade, Token token)
        {

            if (!this.Validacoes(entidade)) return false;

            // CriadoEm keeps an existing value and falls back to now, while UltimaAlteracao is
            // always reset to now.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            var appKey = ServicoParametro.ParametrosAtuais.AppToken;
            var urlAuth = ServicoParametro.ParametrosAtuais.UrlAuth;

            var headersAux = new WebHeaderCollection
            {
                { "Token", token.TokenString },
                 { "AppAuthId", appKey }
            };
            // The contract is fetched before any session opens, so a failure here leaves the
            // database untouched.
            var contratos = _proxy.Get<JObject>($"{urlAuth}/api/AuthOld/GetContrato/{token.ContratoId}",
                                        TipoRequisicaoProxy.WebRequest, TipoRetornoProxy.NewtownJsonSerialize,
                                        out var retorno, headers: headersAux);
            if (contratos == null)
            {
                Mensagens = retorno as List<Retorno>;

                return false;
            }

            var perfis = contratos["perfis"];
            JToken perfil = null;
            // Picks the profile whose nome equals "UsuarioOperadora". If several match, the last
            // one wins. If none match, perfil stays null and is sent as a null Perfil.
            foreach (var itemPerfil in perfis)
            {
                if ((string)itemPerfil["nome"] == nameof(UsuarioOperadora))
                {
                    perfil = itemPerfil;
                }
            }

            // The payload for the remote user is built before the transaction. PerfilUsuario is a
            // one-element array wrapping the chosen profile.
            var retornoAuthOld = JObject.FromObject(new
            {
                nome = entidade.Nome,
                celularNumero = entidade.CelularNumero,
                login = entidade.Login,
                senha = entidade.Senha,
                PerfilUsuario = new JArray { JObject.FromObject(new { Perfil = perfil }) }
            });

            using (var sessao = this.Repositorio.AbrirSessao())
            {
                IRepositorio<UsuarioOperadora> repositorio = sessao.GetRepositorio<UsuarioOperadora>();
                IRepositorio<LogEntidade> rep_log = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();
                    // The local insert runs inside the transaction before the remote post, so a
                    // failed post can be undone by the rollback below.
                    repositorio.Inclui(entidade);

                    //Salvando o usuário no AuthOld
                    var postUsuario = _proxy.Post<JObject>($"{urlAuth}/api/AuthOld/PostUsuario",
                                                      TipoRequisicaoProxy.WebRequest, TipoRetornoProxy.NewtownJsonSerialize,
                                                      retornoAuthOld, out retorno, headers: headersAux);
                    if (postUsuario == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = retorno as List<Retorno>;

                        return false;
                    }

                    // The id assigned by the remote service is written back with Altera in the
                    // same transaction. If the id is missing, the cast throws and the catch rolls
                    // everything back.
                    entidade.UsuarioId = (long)postUsuario["id"];
                    repositorio.Altera(entidade);

                    // GeraLog may return null, in which case no log row is written.
                    var eventoLog = GeraLog(entidade, token.Login, TipoLog.Inclusao);
                    if (eventoLog != null)
                        rep_log.Inclui(eventoLog);

                    // The commit happens only after the remote user exists and the local row holds
                    // its id.
                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    this.Mensagens.Add(e, HttpStatusCode.InternalServerError);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the merged entity, or null on any validation, remote or database failure. The
        /// remote record is fetched first and edited in place. Fields other than the four set below
        /// are sent back in the PUT as they were read.
        /// </summary>
        public UsuarioOperadora Merge(UsuarioOperadora entidade, Token token)
        {
            if (!this.Validacoes(entidade)) return null;

            entidade.UltimaAlteracao = DateTime.Now;

            var headersAux = new WebHeaderCollection
                             {
                                 { "Token", token.TokenString },
                                 { "AppAuthId", _appToken }
                             };
            var getUsuario = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId}",
                                         TipoRequisicaoProxy.WebRequest, TipoRetornoProxy.NewtownJsonSerialize,
                                         out var retorno, headers: headersAux);
            if (getUsuario == null)
            {
                Mensagens = retorno as List<Retorno>;

                return null;
            }
            getUsuario["nome"] = entidade.Nome;
            getUsuario["celularNumero"] = entidade.CelularNumero;
            getUsuario["login"] = entidade.Login;
            // A null DataDesativacao is written as a JSON null on the remote record.
            getUsuario["dataDesativacao"] = entidade.DataDesativacao;

            using (var sessao = this.Repositorio.AbrirSessao())
            {
                IRepositorio<UsuarioOperadora> repositorio = sessao.GetRepositorio<UsuarioOperadora>();
                IRepositorio<LogEntidade> rep_log = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();
                    // The local merge and its log row are written before the PUT, so the rollback
                    // on a failed PUT undoes both.
                    repositorio.Merge(entidade);
                    var eventoLog = GeraLog(entidade, token.Login, TipoLog.Alteracao);
                    if (eventoLog != null)
                        rep_log.Inclui(eventoLog);

                    var usuarioAlterado = _proxy.Put<JObject>($"{_urlAuth}/api/AuthOld/PutUsuario",
                                                      TipoRequisicaoProxy.WebRequest, TipoRetornoProxy.NewtownJsonSerialize,
                                                      getUsuario, out retorno, headers: headersAux);
                    if (usuarioAlterado == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = retorno as List<Retorno>;

                        return null;
                    }

                    sessao.CommitaTransacao();
                    return entidade;
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    this.Mensagens.Add(e, HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }

        /// <summary>
        /// Clears earlier messages, then refuses deletion when any protocol names the user's login
        /// as Responsavel. This check uses a lookup made outside the session. A missing user skips
        /// the check, and the later lookup then reports that the record does not exist.
        /// </summary>
        public UsuarioOperadora Exclui(long id, Token token)
        {
            Mensagens.Clear();
            var user = Retorna(id);
            var validaDeleteUsuario = user != null && _servicoProtocolo.Consulta(x => x.Responsavel == user.Login).Any();
            if (validaDeleteUsuario)
            {
                Mensagens.Add(new Exception("Não é possível excluir! Exitem protocolos relacionados com o usuário."), HttpStatusCode.InternalServerError);
                return null;
            }

            using (var sessao = this.Repositorio.AbrirSessao())
            {
                IRepositorio<UsuarioOperadora> repositorio = sessao.GetRepositorio<UsuarioOperadora>();
                IRepositorio<LogEntidade> rep_log = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();
                    var entidade = repositorio.Retorna(id);
                    if (entidade == null)
                    {
                        Mensagens.Add(new Exception("Registro não existe!"), HttpStatusCode.InternalServerError);
                        // Nothing was changed, so committing just closes the empty transaction.
                        sessao.CommitaTransacao();
                        return null;
                    }

                    var eventoLog = GeraLog(entidade, token.Login, TipoLog.Exclusao);
                    if (eventoLog != null)
                        rep_log.Inclui(eventoLog);

                    repositorio.Exclui(entidade);
                    // Flushing before the remote call lets errors from the local delete reach the
                    // catch below, where a foreign-key message is turned into an in-use warning.
                    sessao.Flush();
                    // Local delete commits only after the remote delete, so the rollback below
                    // restores the local row if the remote call fails.

                    var headersAux = new WebHeaderCollection
                                     {
                                         { "Token", token.TokenString },
                                         { "AppAuthId", _appToken }
                                     };

                    // The remote id comes from the user read before the session opened, not from
                    // the entity deleted inside it.
                    var exMsg = _proxy.Delete<JObject>($"{_urlAuth}/api/AuthOld/DeleteUsuario/{user.UsuarioId}",
                                                  TipoRequisicaoProxy.WebRequest, TipoRetornoProxy.NewtownJsonSerialize,
                                                  out IList<Retorno> retorno, headers: headersAux);
                    if (exMsg == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = retorno as List<Retorno>;

                        return null;
                    }

                    sessao.CommitaTransacao();
                    return entidade;
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    // An inner exception whose message contains "FK" in any case is replaced by a
                    // record-in-use message. Otherwise the inner exception is reported, or the
                    // exception itself when there is none.
                    this.Mensagens.Add(e.InnerException != null && e.InnerException.Message.ToUpper().Contains("FK") ? new Exception("Atenção! Esse Registro está sendo utilizado e não pode ser excluído!") : e.InnerException ?? e,
                        HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }

        #region Métodos Obsoletos
        /// <summary>
        /// Every overload in this region is marked obsolete with error set to true, so any call to
        /// it fails to compile. The bodies only return false or null and touch no data.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(UsuarioOperadora entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Altera(UsuarioOperadora entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Salva(UsuarioOperadora entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioOperadora Exclui(long id, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioOperadora Merge(UsuarioOperadora entidade, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool SalvaSemLog(UsuarioOperadora entidade)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(string loginUsuario, params UsuarioOperadora[] entidades)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioOperadora Patch(object estrutura, string loginUsuario)
        {
            return null;
        }

        #endregion Métodos Obsoletos
    }
}
