/*
 * Manages user records and signs users in. It extends the generic CRUD service so that inserts
 * hash the password, edits keep the stored password, and each insert or delete writes its audit
 * log row in the same repository transaction. The two Login overloads share one decision path:
 * load the user, keep only that user's contracts for the requesting app deploy whose period has
 * not ended, then pick a profile either directly (one contract) or from the requested contract id,
 * and only then ask IGeraToken for a token. The credential overload also records every attempt
 * through the access service and keeps the failed-attempt counter up to date with a raw SQL
 * update. Errors go into the inherited Mensagens collection, and the return value (false, null or
 * a Logout status) signals failure.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Text.RegularExpressions;

namespace Fenbetec.Auth.Dominio.Servicos
{
    public class ServicoUsuario : ServicoCrud<Usuario>
    {
        private readonly IGeraToken _geraToken;
        private ServicoCrud<Acesso> _servicoAcesso;
        private ServicoAppDeploy _servicoAppDeploy;
        private  ServicoFavorito _servicoFavorito;
        private readonly IEnderecoIp _iEnderecoIp;
        public ServicoConsulta<Contrato> ServicoContrato { get; set; }
        /// <summary>
        /// Stores the collaborators used by the login flow: the access service for audit rows, the
        /// app deploy lookup, the client IP source, the token generator and the favourites service.
        /// </summary>
        public ServicoUsuario(IRepositorioHelper repositorioHelper,
                             ServicoConsulta<Contrato> servicoContrato, IGeraToken geraToken, ServicoCrud<Acesso> servicoAcesso
                             , ServicoAppDeploy servicoAppDeploy, IEnderecoIp iEnderecoIp, ServicoFavorito servicoFavorito) : base(repositorioHelper)
        {
            _iEnderecoIp = iEnderecoIp;
            _geraToken = geraToken;
            ServicoContrato = servicoContrato;
            _servicoAcesso = servicoAcesso;
            _servicoAppDeploy = servicoAppDeploy;
            _servicoFavorito = servicoFavorito;
        }

        public override bool Valida(Usuario entidade)
        {
            // The phone number goes through RemoveMascara before the base rules run, and the
            // result stays on the entity, so the value that is validated is also the one
            // persisted.
            entidade.CelularNumero = entidade.CelularNumero.RemoveMascara();
            return base.Valida(entidade);
        }

        /// <summary>
        /// Password hashing happens only after Validacoes passes, so an invalid entity is returned
        /// untouched.
        /// </summary>
        public override bool Inclui(Usuario entidade, string loginUsuario)
        {
            if (!Validacoes(entidade))
                return false;
            // This overwrites Senha on the caller's object before the transaction opens, so after
            // a false return the entity no longer holds the plain password.
            entidade.Senha = ServicoCriptografia.GetMd5Hash(entidade.Senha);
            entidade.UltimaAlteracao = DateTime.Now;
            // The user row and its audit log row share one transaction, so a failure on either
            // rolls back both.
            using (var sessaoRepositorio = Repositorio.AbrirSessao())
            {
                var usuarioRepositorio = sessaoRepositorio.GetRepositorio<Usuario>();
                var logRepositorio = sessaoRepositorio.GetRepositorio<LogEntidade>();
                try
                {
                    sessaoRepositorio.IniciaTransacao();
                    usuarioRepositorio.Inclui(entidade);
                    // GeraLog may return null, in which case only the user row is written.
                    var log = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);
                    if (log != null)
                        logRepositorio.Inclui(log);
                    sessaoRepositorio.CommitaTransacao();

                }
                catch (Exception e)
                {
                    sessaoRepositorio.RollBackTransacao();
                    Mensagens.Add(e);
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Inclui lista de entidades.
        /// </summary>
        /// <param name="entidades">Lista de entidades para incluir.</param>
        /// <param name="loginUsuario">Login que requisitou a inclusão.</param>
        /// <returns></returns>
        public override bool Inclui(string loginUsuario, params Usuario[] entidades)
        {
            // Any stops at the first entity that fails validation, so later entities are not
            // validated and nothing in the batch is hashed or stored.
            if (entidades.Any(entidade => !Validacoes(entidade)))
                return false;

            foreach (var usuario in entidades)
            {
                usuario.Senha = ServicoCriptografia.GetMd5Hash(usuario.Senha);
            }

            using (var sessaoRepositorio = Repositorio.AbrirSessao())
            {
                var usuarioRepositorio = sessaoRepositorio.GetRepositorio<Usuario>();
                var logRepositorio = sessaoRepositorio.GetRepositorio<LogEntidade>();
                try
                {
                    // The whole batch and its log rows commit together; one failing insert rolls
                    // back every entity in the call.
                    sessaoRepositorio.IniciaTransacao();
                    foreach (var entidade in entidades)
                    {
                        usuarioRepositorio.Inclui(entidade);
                        var log = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);
                        if (log != null)
                            logRepositorio.Inclui(log);
                    }
                    sessaoRepositorio.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessaoRepositorio.RollBackTransacao();
                    Mensagens.Add(e);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Exclui entidade do repositório.
        /// </summary>
        /// <param name="id">Identificador da entidade.</param>
        /// <param name="loginUsuario">Login que requisitou a exclusão.</param>
        /// <returns></returns>
        public override Usuario Exclui(long id, string loginUsuario)
        {
            // Mensagens is cleared first so that after a null return it holds only this call's
            // error.
            Mensagens.Clear();
            using (var sessaoRepositorio = Repositorio.AbrirSessao())
            {
                var usuarioRepositorio = sessaoRepositorio.GetRepositorio<Usuario>();
                var logRepositorio = sessaoRepositorio.GetRepositorio<LogEntidade>();
                try
                {
                    sessaoRepositorio.IniciaTransacao();
                    var entidade = usuarioRepositorio.Retorna(id);
                    // A missing id is reported as 422; the transaction is committed only to close
                    // it, since nothing was changed.
                    if (ReferenceEquals(entidade, null))
                    {
                        Mensagens.Add(new Exception("Registro não existe!"), (HttpStatusCode)422);
                        sessaoRepositorio.CommitaTransacao();
                        return null;
                    }
                    // Exact string comparison against the requesting login stops users from
                    // deleting their own account.
                    if (entidade.Login == loginUsuario)
                    {
                        Mensagens.Add(new Exception("Usuário logado no sistema. Não pode ser removido!"), (HttpStatusCode)422);
                        sessaoRepositorio.CommitaTransacao();
                        return null;
                    }
                    // The log is written before the delete but inside the same transaction, so a
                    // failed delete also discards the log row.
                    var log = GeraLog(entidade, loginUsuario, TipoLog.Exclusao);
                    if (log != null)
                        logRepositorio.Inclui(log);
                    usuarioRepositorio.Exclui(entidade);
                    sessaoRepositorio.CommitaTransacao();
                    return entidade;
                }
                catch (Exception e)
                {
                    sessaoRepositorio.RollBackTransacao();
                    // The inner exception is used when present, because its message is the one
                    // searched for the foreign key marker.
                    var erro = e.InnerException ?? e;
                    // ToUpper makes the search case-insensitive, so a message mentioning
                    // "fk_perfil" becomes the friendly "in use" message; any other error is passed
                    // on as is, with 422.
                    Mensagens.Add(erro.Message.ToUpper().Contains("FK")
                        ? new Exception("Atenção! Esse Registro está sendo utilizado e não pode ser excluído!")
                        : erro, (HttpStatusCode)422);
                    return null;
                }
            }
        }

        public override bool Altera(Usuario entidade, string loginUsuario)
        {
            // Ordinary edits never change the password: the stored hash is reloaded over whatever
            // Senha the caller sent. AlteraSenhaUsuario calls base.Altera directly to get around
            // this.
            entidade.Senha = Retorna(entidade.Id).Senha;
            return base.Altera(entidade, loginUsuario);
        }

        public override bool Salva(Usuario entidade, string loginUsuario)
        {
            // Only existing records (Id > 0) get their stored hash reloaded; for a new record (Id
            // 0) the incoming Senha goes to base.Salva as given.
            if (entidade.Id > 0)
            {
                entidade.Senha = Retorna(entidade.Id).Senha;
            }
            return base.Salva(entidade, loginUsuario);
        }

        public override bool SalvaSemLog(Usuario entidade)
        {
            // Same rule as Salva, for the save path that writes no audit log.
            if (entidade.Id > 0)
            {
                entidade.Senha = Retorna(entidade.Id).Senha;
            }
            return base.SalvaSemLog(entidade);
        }

        public LoginResult Login(LoginRequest loginRequest)
        {
            // The app deploy is resolved from AppToken before any check, so every access row saved
            // below references the app that was asked for.
            AppDeploy appDeploy = _servicoAppDeploy.RetornaProjetada(loginRequest.AppToken);
            // The access record is built up front and filled in by whichever branch ends the
            // attempt; the submitted password is never stored in it, only a placeholder.
            var acesso = new Acesso
            {
                AppDeploy = appDeploy, DataAcesso = DateTime.Now, Login = loginRequest.Login, Senha = "[Removido]",
                Ip = _iEnderecoIp.GetClientIp()
            };

            var loginResult = new LoginResult();

            // A missing login or password ends the attempt at once. The access row is saved under
            // a single space when Login is null, because Salva needs a login string.
            if (loginRequest.Login == null || loginRequest.Senha == null)
            {
                acesso.LoginStatus = loginResult.Status = LoginStatus.Logout;
                acesso.Mensagem = "menu.login.mensagem.erro.login.senha.invalidos";
                Mensagens.Add(new Exception(acesso.Mensagem), (HttpStatusCode)422);
                _servicoAcesso.Salva(acesso, loginRequest.Login ?? " ");
                return loginResult;
            }

            // RetornaLogin accepts either the login (case-insensitive) or the phone number.
            var usuario = RetornaLogin(loginRequest);

            // An unknown user gets the same message key as a wrong password, so the response does
            // not reveal which part was wrong.
            if (usuario == null)
            {
                acesso.LoginStatus = loginResult.Status = LoginStatus.Logout;
                acesso.Mensagem = "menu.login.mensagem.erro.login.senha.invalidos";
                Mensagens.Add(new Exception(acesso.Mensagem), (HttpStatusCode)422);
                _servicoAcesso.Salva(acesso, loginRequest.Login ?? " ");
                return loginResult;
            }

            // A deactivation date that is now or in the past blocks sign-in; a future date still
            // lets the user in until it is reached.
            if(usuario.DataDesativacao != null && usuario.DataDesativacao <= DateTime.Now)
            {
                acesso.LoginStatus = loginResult.Status = LoginStatus.Logout;
                acesso.Mensagem = "menu.login.usuario.sem.acesso.aplicacao";
                Mensagens.Add(new Exception(acesso.Mensagem), (HttpStatusCode)422);
                _servicoAcesso.Salva(acesso, loginRequest.Login);
                return loginResult;
            }

            // A user with no stored password cannot sign in this way and gets its own message key.
            if (usuario.Senha == null)
            {
                acesso.LoginStatus = loginResult.Status = LoginStatus.Logout;
                acesso.Mensagem = "menu.login.mensagem.erro.usuario.sem.senha";
                Mensagens.Add(new Exception(acesso.Mensagem), (HttpStatusCode)422);
                _servicoAcesso.Salva(acesso, loginRequest.Login);
                return loginResult;
            }

            // The submitted password is hashed and compared with the stored hash; plain text is
            // never compared.
            if (usuario.Senha != ServicoCriptografia.GetMd5Hash(loginRequest.Senha))
            {
                // Increments the counter once, for example 2 becomes 3, and SetTentativaLogin then
                // writes it with the unchanged UltimoAcesso.
                usuario.TentativaLogin = ++usuario.TentativaLogin;
                SetTentativaLogin(usuario.Id, usuario.TentativaLogin, usuario.UltimoAcesso);
                acesso.LoginStatus = loginResult.Status = LoginStatus.Logout;
                acesso.Mensagem = "menu.login.mensagem.erro.login.senha.invalidos";
                Mensagens.Add(new Exception(acesso.Mensagem), (HttpStatusCode)422);
                _servicoAcesso.Salva(acesso, loginRequest.Login);
                return loginResult;
            }

            // Contratos is placed on the result before the checks below, so a client that receives
            // ContratoNaoSelecionado already has the list to choose from.
            loginResult.Contratos = RetornaContratosUsuario(usuario, loginRequest.AppToken);


            // Valid credentials without an active contract for this app answer 403, with the same
            // message key as invalid credentials.
            if (!loginResult.Contratos.Any())
            {
                acesso.LoginStatus = loginResult.Status = LoginStatus.Logout;
                acesso.Mensagem = "menu.login.mensagem.erro.login.senha.invalidos";
                Mensagens.Add(new Exception(acesso.Mensagem), HttpStatusCode.Forbidden);
                _servicoAcesso.Salva(acesso, loginRequest.Login);
                return loginResult;
            }

            UsuarioPerfil usuarioPerfilDaAppDeploy;

            // Count is taken over the projected list. If two of the user's profiles point to the
            // same contract, that contract appears twice and the flow goes to the selection
            // branch.
            if (loginResult.Contratos.Count() == 1)
            {
                // With a single contract, the profile is found from the app token alone and no
                // contract id is needed.
                usuarioPerfilDaAppDeploy = usuario.RetornaPerfilDaAppDeploy(loginRequest.AppToken);
                if (usuarioPerfilDaAppDeploy == null)
                {
                    acesso.LoginStatus = loginResult.Status = LoginStatus.Logout;
                    acesso.Mensagem = "menu.login.usuario.sem.acesso.aplicacao";
                    Mensagens.Add(new Exception(acesso.Mensagem), (HttpStatusCode)422);
                    _servicoAcesso.Salva(acesso, loginRequest.Login);
                    return loginResult;
                }
            }
            else
            {
                // With several contracts and no choice made, the call returns 412 with
                // ContratoNaoSelecionado and saves no access row, so the client can repeat the
                // request with a ContratoId.
                if (loginRequest.ContratoId == 0)
                {
                    loginResult.Status = LoginStatus.ContratoNaoSelecionado;
                    Mensagens.Add(
                        new Exception("menu.login.mensagem.erro.multiplos.contratos.escolha.um"),
                        HttpStatusCode.PreconditionFailed);
                    return loginResult;
                }

                var contratoViewModel = loginResult.Contratos.FirstOrDefault(o => o.Id == loginRequest.ContratoId);

                // ContratoId is non-zero here, so this fires only when the requested id is not
                // among the user's active contracts for this app.
                if (loginRequest.ContratoId != 0 && contratoViewModel == null)
                { 
                    acesso.LoginStatus = loginResult.Status = LoginStatus.Logout;
                    acesso.Mensagem = "menu.login.mensagem.erro.contrato.inativo.para.esta.aplicacao";
                    Mensagens.Add(new Exception(acesso.Mensagem), (HttpStatusCode)422);
                    _servicoAcesso.Salva(acesso, loginRequest.Login);
                    return loginResult;
                }

                // The profile comes from the chosen contract, not from the app token, because
                // several profiles can belong to the same app.
                usuarioPerfilDaAppDeploy = usuario.RetornaPerfilDoContratoSelecionado(loginRequest.ContratoId);
                if (usuarioPerfilDaAppDeploy == null)
                {
                    acesso.LoginStatus = loginResult.Status = LoginStatus.Logout;
                    acesso.Mensagem = "menu.login.usuario.sem.acesso.aplicacao";
                    Mensagens.Add(new Exception(acesso.Mensagem), (HttpStatusCode)422);
                    _servicoAcesso.Salva(acesso, loginRequest.Login);
                    return loginResult;
                }
            }

            acesso.LoginStatus = loginResult.Status = LoginStatus.Logado;
            acesso.Senha = "[Removido]";
            // The user is linked to the access row only on success; failed attempts carry just the
            // typed login.
            acesso.Usuario = usuario;
            acesso.Mensagem = "menu.mensagem.acesso.garantido";

            // The successful access is saved before the token is made, so a failure in token
            // generation still leaves the sign-in recorded.
            _servicoAcesso.Salva(acesso, loginRequest.Login);

            // The token generator receives loginResult while it holds only Status and Contratos;
            // Login, UsuarioId and the other fields are filled in after.
            loginResult.Token = _geraToken.GerarTokenString(usuario,usuarioPerfilDaAppDeploy, loginResult);
            loginResult.Login = usuario.Login;
            loginResult.Favoritos = _servicoFavorito.RetornarFavoritosApp(usuario.Id, loginRequest.AppToken);
            loginResult.Tema = usuario.Tema;
            loginResult.UsuarioId = usuario.Id;
            loginResult.UsuarioNome = usuario.Nome;
            loginResult.Imagem = usuario.Imagem;
            // On success UltimoAcesso becomes now and the failed-attempt counter goes back to 0,
            // both written by SetTentativaLogin.
            usuario.UltimoAcesso = DateTime.Now;
            usuario.TentativaLogin = 0;
            SetTentativaLogin(usuario.Id, usuario.TentativaLogin, usuario.UltimoAcesso);
            return loginResult;
        }

        /// <summary>
        /// Rebuilds a sign-in result from an existing token: no password check and no access row,
        /// but the same contract and profile selection as the credential path, keyed by AppDeployId
        /// instead of AppToken.
        /// </summary>
        public LoginResult Login(Token token)
        {
            var loginResult = new LoginResult()
            {
                Traducao = ServicoParametro.Traducao
            };

            // RetornaProjetado loads the user with profiles, contracts, companies and app deploys,
            // which the filtering below needs.
            var usuario = RetornaProjetado(token.UsuarioId);

            if(usuario == null)
            {
                loginResult.Status = LoginStatus.Logout;
                Mensagens.Add(new Exception("menu.login.mensagem.erro.login.senha.invalidos"), (HttpStatusCode)422);
                return loginResult;
            }

            loginResult.Contratos = RetornaContratosUsuario(usuario, token.AppDeployId);

            if (!loginResult.Contratos.Any())
            {
                loginResult.Status = LoginStatus.Logout;
                // Here a missing contract uses its own message key instead of the
                // invalid-credentials one, still with 403.
                Mensagens.Add(new Exception("menu.mensagem.houve.um.problema.ao.acessar.seu.contrato"), HttpStatusCode.Forbidden);
                return loginResult;
            }

            UsuarioPerfil usuarioPerfilDaAppDeploy;

            if (loginResult.Contratos.Count() == 1)
            {
                usuarioPerfilDaAppDeploy = usuario.RetornaPerfilDaAppDeploy(token.AppDeployId);
                if (usuarioPerfilDaAppDeploy == null)
                {
                    loginResult.Status = LoginStatus.Logout;
                    Mensagens.Add(new Exception("menu.login.usuario.sem.acesso.aplicacao"), (HttpStatusCode)422);
                    return loginResult;
                }
            }
            else
            {
                // The contract choice comes from the token itself; a token with ContratoId 0 and
                // several active contracts asks the client to choose, with 412.
                if (token.ContratoId == 0)
                {
                    loginResult.Status = LoginStatus.ContratoNaoSelecionado;
                    Mensagens.Add(
                        new Exception("menu.login.mensagem.erro.multiplos.contratos.escolha.um"),
                        HttpStatusCode.PreconditionFailed);
                    return loginResult;
                }

                var contratoViewModel = loginResult.Contratos.FirstOrDefault(o => o.Id == token.ContratoId);

                if (token.ContratoId != 0 && contratoViewModel == null)
                {
                    loginResult.Status = LoginStatus.Logout;
                    Mensagens.Add(new Exception("menu.login.mensagem.erro.contrato.inativo.para.esta.aplicacao"), (HttpStatusCode)422);
                    return loginResult;
                }

                usuarioPerfilDaAppDeploy = usuario.RetornaPerfilDoContratoSelecionado(token.ContratoId);
                if (usuarioPerfilDaAppDeploy == null)
                {
                    loginResult.Status = LoginStatus.Logout;
                    Mensagens.Add(new Exception("menu.login.usuario.sem.acesso.aplicacao"), (HttpStatusCode)422);
                    return loginResult;
                }
            }

            // Unlike the credential path, Login is set before the token is generated, so the
            // generator sees it on loginResult.
            loginResult.Status = LoginStatus.Logado;
            loginResult.Login = usuario.Login;
            loginResult.Token = _geraToken.GerarTokenString(usuario, usuarioPerfilDaAppDeploy, loginResult);
            loginResult.Favoritos = _servicoFavorito.RetornarFavoritosApp(usuario.Id, token.AppDeployId);
            loginResult.Tema = usuario.Tema;
            loginResult.UsuarioId = usuario.Id;
            loginResult.UsuarioNome = usuario.Nome;
            loginResult.Imagem = usuario.Imagem;
            // The counter is reset, but UltimoAcesso keeps its stored value because a token
            // refresh is not a new access.
            usuario.TentativaLogin = 0;
            SetTentativaLogin(usuario.Id, usuario.TentativaLogin, usuario.UltimoAcesso);
            return loginResult;
        }

        public bool ValidaSenha(string novaSenha)
        {
            // The pattern has no start anchor, so it matches when the string ends with at least
            // three characters from the set: "ab" fails, "abc" passes, and "x y12" passes on its
            // trailing "y12". Callers must not pass null, since Regex.IsMatch throws on it.
            var regex = new Regex(@"[A-Za-z0-9_@./#&+-]{3,}$");
            return regex.IsMatch(novaSenha); 
        }

        public bool AlteraSenhaUsuario(MinhaInformacaoViewModel entidade, Usuario usuario, string senhaMaster = null)
        {
            // A master password equal to SenhaAtual skips both current-password checks; without
            // one, the current password must match.
            if (senhaMaster == null || senhaMaster != entidade.SenhaAtual)
            {
                // A user who has no password yet can set one without giving a current password.
                if (entidade.SenhaAtual == null && usuario.Senha != null)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.SenhaAtual).FromPascalToCamelCase(),"menu.minhaInformacao.mensagem.erro.senha.atual.nao.informada",
                        null);
                    return false;   
                }

                // The typed current password is hashed before comparison; the check is skipped
                // when the user has no stored password.
                if (ServicoCriptografia.GetMd5Hash(entidade.SenhaAtual) != usuario.Senha && usuario.Senha != null)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.SenhaAtual).FromPascalToCamelCase(),"menu.minhaInformacao.mensagem.erro.ao.salvar.senhaatual.diferente",
                        null);
                    return false;
                }
            }
           
            // Both new-password fields are required before they are compared.
            if(entidade.NovaSenha == null || entidade.ConfirmarSenha == null)
            {
                Mensagens.Add(new Exception("menu.minhaInformacao.mensagem.erro.ao.salvar.senha.campos.vazio"),(HttpStatusCode)422);
                return false;
            }

            if (entidade.NovaSenha == entidade.ConfirmarSenha)
            {
                if (!ValidaSenha(entidade.NovaSenha))
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.NovaSenha).FromPascalToCamelCase(),"menu.validacoes.senhaforte",
                        null);
                    return false;
                }
                
                // The hash is saved through base.Altera because this class's Altera override would
                // reload the stored hash and throw away the new one. The change is logged under
                // the user's own login.
                usuario.Senha = ServicoCriptografia.GetMd5Hash(entidade.NovaSenha);
                if (base.Altera(usuario, usuario.Login))
                    return true;

                Mensagens.Add(new Exception("menu.mensagem.erro.persistir.entidade"),(HttpStatusCode)422);
                return false;
            }

            Mensagens.Add(new Exception("menu.minhaInformacao.mensagem.erro.ao.salvar.senha.diferentes"),(HttpStatusCode)422);
            return false;
        }


        /// <summary>
        /// Copies only Nome and Imagem onto the given user and returns the same instance.
        /// </summary>
        public Usuario SetaUsuario(MinhaInformacaoViewModel minhaInformacao, Usuario usuario)
        {
            usuario.Nome = minhaInformacao.Nome;
            usuario.Imagem = minhaInformacao.Imagem;
            
            return usuario;
        }
        /// <summary>
        /// Returns true when Nome or Imagem differ, meaning there is something to save.
        /// </summary>
        public bool ComparaUsuario(MinhaInformacaoViewModel minhaInformacao, Usuario usuario)
        {
            if (usuario.Nome == minhaInformacao.Nome && usuario.Imagem == minhaInformacao.Imagem)
            {
                return false;
            }
            return true;
        }
        private IList<ContratoViewModel> RetornaContratosUsuario(Usuario usuario, string appToken)
        {
            // Collects the contract of each profile, keeps those of the app with this AppToken
            // whose period has no end or ends in the future, and maps them to view models. For
            // example, a contract ending yesterday is dropped and one with Fim null is kept.
            var contratos = usuario.UsuarioPerfis.Select(usuarioPerfil => usuarioPerfil.Perfil.Contrato).Where(x => x.AppDeploy.AppToken == appToken && (x.Periodo.Fim > DateTime.Now || x.Periodo.Fim == null)).ToList();
            return FromContratoToContratoViewModel(contratos);
        }

        private IList<ContratoViewModel> RetornaContratosUsuario(Usuario usuario, long appDeployId)
        {
            // Same filter as the AppToken overload, but matches the app deploy by Id for the token
            // path.
            var contratos = usuario.UsuarioPerfis.Select(usuarioPerfil => usuarioPerfil.Perfil.Contrato).Where(x => x.AppDeploy.Id == appDeployId && (x.Periodo.Fim > DateTime.Now || x.Periodo.Fim == null)).ToList();
            return FromContratoToContratoViewModel(contratos);
        }

        private IList<ContratoViewModel> FromContratoToContratoViewModel(IList<Contrato> contratos)
        {
            // Builds one view model per contract in the same order, with no de-duplication.
            var contratosVm = new List<ContratoViewModel>();
            foreach (var contrato in contratos)
            {
                contratosVm.Add(new ContratoViewModel(contrato));
            }
            return contratosVm;
        }

        public void SetTentativaLogin(long usuarioId, int numeroTentativa, DateTime? ultimoAcesso)
        {
            // A raw positional-parameter update writes only the counter and last-access columns,
            // so it does not go through Altera and writes no audit log; the returned scalar is
            // ignored.
            ExecutaFunctionScalar("update usuario set tentativalogin = ?, ultimoacesso = ? where id = ?;",
                numeroTentativa, ultimoAcesso, usuarioId);
        }

        /// <summary>
        /// Loads a user in two separate sessions: first the user's own columns, then the profiles
        /// with their nested contract, company and app deploy. Returns null when the id does not
        /// exist.
        /// </summary>
        private Usuario RetornaProjetado(long usuarioId)
        {
            Usuario usuarioRetorno;
            using (var sessaoRepositorio = Repositorio.AbrirSessao())
            {
                var usuarios = sessaoRepositorio.GetRepositorio<Usuario>();
                sessaoRepositorio.IniciaTransacao();

                // The projection copies Senha and DataDesativacao because the credential Login
                // checks both on the returned object.
                usuarioRetorno = usuarios.Consulta().Where(x => x.Id == usuarioId).Select(x => new Usuario
                {
                    Id = x.Id, 
                    Nome = x.Nome,
                    Login = x.Login,
                    Tema = x.Tema,
                    Imagem = x.Imagem,
                    CelularNumero = x.CelularNumero,
                    Senha = x.Senha,
                    DataDesativacao = x.DataDesativacao,
                    TentativaLogin = x.TentativaLogin,
                    UltimoAcesso = x.UltimoAcesso,
                    CriadoEm = x.CriadoEm,
                    UltimaAlteracao = x.UltimaAlteracao
                }).FirstOrDefault();
                sessaoRepositorio.CommitaTransacao();
            }

            // Without a user the profile query is skipped.
            if (usuarioRetorno == null)
                return null;

            // Recupera o Usuario com seus perfis associados e popula o objeto previamente criado acima
            using (var sessaoRepositorio = Repositorio.AbrirSessao())
            {
                var usuarioPerfis = sessaoRepositorio.GetRepositorioConsulta<UsuarioPerfil>();
                sessaoRepositorio.IniciaTransacao();
                // The nested objects carry exactly the fields the login flow reads, such as
                // AppDeploy.AppToken, AppDeploy.Id and Periodo.Fim; leaving any of them out of
                // this projection would break contract filtering.
                usuarioRetorno.UsuarioPerfis = usuarioPerfis.Consulta().Where(x => x.Usuario.Id == usuarioId).Select(x => new UsuarioPerfil
                {
                    Id = x.Id,
                    Perfil = new Perfil()
                    {
                        Id = x.Perfil.Id,
                        Nome = x.Perfil.Nome,
                        PermissaoInicial = x.Perfil.PermissaoInicial,
                        SuperUser = x.Perfil.SuperUser,
                        UltimaAlteracao = x.Perfil.UltimaAlteracao,
                        CriadoEm = x.Perfil.CriadoEm,
                        Contrato = new Contrato()
                        {
                            Id = x.Perfil.Contrato.Id,
                            Periodo = x.Perfil.Contrato.Periodo,
                            Empresa = new Empresa()
                            {
                                Id = x.Perfil.Contrato.Empresa.Id,
                                NomeFantasia = x.Perfil.Contrato.Empresa.NomeFantasia,
                                RazaoSocial = x.Perfil.Contrato.Empresa.RazaoSocial,
                                CnpjCpf = x.Perfil.Contrato.Empresa.CnpjCpf,
                                UltimaAlteracao = x.Perfil.Contrato.Empresa.UltimaAlteracao,
                                CriadoEm = x.Perfil.Contrato.Empresa.CriadoEm,
                                TipoPessoa = x.Perfil.Contrato.Empresa.TipoPessoa
                            },
                            AppDeploy = new AppDeploy()
                            {
                                Id = x.Perfil.Contrato.AppDeploy.Id,
                                Nome = x.Perfil.Contrato.AppDeploy.Nome,
                                AppToken = x.Perfil.Contrato.AppDeploy.AppToken,
                                UltimaAlteracao = x.Perfil.Contrato.AppDeploy.UltimaAlteracao,
                                CriadoEm = x.Perfil.Contrato.AppDeploy.CriadoEm,
                                ApiSecret = x.Perfil.Contrato.AppDeploy.ApiSecret,
                                UrlLogo = x.Perfil.Contrato.AppDeploy.UrlLogo,
                                UrlBase = x.Perfil.Contrato.AppDeploy.UrlBase
                            }
                        }
                    }
                }    
                ).ToList();
                sessaoRepositorio.CommitaTransacao();
            }
            return usuarioRetorno;
        }

        private Usuario RetornaLogin(LoginRequest loginRequest)
        {
            Usuario usuario;
            using (var sessaoRepositorio = Repositorio.AbrirSessao())
            {
                var usuarioRepositorio = sessaoRepositorio.GetRepositorio<Usuario>();
                sessaoRepositorio.IniciaTransacao();
                // The login is compared in lower case on both sides, while the phone number must
                // equal the raw input exactly. Only the Id is projected, and when several rows
                // match, the first one is used.
                usuario = usuarioRepositorio.Consulta().Where(x => x.Login.ToLower() == loginRequest.Login.ToLower() || x.CelularNumero == loginRequest.Login)
                    .Select(x => new Usuario { 
                        Id = x.Id, 
                    }).FirstOrDefault();
                sessaoRepositorio.CommitaTransacao();
            }

            // The full user, with profiles, is then loaded by id through RetornaProjetado, so both
            // Login overloads work on the same object shape.
            if (usuario != null)
                return RetornaProjetado(usuario.Id);
            return null;
       }
    }
}
