/*
 * Authenticates users of registered apps, issues their tokens, and creates, edits and deletes user
 * accounts. Login and ValidaApiToken both read a user's profiles for one app and keep the
 * contracts whose period has no end or ends in the future. They pack ids from the chosen profile
 * into a TokenAuthOld, sign it with the app's Secret, and return the token with a client-facing
 * copy of those contracts. The write methods validate, open a session on the caller's connection,
 * and run the entity change and its audit log in one transaction. On any exception they roll back
 * and rethrow, and they dispose the session in finally. Reads and validation go through the
 * injected per-entity services, while writes go through repositories taken from that session.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{
    public class ServiceAuthOld
    {
        /// <summary>
        /// The per-entity services handle reads, validation and log building, and nothing here
        /// replaces them after construction.
        /// </summary>
        private readonly ServiceAppAuth _serviceAppAuth;
        private readonly ServiceRecursoAppAuth _serviceRecursoAppAuth;
        private readonly ServiceUsuarioAuth _serviceUsuarioAuth;
        private readonly ServicePermissaoAuth _servicePermissaoAuth;
        private readonly ServicePerfilAuth _servicePerfilAuth;
        private readonly ServiceUsuarioPerfilAuth _serviceUsuarioPerfil;
        private readonly ServiceContratoAuth _serviceContratoAuth;
        /// <summary>
        /// Opens the sessions that give the insert, update and delete methods their transactional
        /// repositories.
        /// </summary>
        private readonly Pelnerex.SharedKernel.Domain.Repositories.IHelperRepository _helperRepository;
        /// <summary>
        /// Turns a TokenAuthOld into a token string, using the app's Secret passed on each call.
        /// </summary>
        private readonly Pelnerex.SharedKernel.Domain.Model.Interfaces.ITokenGenerator _tokenGenerator;
        public ServiceAuthOld(ServiceAppAuth serviceAppAuth, ServiceRecursoAppAuth serviceRecursoAppAuth, ServiceUsuarioAuth serviceUsuarioAuth, ServicePermissaoAuth servicePermissaoAuth, ServicePerfilAuth servicePerfilAuth, ServiceUsuarioPerfilAuth serviceUsuarioPerfil, ServiceContratoAuth serviceContratoAuth, Pelnerex.SharedKernel.Domain.Repositories.IHelperRepository helperRepository, Pelnerex.SharedKernel.Domain.Model.Interfaces.ITokenGenerator tokenGenerator)
        {
            _serviceAppAuth = serviceAppAuth;
            _serviceRecursoAppAuth = serviceRecursoAppAuth;
            _serviceUsuarioAuth = serviceUsuarioAuth;
            _servicePermissaoAuth = servicePermissaoAuth;
            _servicePerfilAuth = servicePerfilAuth;
            _serviceUsuarioPerfil = serviceUsuarioPerfil;
            _serviceContratoAuth = serviceContratoAuth;
            _helperRepository = helperRepository;
            _tokenGenerator = tokenGenerator;
        }


        /// <summary>
        /// Reads the app id from "AppToken" and the resource settings from "Recursos", then hands
        /// both to the resource service for the app loaded by that id.
        /// </summary>
        public async Task<AppAuth> RegistrarApp(JsonDocument jsonDocument)
        {
            // AppToken holds the app's numeric id as a string. Convert.ToInt64 throws
            // FormatException on non-digits, so "42" loads app 42 and "abc" fails before any
            // lookup.
            var appToken = jsonDocument.RootElement.GetProperty("AppToken").GetString();
            var settings = jsonDocument.RootElement.GetProperty("Recursos");
            var recursos = TextJsonHelper.ToObject<List<Pelnerex.SharedKernel.Domain.Model.Settings.RecursoSettings>>(settings);
            var appAuth = await _serviceAppAuth.Get(Convert.ToInt64(appToken));
            _serviceRecursoAppAuth.AtualizarRecursosStartup(appAuth, recursos);
            return appAuth;
        }

        /// <summary>
        /// Checks login and password against the stored user and picks that user's first profile in
        /// the app. It then returns a signed token plus the user's active contracts, and throws
        /// ValidatorException at the first failed check.
        /// </summary>
        public async Task<object> Login(JsonDocument jsonDocument)
        {
            var loginRequest = new LoginRequest()
            {
                Login = jsonDocument.RootElement.GetProperty("Login").GetString(),
                Password = jsonDocument.RootElement.GetProperty("Senha").GetString()
            };

            // The app id comes from the same request and decides both which profiles count and
            // which Secret signs the token.
            var appAuthId = Convert.ToInt64(jsonDocument.RootElement.GetProperty("AppToken").GetString());
            var appAuth = await _serviceAppAuth.Get(appAuthId);

            // Both sides are lowered, so "Ana" and "ANA" find the same user.
            var user = await _serviceUsuarioAuth.Get(x => x.Login.ToLower() == loginRequest.Login.ToLower());

            if (user == null) throw new ValidatorException("validation.usuarioAuth.login.invalido", loginRequest.Login, nameof(loginRequest.Login));

            // Only the date part is compared, so a deactivation date of today already blocks
            // login, while one dated tomorrow still lets the user in.
            if (user.DataDesativacao.HasValue && user.DataDesativacao.Value.Date <= System.DateTime.Now.Date) throw new ValidatorException("validation.usuarioAuth.desativado");

            // The stored Senha holds the CryptoHelper hash, so the typed password is hashed the
            // same way before comparison. Plain text is never compared.
            var encriptPassword = CryptoHelper.ComputeHashMd5(loginRequest.Password);

            // The error carries asterisks instead of the typed password, so the password does not
            // travel with the validation message.
            if (user.Senha != encriptPassword) throw new ValidatorException("validation.usuarioAuth.senha.invalida", "******", nameof(loginRequest.Password));

            var usuarioPerfis = await _serviceUsuarioPerfil.GetUsuarioPerfisApp(user.Id, appAuthId);

            // A valid user with no profile in this app cannot log in, even with the right
            // password.
            if (!usuarioPerfis.Any()) throw new ValidatorException("validation.usuarioPerfilAuth.semPerfil", loginRequest.Login, nameof(loginRequest.Login));

            // The first profile returned becomes the session's profile, with no user choice. Its
            // order is whatever GetUsuarioPerfisApp returns.
            var usuarioPerfilSelecionado = usuarioPerfis.FirstOrDefault();
            // Keeps contracts with no end date or an end still ahead of now. For example, a
            // contract ending an hour ago is dropped, and one with Fim null is kept. Each copy
            // carries only the client fields and app name the response needs.
            var contratos = (
                    from y in usuarioPerfis.Select(up => up.PerfilAuth.ContratoAuth)
                    where y.Periodo.Fim > System.DateTime.Now || !y.Periodo.Fim.HasValue
                    select new ContratoAuth()
                    {
                        Id = y.Id,
                        ClienteAuth = new ClienteAuth()
                        {
                            Id = y.ClienteAuth.Id,
                            RazaoSocial = y.ClienteAuth.RazaoSocial,
                            NomeFantasia = y.ClienteAuth.NomeFantasia,
                            CnpjCpf = y.ClienteAuth.CnpjCpf
                        },
                        AppAuth = new AppAuth()
                        {
                            Nome = y.AppAuth.Nome
                        }
                    }).ToList();

            // The last-login stamp is written before the token is built, so it stays updated even
            // if token generation later throws.
            await _serviceUsuarioAuth.UpdateUltimoLogin(user);

            // The app, contract and profile ids come from the selected profile, independently of
            // the date filter. Contratos lists the ids that passed the filter.
            var tokenAuthSettings = new TokenAuthOld()
            {
                AppDeployId = usuarioPerfis.FirstOrDefault(x => x.Id == usuarioPerfilSelecionado.Id).PerfilAuth.ContratoAuth.AppAuth.Id,
                ContratoId = usuarioPerfis.FirstOrDefault(x => x.Id == usuarioPerfilSelecionado.Id).PerfilAuth.ContratoAuth.Id,
                PerfilId = usuarioPerfis.FirstOrDefault(x => x.Id == usuarioPerfilSelecionado.Id).PerfilAuth.Id,
                UsuarioId = user.Id,
                UsuarioNome = user.Nome,
                Login = user.Login,
                Concessao = DateTime.Now,
                Contratos = contratos.Select(x => x.Id),
                UsuarioPerfilId = usuarioPerfilSelecionado.Id,
            };

            // The token is signed with the Secret of the app named in the request.
            var token = _tokenGenerator.GerarTokenString(tokenAuthSettings, appAuth.Secret);

            // CnpjCpf is exposed under the name CpfCnpj, so clients read that spelling.
            return new
            {
                Token = token,
                Login = user.Login,
                Id = user.Id,
                Nome = user.Nome,
                Contratos = contratos.Select(contrato => new
                {
                    Id = contrato.Id,
                    ClienteAuth = new
                    {
                        Id = contrato.ClienteAuth.Id,
                        RazaoSocial = contrato.ClienteAuth.RazaoSocial,
                        NomeFantasia = contrato.ClienteAuth.NomeFantasia,
                        CpfCnpj = contrato.ClienteAuth.CnpjCpf
                    },
                    AppAuth = new
                    {
                        Nome = contrato.AppAuth.Nome
                    }
                }),
                UsuarioImagem = user.Imagem
            };
        }

        /// <summary>
        /// Reissues a token for an existing user-profile link without a password. It rebuilds the
        /// same contract list and token shape as Login for that link's user in the given app.
        /// </summary>
        public async Task<object> ValidaApiToken(long usuarioPerfilId, string appAuthId)
        {
            var appAuth = await _serviceAppAuth.Get(Convert.ToInt64(appAuthId));

            var usuarioPerfilAuth = await _serviceUsuarioPerfil.Get(usuarioPerfilId);

            // All of the user's profiles in the app are loaded again so the token's contract list
            // reflects current contract periods.
            var usuarioPerfis = await _serviceUsuarioPerfil.GetUsuarioPerfisApp(usuarioPerfilAuth.UsuarioAuth.Id, appAuth.Id);

            var contratos = (
                    from y in usuarioPerfis.Select(up => up.PerfilAuth.ContratoAuth)
                    where y.Periodo.Fim > System.DateTime.Now || !y.Periodo.Fim.HasValue
                    select new ContratoAuth()
                    {
                        Id = y.Id,
                        ClienteAuth = new ClienteAuth()
                        {
                            Id = y.ClienteAuth.Id,
                            RazaoSocial = y.ClienteAuth.RazaoSocial,
                            NomeFantasia = y.ClienteAuth.NomeFantasia,
                            CnpjCpf = y.ClienteAuth.CnpjCpf
                        },
                        AppAuth = new AppAuth()
                        {
                            Nome = y.AppAuth.Nome
                        }
                    }).ToList();

            // Unlike Login, the profile placed in the token is the one passed in, not the first
            // one. It must be among the app's profiles, because its fields are read through the
            // match.
            var tokenAuthSettings = new TokenAuthOld()
            {
                AppDeployId = usuarioPerfis.FirstOrDefault(x => x.Id == usuarioPerfilAuth.Id).PerfilAuth.ContratoAuth.AppAuth.Id,
                ContratoId = usuarioPerfis.FirstOrDefault(x => x.Id == usuarioPerfilAuth.Id).PerfilAuth.ContratoAuth.Id,
                PerfilId = usuarioPerfis.FirstOrDefault(x => x.Id == usuarioPerfilAuth.Id).PerfilAuth.Id,
                UsuarioId = usuarioPerfilAuth.UsuarioAuth.Id,
                UsuarioNome = usuarioPerfilAuth.UsuarioAuth.Nome,
                Login = usuarioPerfilAuth.UsuarioAuth.Login,
                Concessao = DateTime.Now,
                Contratos = contratos.Select(x => x.Id),
                UsuarioPerfilId = usuarioPerfilAuth.Id,
            };

            var token = _tokenGenerator.GerarTokenString(tokenAuthSettings, appAuth.Secret);

            return new
            {
                Token = token,
                Login = usuarioPerfilAuth.UsuarioAuth.Login,
                Id = usuarioPerfilAuth.UsuarioAuth.Id,
                Nome = usuarioPerfilAuth.UsuarioAuth.Nome,
                Contratos = contratos.Select(contrato => new
                {
                    Id = contrato.Id,
                    ClienteAuth = new
                    {
                        Id = contrato.ClienteAuth.Id,
                        RazaoSocial = contrato.ClienteAuth.RazaoSocial,
                        NomeFantasia = contrato.ClienteAuth.NomeFantasia,
                        CpfCnpj = contrato.ClienteAuth.CnpjCpf
                    },
                    AppAuth = new
                    {
                        Nome = contrato.AppAuth.Nome
                    }
                }),
                UsuarioImagem = usuarioPerfilAuth.UsuarioAuth.Imagem
            };
        }

        /// <summary>
        /// Returns the permission map of one profile as the permission service builds it, keyed by
        /// string.
        /// </summary>
        public async Task<Dictionary<string, Permissionamento>> GetPermissoesApi(long perfilId) 
            => await _servicePermissaoAuth.GetPermissoes(perfilId);

        public async Task<PerfilAuth> GetPerfil(long id) => await _servicePerfilAuth.Get(id);


        /// <summary>
        /// Creates a user from the JSON fields nome, celularNumero, login and senha, and links that
        /// user to the profile of the first usuarioPerfis entry. The user row, its audit log and
        /// the link are written in one transaction.
        /// </summary>
        public async Task<UsuarioAuth> InsertUsuario(JsonDocument jsonDocument, string userLogin, Connection connection)
        {
            // Mapping do
            var usuarioAuth = new UsuarioAuth()
            {
                Nome = jsonDocument.RootElement.GetProperty("nome").GetString(),
                CelularNumero = jsonDocument.RootElement.GetProperty("celularNumero").GetString(),
                Login = jsonDocument.RootElement.GetProperty("login").GetString(),
                Senha = jsonDocument.RootElement.GetProperty("senha").GetString()
            };

            // Converte as referências do lado 1
            usuarioAuth.AddInverseReferences();

            // Validation runs before any session exists, so invalid input throws without opening a
            // connection session.
            var validator = await _serviceUsuarioAuth.Validator.Validate(usuarioAuth, ValidationTypes.Create);

            if (!validator.IsValid) throw new ValidatorException(validator.Errors);

            var session = _helperRepository.OpenSession(connection);

            try
            {
                var repoUsuario = session.GetRepository<UsuarioAuth>();
                var repoUsuarioPerfil = session.GetRepository<UsuarioPerfilAuth>();
                var repoLog = session.GetRepository<LogEntidade>();

                try
                {
                    // From here, every insert shares one transaction, so a failure on the profile
                    // link also removes the inserted user and log.
                    session.StartTransaction();

                    await repoUsuario.Insert(usuarioAuth);

                    // GeraLog may return null, and in that case no log row is written.
                    var log = _serviceUsuarioAuth.GeraLog(usuarioAuth, userLogin, TipoLog.Insert);
                    if (log != null) await repoLog.Insert(log);

                    // GetProperty throws when "usuarioPerfis" is absent, and that exception also
                    // rolls back. Only the first entry is used. An empty list leaves the new link
                    // with a null PerfilAuth.
                    var usuarioPerfis = TextJsonHelper.ToObject<List<UsuarioPerfilAuth>>(jsonDocument.RootElement.GetProperty("usuarioPerfis"));
                    var usuarioPerfil = new UsuarioPerfilAuth(usuarioAuth, usuarioPerfis?.FirstOrDefault()?.PerfilAuth);

                    await repoUsuarioPerfil.Insert(usuarioPerfil);

                    // The commit happens only after all three inserts succeed.
                    session.CommitTransaction();

                    return usuarioAuth;
                }
                catch (Exception ex)
                {
                    session.RollBackTransaction();
                    throw ex;
                }
            }
            finally
            {
                // The session is disposed on every path, including validation-free failures inside
                // the transaction.
                session?.Dispose();
            }
        }

        /// <summary>
        /// Returns the user's fields together with that user's profiles in the given app, as an
        /// anonymous object for the client.
        /// </summary>
        public async Task<object> GetUsuario(long usuarioAuthId, string appAuthId)
        {
            var usuarioAuth = await _serviceUsuarioAuth.Get(usuarioAuthId);
            var usuarioPerfis = await _serviceUsuarioPerfil.GetUsuarioPerfisApp(usuarioAuth.Id, Convert.ToInt64(appAuthId));

            return new
            {
                Id = usuarioAuth.Id,
                Nome = usuarioAuth.Nome,
                Login = usuarioAuth.Login,
                CelularNumero = usuarioAuth.CelularNumero,
                DataDesativacao = usuarioAuth.DataDesativacao,
                Imagem = usuarioAuth.Imagem,
                UltimoLogin = usuarioAuth.UltimoLogin,
                Ativo = usuarioAuth.Ativo,
                UsuarioPerfis = usuarioPerfis,
                UsuarioIntegracao = usuarioAuth.UsuarioIntegracao,

                DataInclusao = usuarioAuth.DataInclusao,
                DataAlteracao = usuarioAuth.DataAlteracao,
                Guid = usuarioAuth.Guid
            };
        }

        /// <summary>
        /// Applies a partial edit. When "id" is present, the stored user is loaded first, so any
        /// field missing from the JSON keeps its stored value. Without "id", a new empty
        /// UsuarioAuth receives only the sent fields.
        /// </summary>
        public async Task<UsuarioAuth> UpdateUsuario(JsonDocument jsonDocument, string userLogin, Connection connection)
        {
            // Mapping do
            var usuarioAuth = jsonDocument.RootElement.TryGetProperty("id", out var idUsuario)
                ? await _serviceUsuarioAuth.Get(idUsuario.GetInt64())
                : new UsuarioAuth();

            if (jsonDocument.RootElement.TryGetProperty("celularNumero", out var celularNumero))
            {
                usuarioAuth.CelularNumero = celularNumero.GetString();
            }

            if (jsonDocument.RootElement.TryGetProperty("dataAlteracao", out var dataAlteracao))
            {
                // This value is overwritten by DateTime.Now inside the transaction, so a sent
                // dataAlteracao never reaches the update.
                usuarioAuth.DataAlteracao = dataAlteracao.GetDateTime();
            }

            if (jsonDocument.RootElement.TryGetProperty("dataInclusao", out var dataInclusao))
            {
                usuarioAuth.DataInclusao = dataInclusao.GetDateTime();
            }

            if (jsonDocument.RootElement.TryGetProperty("id", out var id))
            {
                // Setting Id again matters only for a new UsuarioAuth, since a loaded user already
                // carries the same id.
                usuarioAuth.Id = id.GetInt64();
            }

            if (jsonDocument.RootElement.TryGetProperty("login", out var login))
            {
                usuarioAuth.Login = login.GetString();
            }

            if (jsonDocument.RootElement.TryGetProperty("nome", out var nome))
            {
                usuarioAuth.Nome = nome.GetString();
            }

            // A password that is not sent keeps the stored hash of the user loaded above.
            if (jsonDocument.RootElement.TryGetProperty("senha", out var senha) && !string.IsNullOrEmpty(senha.GetString()))
            {
                usuarioAuth.Senha = CryptoHelper.ComputeHashMd5(senha.GetString());
            }

            // A parseable date sets the deactivation. An explicit JSON null clears it. A missing
            // property leaves dataDesativacao as a default element whose ValueKind is Undefined,
            // so neither branch runs and the stored date stays.
            if (jsonDocument.RootElement.TryGetProperty("dataDesativacao", out var dataDesativacao) && dataDesativacao.ValueKind !=  JsonValueKind.Null && dataDesativacao.TryGetDateTime(out var date))
            {
                usuarioAuth.DataDesativacao = date;
            }
            else if (dataDesativacao.ValueKind == JsonValueKind.Null)
            {
                usuarioAuth.DataDesativacao = null;
            }

            // ultimoLogin can be set but never cleared, because null or unparseable values are
            // ignored.
            if (jsonDocument.RootElement.TryGetProperty("ultimoLogin", out var ultimoLogin) && ultimoLogin.ValueKind != JsonValueKind.Null && ultimoLogin.TryGetDateTime(out var dateLogin))
            {
                usuarioAuth.UltimoLogin = dateLogin;
            }

            // Converte as referências do lado 1
            usuarioAuth.AddInverseReferences();

            // Update rules are validated after all JSON fields are merged, so they see the final
            // state of the entity.
            var validator = await _serviceUsuarioAuth.Validator.Validate(usuarioAuth, ValidationTypes.Update);

            if (!validator.IsValid) throw new ValidatorException(validator.Errors);

            var session = _helperRepository.OpenSession(connection);

            try
            {
                var repoUsuario = session.GetRepository<UsuarioAuth>();
                var repoUsuarioPerfil = session.GetRepository<UsuarioPerfilAuth>();
                var repoLog = session.GetRepository<LogEntidade>();

                try
                {
                    session.StartTransaction();

                    usuarioAuth.DataAlteracao = DateTime.Now;

                    await repoUsuario.Update(usuarioAuth);

                    var log = _serviceUsuarioAuth.GeraLog(usuarioAuth, userLogin, TipoLog.Update);
                    if (log != null) await repoLog.Insert(log);

                    // "usuarioPerfis" is required, and only its first entry is used. That entry's
                    // Id selects the stored link, and only its PerfilAuth is copied over, so other
                    // link fields stay as stored.
                    var usuarioPerfis = TextJsonHelper.ToObject<List<UsuarioPerfilAuth>>(jsonDocument.RootElement.GetProperty("usuarioPerfis"));
                    var usuarioPerfil = usuarioPerfis?.FirstOrDefault();

                    var usuarioPerfilDb = await repoUsuarioPerfil.Get(usuarioPerfil.Id);

                    usuarioPerfilDb.PerfilAuth = usuarioPerfil.PerfilAuth;

                    // The profile change commits together with the user update and log, or rolls
                    // back with them.
                    await repoUsuarioPerfil.Update(usuarioPerfilDb);

                    session.CommitTransaction();

                    return usuarioAuth;
                }
                catch (Exception)
                {
                    session.RollBackTransaction();
                    throw;
                }
            }
            finally
            {
                session?.Dispose();
            }
        }

        /// <summary>
        /// Loads the user, validates the delete, removes it and logs it, all inside one
        /// transaction.
        /// </summary>
        public async Task<UsuarioAuth> DeleteUsuario(long id, string userLogin, Connection connection)
        {
            var session = _helperRepository.OpenSession(connection);

            try
            {
                var repo = session.GetRepository<UsuarioAuth>();

                var repoLog = session.GetRepository<LogEntidade>();

                try
                {
                    session.StartTransaction();

                    var usuarioAuth = new UsuarioAuth();
                    // The user is read inside the transaction, so validation and delete work on
                    // the same session state.
                    usuarioAuth = await repo.Get(id);

                    var validator = await _serviceUsuarioAuth.Validator.Validate(usuarioAuth, ValidationTypes.Delete);

                    // A failed delete validation throws inside the try, which rolls back the
                    // still-empty transaction before rethrowing.
                    if (!validator.IsValid) throw new ValidatorException(validator.Errors);

                    await repo.Delete(usuarioAuth);

                    // The log is built from the in-memory entity after the delete, so it still
                    // holds the removed user's values.
                    var log = _serviceUsuarioAuth.GeraLog(usuarioAuth, userLogin, TipoLog.Delete);
                    if (log != null) await repoLog.Insert(log);

                    session.CommitTransaction();

                    return usuarioAuth;
                }
                catch (Exception)
                {
                    session.RollBackTransaction();
                    throw;
                }
            }
            finally
            {
                session?.Dispose();
            }
        }

        /// <summary>
        /// Returns a contract as the contract service loads it.
        /// </summary>
        public async Task<ContratoAuth> GetContrato(long id) => await _serviceContratoAuth.Get(id);

        /// <summary>
        /// Replaces a user's password with the hash of SenhaNova and stamps DataAlteracao. The
        /// update and its log commit in one transaction.
        /// </summary>
        public async Task AlterarSenhaUsuario(AlterarSenha alterarSenha, string userLogin, Connection connection)
        {
            // The user is loaded through the service before the session opens, then written
            // through that session's repository.
            var usuarioAuth = await _serviceUsuarioAuth.Get(alterarSenha.UsuarioAuthId);

            // The new password is hashed the same way Login hashes typed passwords, so the next
            // login compares matching forms.
            usuarioAuth.Senha = CryptoHelper.ComputeHashMd5(alterarSenha.SenhaNova);
            var session = _helperRepository.OpenSession(connection);
            try
            {
                var repo = session.GetRepository<UsuarioAuth>();
                var repoLog = session.GetRepository<LogEntidade>();

                try
                {
                    session.StartTransaction();

                    usuarioAuth.DataAlteracao = DateTime.Now;

                    await repo.Update(usuarioAuth);

                    var log = _serviceUsuarioAuth.GeraLog(usuarioAuth, userLogin, TipoLog.Update);
                    if (log != null) await repoLog.Insert(log);

                    session.CommitTransaction();

                    // An explicit return inside try still runs finally, which disposes the
                    // session.
                    return;
                }
                catch (Exception)
                {
                    session.RollBackTransaction();
                    throw;
                }
            }
            finally
            {
                session?.Dispose();
            }
        }
    }
}
