/*
 * Validates incoming tokens against a secret and a validity window from the current parameters,
 * with a bypass that returns a fixed placeholder token when authentication is disabled, and
 * forwards legacy logins to the auth service through the proxy.
 */
using System;
using System.Collections.Generic;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Auth.Dominio.Util;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;

namespace Fenbetec.Auth.Dominio.Servicos
{
    public class ServicoAuthBase
    {
        private readonly IJwt _servicoJwt;
        private readonly IProxy _servicoProxy;

        public ServicoAuthBase(IJwt servicoJwt, IProxy servicoProxy)
        {
            _servicoJwt = servicoJwt;
            _servicoProxy = servicoProxy;
        }

        public Token RecuperarToken(string tokenString, string secret)
        {
            // With authentication disabled, any string yields the placeholder token, and neither
            // the secret nor the age is checked.
            if (ServicoParametro.ParametrosAtuais.DesativarAutenticacao)
                return RetornaTokenSemAuth();

            try
            {
                var token = _servicoJwt.Decode<Token>(tokenString, secret);

                // Age is measured in hours from Concessao to local now. With TempoValidadeToken =
                // 8, a token issued 9 hours ago gives 9 > 8 and returns null, while one issued
                // exactly 8 hours ago passes.
                if ((DateTime.Now - token.Concessao).TotalHours > ServicoParametro.ParametrosAtuais.TempoValidadeToken)
                {
                    return null;
                }

                // Keeps the raw string on the decoded token so callers can forward it.
                token.TokenString = tokenString;

                return token;
            }
            catch (Exception)
            {
                // Decode failures and any other exception are logged and mapped to null. An
                // expired token also returns null, but without this log line.
                Console.Out.WriteLine("Invalid token!");
                return null;
            }
        }

        /// <summary>
        /// Placeholder identity with UsuarioId 0 and an empty contract list, built fresh on each
        /// call.
        /// </summary>
        public static Token RetornaTokenSemAuth()
        {
            return new Token()
            {
                Login = "autenticacao@desativada.example",
                UsuarioId = 0,
                UsuarioNome = "Autenticação Desativada",
                Contratos = new List<long>()
            };
        }
        public bool LoginAuxiliar(string appToken, string login, string senha, out LoginResult loginResult)
        {
            loginResult = null;
            try
            {
                var loginRequest = new LoginRequest() { Login = login, Senha = senha, AppToken = appToken };
                // Posts the credentials as JSON to UrlAuth followed by /api/AuthOld/Login. The
                // proxy's retornosProxy output is discarded.
                loginResult = _servicoProxy.Post<LoginResult>($"{ServicoParametro.ParametrosAtuais.UrlAuth}/api/AuthOld/Login", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, loginRequest, out var retornosProxy);
                return loginResult != null;
            }
            catch (Exception)
            {
                // On any exception loginResult stays null. A null result without an exception also
                // yields false.
                return false;
            }
        }
    }
}
