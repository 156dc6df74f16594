/*
 * Issues and reads signed tokens for API requests and turns a profile's stored permissions into
 * per-resource flags. Tokens are encoded and decoded through the injected IJwt with a secret
 * chosen per call: the app deploy's ApiSecret, a secret found by the AppToken header, or the
 * static Secret as fallback. Every request-reading RecuperarToken overload first checks
 * ParametrosAtuais.DesativarAutenticacao and returns the fixed no-auth token when it is set. The
 * HttpRequestMessage overload without an app token also accepts a request whose remote address is
 * listed in the HostsLiberados parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Web.Http.Controllers;
using Fenbetec.Api.ViewModels;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.Servicos;
using Fenbetec.Auth.Dominio.Util;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Ioc;

namespace Fenbetec.Api.Auth {
    public static class ServicoAuth {
        /// <summary>
        /// Fallback key, used whenever a caller passes no secret; while it is null,
        /// GerarTokenString(Token) throws instead of encoding.
        /// </summary>
        public static string Secret { get; set; }

        /// <summary>
        /// Copies identity from the user and the ids from the selected profile's contract and app
        /// deploy, then signs with that app deploy's ApiSecret rather than the static Secret.
        /// </summary>
        public static string GerarTokenString(this Usuario usuario, UsuarioPerfil usuarioPerfil, LoginResult loginResult) {
            var token = new Token() {
                AppDeployId = usuarioPerfil.Perfil.Contrato.AppDeploy.Id,
                ContratoId = usuarioPerfil.Perfil.Contrato.Id,
                PerfilId = usuarioPerfil.Perfil.Id,
                UsuarioId = usuario.Id ,
                UsuarioNome = usuario.Nome,
                Tema = usuario.Tema,
                Login = usuario.Login,
                Concessao = DateTime.Now,
            };

            // Select is deferred, so the contract ids are enumerated only when the token is
            // encoded.
            token.Contratos = loginResult.Contratos.Select(x => x.Id);
            var app = Kernel.Get<ServicoAppDeploy>().Retorna(usuarioPerfil.Perfil.Contrato.AppDeploy.Id);
            // Checked here because passing null on would silently fall back to the static Secret
            // in the overload below.
            if (app.ApiSecret == null) {
                throw new Exception("A chave de criptografia está ausente. Você deve gerar ela na inicialização da aplicação com o comando ServicoAuth.GerarSecret()");
            }

            return GerarTokenString(token, app.ApiSecret);
        }

        /// <summary>
        /// A non-null secret argument wins; otherwise Secret is used, and with neither available
        /// the call throws.
        /// </summary>
        public static string GerarTokenString(this Token token, string secret = null) {
            if (secret == null) {
                secret = Secret;
            }

            if (secret == null) {
                throw new Exception("A chave de criptografia está ausente. Você deve gerar ela na inicialização da aplicação com o comando ServicoAuth.GerarSecret()");
            }

            return Kernel.Get<IJwt>().Encode(token, secret);
        }

        /// <summary>
        /// Any decode failure is swallowed and reported as null, so callers must test the result
        /// for null.
        /// </summary>
        public static Token RecuperarToken(string tokenString, string secret = null) {
			if (ServicoParametro.ParametrosAtuais.DesativarAutenticacao) {
                return RetornaTokenSemAuth();
			}

            if (secret == null) {
                secret = Secret;
            }

            try {
				return new ServicoAuthBase(Kernel.Get<IJwt>(), Kernel.Get<IProxy>()).RecuperarToken(tokenString, secret);
            }
            catch (Exception) {
                Console.Out.WriteLine("Invalid token!");
            }

            return null;
        }

        private static Token RetornaTokenSemAuth() {
            return ServicoAuthBase.RetornaTokenSemAuth();
        }

        /// <summary>
        /// Identifies the caller only by remote address; UsuarioId is 0, Contratos is empty and the
        /// profile, contract and app deploy ids keep their defaults.
        /// </summary>
        private static Token RetornaTokenHostLiberado(HttpRequestMessage request){
            return new Token() {
                Login = request.GetEnderecoRemoto(),
                UsuarioId = 0,
                UsuarioNome = request.GetEnderecoRemoto(),
                Contratos = new List<long>()
            };
        }

        private static bool HostLiberado(HttpRequestMessage request) {
            var hostsLiberados = ServicoParametro.ParametrosAtuais.RetornaValor<string>("HostsLiberados") ?? "";
            var host = request.GetEnderecoRemoto();
            // With no HttpContext, for instance outside ASP.NET hosting, the address is null and
            // nothing is allowed.
            if (string.IsNullOrWhiteSpace(host)) {
                return false;
            }
            return hostsLiberados
                .Split(new[] { ',', ';', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(h => string.Equals(h.Trim(), host, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// Decodes the Token header with the secret of the app named by AppToken. If decoding
        /// yields null or anything throws, a listed remote host still gets a host token.
        /// </summary>
        public static Token RecuperarToken(this HttpRequestMessage request) {
            if (ServicoParametro.ParametrosAtuais.DesativarAutenticacao) {
                return RetornaTokenSemAuth();
            }

            try {
                var appToken = GetAppToken(request);
                // GetValues throws when the Token header is absent, which lands in the catch below
                // and so reaches the host check.
                var store = request.Headers.GetValues("Token");
                var sToken = "";
                if (store != null) {
                    sToken = store.FirstOrDefault();
                }
                // A missing AppToken or unknown app gives a null secret, which makes decoding use
                // the static Secret.
                var secret = RetornaSecret(appToken);
                
                var result = RecuperarToken(sToken, secret);
                if (result == null && HostLiberado(request)) {
                    return RetornaTokenHostLiberado(request);
                }

                return result;
            }
            catch (Exception) {
                return HostLiberado(request) ? RetornaTokenHostLiberado(request) : null;
            }
        }

        /// <summary>
        /// Unlike the overload above, this one does no host fallback, and a missing Token header
        /// becomes an empty string through TryGetValues instead of an exception.
        /// </summary>
        public static Token RecuperarToken(this HttpRequestMessage request, string appToken) {
            if (ServicoParametro.ParametrosAtuais.DesativarAutenticacao) {
                return RetornaTokenSemAuth();
            }

            IEnumerable<string> store;
            request.Headers.TryGetValues("Token", out store);
            var sToken = "";
            if (store != null) {
                sToken = store.FirstOrDefault();
            }
            
            var secret = RetornaSecret(appToken);
            return RecuperarToken(sToken, secret);
        }

        /// <summary>
        /// Throws when the Token header is absent, since GetValues is used without a check.
        /// </summary>
        public static string GetStringToken(this HttpRequestMessage request) {
            var store = request.Headers.GetValues("Token");
            return store.FirstOrDefault();
        }

        /// <summary>
        /// A missing or non-numeric header gives 0; a null first value also converts to 0.
        /// </summary>
        public static long GetContratoId(this HttpRequestMessage request) {
            try {
                var store = request.Headers.GetValues("ContratoId");
                return Convert.ToInt64(store.FirstOrDefault());
            }
            catch (Exception) {
                return 0;
            }
        }

        public static string GetEnderecoRemoto(this HttpRequestMessage request) {
            // The address of the connection as the web host gives it, which the client cannot
            // choose as it chooses the Host header.
            object contexto;
            // The MS_HttpContext entry exists only when running under ASP.NET, so the result is
            // null elsewhere.
            request.Properties.TryGetValue("MS_HttpContext", out contexto);
            return (contexto as System.Web.HttpContextBase)?.Request.UserHostAddress;
        }

        public static string GetAppToken(this HttpRequestMessage request) {
            // Returns null instead of letting GetValues throw on a missing header.
            if (request.Headers == null || !request.Headers.Contains("AppToken")) {
                return null;
            }

            var store = request.Headers.GetValues("AppToken");
            return store.FirstOrDefault();
        }

        public static Token RecuperarToken(this HttpActionContext actionContext) {
			if (ServicoParametro.ParametrosAtuais.DesativarAutenticacao) {
				return RetornaTokenSemAuth();
			}
			var appToken = GetAppToken(actionContext.Request);
            string secret = null;
            // A blank or whitespace-only AppToken leaves secret null, so decoding falls back to
            // the static Secret.
            if (!string.IsNullOrWhiteSpace(appToken)) {
                secret = RetornaSecret(appToken);
            }
            IEnumerable<string> store;
            actionContext.Request.Headers.TryGetValues("Token", out store);
            // A missing Token header passes a null token string, which RecuperarToken reports as
            // null through its catch.
            return RecuperarToken(store != null ? store.FirstOrDefault() : null, secret);
        }

        public static Dictionary<string, PermissionamentoJson> GerarPermissionamento(this HttpRequestMessage request, long perfilId) {
            List<Permissao> permissions;
            using (var rep = Kernel.Get<ServicoPermissao>().Repositorio.AbrirSessao()) {
                // Projects into new Permissao objects inside the session so no lazy navigation is
                // needed after the session is disposed.
                permissions = rep.GetRepositorioConsulta<Permissao>().Consulta().Where(x => x.Perfil.Id == perfilId).Select(x => new Permissao() {
                    Id = x.Id,
                    Recurso = new Recurso() {
                        Id = x.Recurso.Id,
                        Nome = x.Recurso.Nome,
                        Acao = x.Recurso.Acao,
                    },
                    Acesso = x.Acesso,
                }).ToList();
            }

            // Rows are grouped by resource name, and each group becomes one dictionary entry whose
            // flags come from the granted actions. Example: "Cliente" with granted Get and Post
            // rows yields View and Create true and every other flag false.
            var permissionGroup = permissions.GroupBy(x => x.Recurso.Nome);
            var permList = new Dictionary<string, PermissionamentoJson>();

            foreach (var perm in permissionGroup) {
                var item = new PermissionamentoJson();

                foreach (var sub in perm) {
                    // Denied rows set nothing, but their resource still gets an entry, with all
                    // flags false when no row is granted.
                    if (sub.Acesso) {
                        switch (sub.Recurso.Acao) {
                            case "":
                                item.Show = true;
                                break;
                            case "Get":
                                item.View = true;
                                break;
                            case "Put":
                                item.Update = true;
                                break;
                            case "Post":
                                item.Create = true;
                                break;
                            case "Delete":
                                item.Delete = true;
                                break;
                            case "Auditar":
                                item.Auditar = true;
                                break;
                            default:
                                // Actions outside the fixed set are kept as name and action pairs
                                // so custom operations can still be checked.
                                item.Extra.Add(new Recurso() {
                                    Nome = sub.Recurso.Nome,
                                    Acao = sub.Recurso.Acao,
                                });
                                break;
                        }

                    }
                }
                permList.Add(perm.Key, item);
            }
            
            return permList;
        }

        /// <summary>
        /// Returns null for a null app token or when no app deploy has that AppToken; when several
        /// match, the first one found is used.
        /// </summary>
        public static string RetornaSecret(string appToken) {
            if (appToken == null) {
                return null;
            }
            var apps = Kernel.Get<ServicoAppDeploy>();
            var app = apps.Consulta(x => x.AppToken == appToken).FirstOrDefault();
            if (app == null) {
                return null;
            }

            return app.ApiSecret;
        }

        /// <summary>
        /// Unlike RecuperarToken, ignores DesativarAutenticacao and decodes straight into
        /// TokenExpiravel, returning null on any failure.
        /// </summary>
        public static TokenExpiravel RecuperarTokenExpiravel(string tokenString, string secret = null) {
            if (secret == null) {
                secret = Secret;
            }

            try {
                return Kernel.Get<IJwt>().Decode<TokenExpiravel>(tokenString, secret);
            }
            catch (Exception) {
                Console.Out.WriteLine("Invalid token!");
            }

            return null;
        }
    }
}
