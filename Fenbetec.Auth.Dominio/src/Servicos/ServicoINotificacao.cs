/*
 * Sends notifications, such as the password reset e-mail, to a remote notification service over
 * HTTP through an injected proxy. Its app token and base URL come from the current parameters at
 * construction, so those must be loaded first. Sending needs a token. EnviarNotificacao gets one
 * by posting the configured user and password to the remote login endpoint. The reset e-mail gets
 * one from the local user service's Login using the notification app token. Both then post to the
 * notification endpoint, and only the reset path records its failures in Mensagens.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Net;

namespace Fenbetec.Auth.Dominio.Servicos
{
    public class ServicoINotificacao
    {
        public const string SecretEmailReset = "<SECRET_EMAIL_RESET>";
        private readonly string _appTokenINotificacao;
        private readonly string _urlINotificacao;
        private readonly ServicoUsuario _servicoUsuario;
        private readonly IProxy _proxy;
        /// <summary>
        /// Holds errors recorded by EnviaEmailRedefinicaoSenha; the other methods report through
        /// their return values instead.
        /// </summary>
        public List<Retorno> Mensagens { get; }

        public ServicoINotificacao(ServicoUsuario servicoUsuario, IProxy proxy)
        {
            _appTokenINotificacao = ServicoParametro.ParametrosAtuais.AppTokenINotificacao;
            _urlINotificacao = ServicoParametro.ParametrosAtuais.UrlINotificacao;
            _proxy = proxy;

            // Checked only for null. The login and password parameters are read later, at each
            // send.
            if (_appTokenINotificacao == null)
                throw new Exception("App Token Inválido!");

            if (_urlINotificacao == null)
                throw new Exception("URL do INotificação Inválida!");

            _servicoUsuario = servicoUsuario;
            Mensagens = new List<Retorno>();
        }

        /// <summary>
        /// Cria notificações no Inotificacao de acordo com a requisição de INotificacao desejada
        /// </summary>
        public List<INotificacaoEmail> CriarNotificacao(INotificacaoRequest iNotificacaoRequest, string token)
        {
            // Errors reported by the proxy are discarded here, and the caller sees only the
            // returned list. EnviaEmailRedefinicaoSenha treats any non-null list as success.
            IList<Retorno> erros;
            var header = new WebHeaderCollection { { "Token", token } };
            return _proxy.Post<List<INotificacaoEmail>>($"{_urlINotificacao}/api/notificacao", 
                TipoRequisicaoProxy.JSon, TipoRetornoProxy.JSon, iNotificacaoRequest, out erros, header, TipoSerializacao.Newtonsoft);
        }

        /// <summary>
        /// Efetua login no INotificacao de acordo com usuário e senha configurado na tabela de parâmetro e envia a notificação desejada
        /// </summary>
        public INotificacaoResposta EnviarNotificacao(INotificacaoRequest iNotificacaoRequest)
        {
            INotificacaoResposta iNotificacaoResposta = new INotificacaoResposta();
            IList<Retorno> erros;
            WebHeaderCollection header = new WebHeaderCollection();
            LoginRequest loginRequest = new LoginRequest
            {
                Login = ServicoParametro.ParametrosAtuais.UsuarioINotificacao,
                Senha = ServicoParametro.ParametrosAtuais.SenhaINotificacao
            };
            LoginResult loginResult = _proxy.Post<LoginResult>($"{_urlINotificacao}/api/token/login", 
                TipoRequisicaoProxy.JSon, TipoRetornoProxy.JSon, loginRequest, out erros, header, TipoSerializacao.PascalCase);

            // A failed login stops before any notification is posted, and the response carries the
            // login errors with Respostas left unset.
            if (erros.Count > 0)
            {
                iNotificacaoResposta.Erros = erros;
                return iNotificacaoResposta;
            }
            
            // This is the same header object sent with the login call, now given the token that
            // the login returned.
            header.Add("Token", loginResult.Token);
            iNotificacaoResposta.Respostas = _proxy.Post<List<INotificacaoRequest>>($"{_urlINotificacao}/api/notificacao",
                TipoRequisicaoProxy.JSon, TipoRetornoProxy.JSon, iNotificacaoRequest, out erros, header, TipoSerializacao.Newtonsoft);

            if (erros.Count > 0)
            {
                iNotificacaoResposta.Erros = erros;
                return iNotificacaoResposta;
            }

            return iNotificacaoResposta;
        }

        public bool EnviaEmailRedefinicaoSenha(Usuario usuario, string html)
        {
            string login = ServicoParametro.ParametrosAtuais.UsuarioINotificacao;
            string senha = ServicoParametro.ParametrosAtuais.SenhaINotificacao;
            Retorno retorno = new Retorno();

            LoginRequest loginRequest = new LoginRequest
            {
                AppToken = _appTokenINotificacao,
                Login = login,
                Senha = senha
            };

            LoginResult loginResultINotificacao = _servicoUsuario.Login(loginRequest);
            // A null result, or one without a token, becomes a single 422 entry in Mensagens and a
            // false return.
            if (loginResultINotificacao == null || loginResultINotificacao.Token == null)
            {
                retorno.Mensagem = "Erro ao redefinir senha!";
                retorno.Tipo = RetornoTipo.ErroException;
                retorno.HttpStatusCode = (HttpStatusCode)422;
                Mensagens.Add(retorno);
                return false;
            }

            // The user's Login is used as the destination e-mail address, and the email is passed
            // to CriarNotificacao as its request.
            INotificacaoEmail iNotificacaoEmail = new INotificacaoEmail
            {
                Assunto = "Alteração de senha",
                Html = html,
                Emailsdestino = usuario.Login,
                Prioridade = 10,
                Tipo = INotificacaoTipo.Email,
                Anexos = null
            };

            return CriarNotificacao(iNotificacaoEmail, loginResultINotificacao.Token) != null;
        }
    }
}
