/*
 * Issues signed tokens for a logged-in user. It fills a Token with the user, the chosen profile,
 * and that profile's contract and app deploy, then encodes it through the injected JWT encoder
 * with the app deploy's ApiSecret. It also creates random values for such secrets.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.Util;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Servicos;
using System;
using System.Linq;

namespace Fenbetec.Auth.Dominio.Servicos
{
    /// <summary>
    /// Serviço de geração de token
    /// </summary>
    public class ServicoGeraToken : IGeraToken
    {
        private IJwt _iJwt;
        private ServicoCrud<AppDeploy> _servicoAppDeploy;
        public ServicoGeraToken(IJwt iJwt, ServicoCrud<AppDeploy> servicoAppDeploy)
        {
            _iJwt = iJwt;
            _servicoAppDeploy = servicoAppDeploy;
        }

        public string GerarSecret()
        {
            // The "N" format gives 32 hex digits with no hyphens, and the first 20 of them are
            // kept.
            return Guid.NewGuid().ToString("N").Substring(0, 20);
        }

        public string GerarTokenString(Usuario usuario, UsuarioPerfil usuarioPerfil, LoginResult loginResult)
        {
            // Contratos holds a deferred Select, so loginResult.Contratos is read when that
            // sequence is enumerated, not at this point.
            var token = new Token
            {
                AppDeployId = usuarioPerfil.Perfil.Contrato.AppDeploy.Id,
                ContratoId = usuarioPerfil.Perfil.Contrato.Id,
                PerfilId = usuarioPerfil.Perfil.Id,
                UsuarioId = usuario.Id,
                UsuarioNome = usuario.Nome,
                Tema = usuario.Tema,
                Login = usuario.Login,
                Concessao = DateTime.Now,
                Contratos = loginResult.Contratos.Select(x => x.Id)
            };

            // The app deploy is loaded again by id to read its ApiSecret, rather than reading it
            // from the instance reached through the profile.
            var appDeploy = _servicoAppDeploy.Retorna(usuarioPerfil.Perfil.Contrato.AppDeploy.Id);
            if(appDeploy.ApiSecret != null)
            {
                return _iJwt.Encode(token, appDeploy.ApiSecret);
            }
            throw new Exception("A chave de criptografia está ausente. Você deve gerar ela na inicialização da aplicação com o comando ServicoAuth.GerarSecret()");
        }
    }
}
