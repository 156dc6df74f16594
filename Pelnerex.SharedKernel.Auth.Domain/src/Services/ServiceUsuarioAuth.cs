/*
 * Manages UsuarioAuth records. It covers the CRUD overrides that recount a contract's users,
 * password login and login by an existing token, password change and recovery, and profile image
 * update. Login, LoginToken and RecuperarSenha take the user's profiles for the current
 * application (AppSettings.Id). Login and RecuperarSenha use the first of those profiles to build
 * the token. Most writes share one pattern: open a session on Connection, start a transaction, set
 * DataAlteracao, update, insert a log from GeraLog when it returns one, commit, and roll back on
 * any exception. Password recovery saves the new hash first and only then sends the plain password
 * through the email and SMS proxies.
 */
using Pelnerex.SharedKernel.Domain.Services;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using System.Collections.Generic;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Auth.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;
using Pelnerex.SharedKernel.Domain.Model.Proxies;
using System;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.ExternalTools.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{
    public class ServiceUsuarioAuth : ServiceCrud<UsuarioAuth> 
    {
        private readonly ServiceAppAuth _serviceAppAuth;
        private readonly ServiceTraducao _serviceTraducao;
        private readonly ServicePermissaoAuth _servicePermissaoAuth;
        private readonly ServiceUsuarioPerfilAuth _serviceUsuarioPerfilAuth;
        private readonly ITokenGenerator _tokenGenerator;
        private readonly ServiceContratoAuth _serviceContratoAuth;
        private readonly IProxyEmail _proxyEmail;
        private readonly IProxySms _proxySms;
        

        /// <summary>
        /// Sets validator.Service to this instance. It also keeps the collaborators used for
        /// profiles, translations, permissions, tokens, contract recount and message delivery.
        /// </summary>
        public ServiceUsuarioAuth(IHelperRepository helperRepository, ValidatorUsuarioAuth validator, AppSettings appSettings, ITokenProvider tokenProvider,
            ServiceAppAuth serviceAppAuth, ServiceTraducao serviceTraducao, ServicePermissaoAuth servicePermissaoAuth, ServiceUsuarioPerfilAuth serviceUsuarioPerfilAuth,
            ITokenGenerator tokenGenerator, ServiceContratoAuth serviceContratoAuth, IProxyEmail proxyEmail, IProxySms proxySms) 
            : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
            _serviceAppAuth = serviceAppAuth;
            _serviceTraducao = serviceTraducao;
            _servicePermissaoAuth = servicePermissaoAuth;
            _serviceUsuarioPerfilAuth = serviceUsuarioPerfilAuth;
            _tokenGenerator = tokenGenerator;
            _serviceContratoAuth = serviceContratoAuth;
            _proxyEmail = proxyEmail;
            _proxySms = proxySms;
        }

        public override async Task Update(UsuarioAuth entity)
        {
            // Copies the stored Senha onto the incoming entity, so a general Update never changes
            // the password. Password changes go only through AlterarSenha and RecuperarSenha.
            var usuarioOrigem = await Get(entity.Id);
            entity.Senha = usuarioOrigem.Senha;
            await base.Update(entity);

            // Recounts users for the contract in the current Token, not for any contract taken
            // from the entity.
            _serviceContratoAuth.AtualizarQuantidadeUsuariosPlano(Token.ContratoAuthId);
        }

        public override async Task Delete(long id)
        {
            // Deleting, like updating, is followed by a recount of users for the Token's contract.
            await base.Delete(id);
            _serviceContratoAuth.AtualizarQuantidadeUsuariosPlano(Token.ContratoAuthId);
        }

        public override async Task Delete(List<long> listId)
        {
            await base.Delete(listId);
            _serviceContratoAuth.AtualizarQuantidadeUsuariosPlano(Token.ContratoAuthId);
        }

        /// <summary>
        /// Each check throws a ValidatorException and stops the login. The checks are an unknown
        /// login, a deactivated user, a wrong password, and no profile in this application.
        /// </summary>
        public async Task<LoginResult> Login(LoginRequest loginRequest)
        {
            //validar
            var user = await this.Get(x => x.Login.ToLower() == loginRequest.Login.ToLower());
            if (user == null)
                throw new ValidatorException("validation.usuarioAuth.login.invalido", loginRequest.Login, "Login");
            // A deactivation date of today or earlier blocks login. With today's date, a
            // DataDesativacao of today is rejected and one of tomorrow is allowed.
            if (user.DataDesativacao.HasValue && user.DataDesativacao.Value.Date <= DateTime.Now.Date)
                throw new ValidatorException("validation.usuarioAuth.desativado");
            // Compares the MD5 hash of the given password with the stored Senha. The error passes
            // "******" rather than the input.
            var senhaHash = CryptoHelper.ComputeHashMd5(loginRequest.Password);
            if (user.Senha != senhaHash)
                throw new ValidatorException("validation.usuarioAuth.senha.invalida", "******", "Password");

            var usuariosPerfilAuth = await this._serviceUsuarioPerfilAuth.GetUsuarioPerfisApp(user.Id, this.AppSettings.Id);
            if (!usuariosPerfilAuth.Any())
                throw new ValidatorException("validation.usuarioPerfilAuth.semPerfil", loginRequest.Login, "Login");

            // When the user has several profiles in the application, the first one returned
            // becomes the active profile.
            var usuarioPerfilSelecionado = usuariosPerfilAuth.FirstOrDefault();

            var loginResult = new LoginResult(user, usuariosPerfilAuth, usuarioPerfilSelecionado.Id);

            // The profile's new token is used unsigned to load translations, and is signed with
            // AppSettings.Secret only after UltimoLogin has been saved.
            var token = usuarioPerfilSelecionado.GetNewToken();
            loginResult.Traducoes = await this._serviceTraducao.GetAll(token);
            loginResult.Permissoes = await this._servicePermissaoAuth.GetPermissoes(usuarioPerfilSelecionado.PerfilAuth.Id);
            loginResult.CurrentPerfil = await _serviceUsuarioPerfilAuth.GetCurrentPerfil(usuarioPerfilSelecionado.Id);

            await this.UpdateUltimoLogin(user);
            loginResult.Token = this._tokenGenerator.GerarTokenString(token, AppSettings.Secret);
            return loginResult;
        }

        /// <summary>
        /// Rebuilds the LoginResult from the profile named in the token and returns the given token
        /// string unchanged, without issuing a new one.
        /// </summary>
        public async Task<LoginResult> LoginToken(Token token, string tokenSring)
        {
            var usuarioPerfilAuth = await _serviceUsuarioPerfilAuth.Get(token.UsuarioPerfilAuthId);
            var usuariosPerfilAuth = await this._serviceUsuarioPerfilAuth.GetUsuarioPerfisApp(usuarioPerfilAuth.UsuarioAuth.Id, this.AppSettings.Id);

            var loginResult = new LoginResult(usuarioPerfilAuth.UsuarioAuth, usuariosPerfilAuth, usuarioPerfilAuth.Id);
            loginResult.Token = tokenSring;
            loginResult.Traducoes = await this._serviceTraducao.GetAll(token);
            loginResult.Permissoes = await this._servicePermissaoAuth.GetPermissoes(usuarioPerfilAuth.PerfilAuth.Id);
            loginResult.CurrentPerfil = await _serviceUsuarioPerfilAuth.GetCurrentPerfil(usuarioPerfilAuth.Id);

            await this.UpdateUltimoLogin(usuarioPerfilAuth.UsuarioAuth);
            return loginResult;
        }

        /// <summary>
        /// Sets UltimoLogin, then runs the Update validation before opening a session. A failed
        /// validation throws before anything is written.
        /// </summary>
        public async Task UpdateUltimoLogin(UsuarioAuth usuarioAuth)
        {
            usuarioAuth.UltimoLogin = DateTime.Now;

            // Inverse references are filled in before validation so the validator sees the
            // complete object graph.
            usuarioAuth.AddInverseReferences();
            var result = await this.Validator.Validate(usuarioAuth, ValidationTypes.Update);
            if (!result.IsValid)
                throw new ValidatorException(result.Errors);

            using (var session = this.HelperRepository.OpenSession(Connection))
            {
                var repository = session.GetRepository<UsuarioAuth>();
                var repoLog = session.GetRepository<LogEntidade>();
                try
                {
                    session.StartTransaction();
                    usuarioAuth.DataAlteracao = DateTime.Now;
                    await repository.Update(usuarioAuth);

                    // Token may be absent here, so the log's user comes from Token?.Login and can
                    // be null.
                    var log = GeraLog(usuarioAuth, Token?.Login, TipoLog.Alteracao);
                    if (log != null)
                        await repoLog.Insert(log);

                    session.CommitTransaction();
                }
                catch (Exception e)
                {
                    session.RollBackTransaction();
                    // Any failure is rethrown as a ValidatorException that carries only the
                    // original message.
                    throw new ValidatorException(e.Message);
                }
            }
        }

        /// <summary>
        /// Changes the password of any user by id without checking the current one.
        /// </summary>
        public async Task AlterarSenha(long usuarioAuthId, string senhaNova)
        {
            var usuarioAuth = await Get(usuarioAuthId);
            await AlterarSenha(usuarioAuth, senhaNova);
        }

        /// <summary>
        /// Works only on the user in the current Token and requires the hash of senhaAtual to match
        /// the stored one.
        /// </summary>
        public async Task AlterarSenha(string senhaAtual, string senhaNova)
        {
            var usuarioAuth = await Get(Token.UsuarioAuthId);

            if (usuarioAuth.Senha != CryptoHelper.ComputeHashMd5(senhaAtual))
                throw new ValidatorException("validation.usuarioAuth.senhaAtualNaoConfere", null, nameof(senhaAtual));

            await AlterarSenha(usuarioAuth, senhaNova);
        }

        /// <summary>
        /// Hashes and saves the new password without running the validator, and rethrows the
        /// original exception after rollback.
        /// </summary>
        private async Task AlterarSenha(UsuarioAuth usuarioAuth, string senhaNova)
        {
            usuarioAuth.Senha = CryptoHelper.ComputeHashMd5(senhaNova);
            using (var session = this.HelperRepository.OpenSession(Connection))
            {
                var repository = session.GetRepository<UsuarioAuth>();
                var repoLog = session.GetRepository<LogEntidade>();
                try
                {
                    session.StartTransaction();
                    usuarioAuth.DataAlteracao = DateTime.Now;
                    await repository.Update(usuarioAuth);

                    var log = GeraLog(usuarioAuth, Token?.Login, TipoLog.Alteracao);
                    if (log != null)
                        await repoLog.Insert(log);

                    session.CommitTransaction();
                }
                catch (Exception)
                {
                    session.RollBackTransaction();
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike Login, this lookup compares Login with exact case.
        /// </summary>
        public async Task RecuperarSenha(RecuperarSenha recuperarSenha)
        {
            //validar
            var usuarioAuth = await this.Get(x => x.Login == recuperarSenha.Login);
            if (usuarioAuth == null)
                throw new ValidatorException("validation.usuarioAuth.naoEncontrado", recuperarSenha.Login, "Login");

            // The profile check runs before the password is replaced, so a user without a profile
            // in this application keeps the old password.
            var usuariosPerfilAuth = await this._serviceUsuarioPerfilAuth.GetUsuarioPerfisApp(usuarioAuth.Id, this.AppSettings.Id);
            var perfilDefault = usuariosPerfilAuth.FirstOrDefault();
            if (perfilDefault == null)
                throw new ValidatorException("validation.usuarioPerfilAuth.semPerfil", recuperarSenha.Login, "Login");

            // A random 6-character password is generated. Only its hash is stored, and the plain
            // value goes only into the message tags.
            var senhaNova = CryptoHelper.NewPasswordRandom(6);
            usuarioAuth.Senha = CryptoHelper.ComputeHashMd5(senhaNova);
            using (var session = this.HelperRepository.OpenSession(Connection))
            {
                var repository = session.GetRepository<UsuarioAuth>();
                var repoLog = session.GetRepository<LogEntidade>();
                try
                {
                    session.StartTransaction();
                    usuarioAuth.DataAlteracao = DateTime.Now;
                    await repository.Update(usuarioAuth);

                    var log = GeraLog(usuarioAuth, Token?.Login, TipoLog.Alteracao);
                    if (log != null)
                        await repoLog.Insert(log);

                    session.CommitTransaction();
                }
                catch (Exception)
                {
                    session.RollBackTransaction();
                    throw;
                }
            }

            // This token is signed with the Secret of the AppAuth loaded for AppSettings.Id,
            // whereas Login signs with AppSettings.Secret.
            var appAuth = await this._serviceAppAuth.Get(AppSettings.Id);

            var token = perfilDefault.GetNewToken();
            var tokenStr = _tokenGenerator.GerarTokenString(token, appAuth.Secret);

            const TipoTemplate tipoTemplate = TipoTemplate.RecuperarSenha;

            // The user's Login is used as the e-mail destination, and the sender is the app's SMTP
            // user name. Tags are merged with the defaults from AppSettings.
            var email = new Email
            {
                TipoTemplate = tipoTemplate,
                Anexos = null,
                Assunto = "Recuperação de senha",
                Destino = usuarioAuth.Login,
                EntidadeId = null,
                EntidadeNome = null,
                Remetente = appAuth.Smtp.UserName,
                Tags = this.AppSettings.NewTagsWhithDefault(new Dictionary<string, string>
                {
                    { "{urlApp}", appAuth.UrlApp},
                    { "{nomeApp}", appAuth.Nome},
                    { "{nomeUsuario}", usuarioAuth.Nome},
                    { "{senha}", senhaNova}
                })
            };
            // Both messages are sent after the commit, so the stored password has already changed
            // whatever the delivery outcome.
            _proxyEmail.Send(tokenStr, AppSettings, TextJsonHelper.ToString(email));

            var tags = AppSettings.NewTagsWhithDefault(new Dictionary<string, string>
                    {
                        { "{senha}", senhaNova}
                    });
            // The SMS goes to CelularNumero with the app name as origin, and records the entity
            // name and id with the template type.
            var sms = new Sms(usuarioAuth.CelularNumero, appAuth.Nome, nameof(UsuarioAuth), usuarioAuth.Id, tipoTemplate, tags);
            _proxySms.Send(tokenStr, AppSettings, TextJsonHelper.ToString(sms));

        }

        /// <summary>
        /// Only the image from CurrentPerfil is applied to the user.
        /// </summary>
        public async Task AtualizarPerfil(CurrentPerfil currentPerfil)
        {
            await UpdateImagem(currentPerfil.UsuarioAuthId, currentPerfil.UsuarioAuthImagem);
        }
        /// <summary>
        /// Follows the same validate-then-transaction steps as UpdateUltimoLogin, including
        /// wrapping any failure in a ValidatorException.
        /// </summary>
        private async Task UpdateImagem(long usuarioAuthId, string usuarioAuthImagem)
        {
            var usuarioAuth = await Get(usuarioAuthId);
            usuarioAuth.Imagem = usuarioAuthImagem;

            usuarioAuth.AddInverseReferences();
            var result = await this.Validator.Validate(usuarioAuth, ValidationTypes.Update);
            if (!result.IsValid)
                throw new ValidatorException(result.Errors);

            using (var session = this.HelperRepository.OpenSession(Connection))
            {
                var repository = session.GetRepository<UsuarioAuth>();
                var repoLog = session.GetRepository<LogEntidade>();
                try
                {
                    session.StartTransaction();
                    usuarioAuth.DataAlteracao = DateTime.Now;
                    await repository.Update(usuarioAuth);

                    var log = GeraLog(usuarioAuth, Token?.Login, TipoLog.Alteracao);
                    if (log != null)
                        await repoLog.Insert(log);

                    session.CommitTransaction();
                }
                catch (Exception e)
                {
                    session.RollBackTransaction();
                    throw new ValidatorException(e.Message);
                }
            }
        }
    }
}
