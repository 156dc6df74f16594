/*
 * Web API action filter that gates each action. When authentication is switched off by parameter,
 * every request passes. Otherwise, a request without a readable token passes only if its remote
 * address is in the HostsLiberados parameter, and a request with a token must pass the contract
 * and profile permission checks. A rejection sets a 401 or 403 response on the action context,
 * which stops the action from running.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Fenbetec.Api.Auth;
using Fenbetec.Auth.Dominio.Servicos;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Ioc;

namespace Fenbetec.Api.Filters
{
    public class AutorizacaoHost : ActionFilterAttribute
    {
        public override bool AllowMultiple => false;

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (ServicoParametro.ParametrosAtuais.DesativarAutenticacao)
            {
                base.OnActionExecuting(actionContext);
                return;
            }

            Fenbetec.Auth.Dominio.ViewModels.Token token = null;
            try
            {
                token = ServicoAuth.RecuperarToken(actionContext);
            }
            catch (Exception)
            {
                // A token that cannot be read is handled like a missing one, so the allowed-host
                // list is the only way through.
                if (HostLiberado(actionContext))
                {
                    base.OnActionExecuting(actionContext);
                    return;
                }

                TokenExpirado(actionContext);
            }

            if (token == null)
            {
                if (HostLiberado(actionContext))
                {
                    base.OnActionExecuting(actionContext);
                    return;
                }

                TokenExpirado(actionContext);
            }
            else
            {
                String action = actionContext.ActionDescriptor.ActionName;
                // The suffix is added back to the controller name; for example, Pedido becomes
                // PedidoController before the permission check.
                var controller = actionContext.ActionDescriptor.ControllerDescriptor.ControllerName + "Controller";

                var validaPermissao = Ioc.Kernel.Get<IValidaPermissao>();

                if (!validaPermissao.ValidaContrato(token.ContratoId))
                    NaoPermitido(actionContext);

                // Permission is checked per profile, controller and action, and the raw token
                // string is passed along.
                if (!validaPermissao.ValidaPermissao(token.PerfilId, controller, action, ServicoAuth.GetStringToken(actionContext.Request)))
                    NaoPermitido(actionContext);
            }
            base.OnActionExecuting(actionContext);
        }

        private void TokenExpirado(HttpActionContext filterContext)
        {
            filterContext.Response = filterContext.Request.CreateResponse(HttpStatusCode.Unauthorized, "Sua autenticação expirou. Por favor realize o login:");
        }
        private void NaoPermitido(HttpActionContext filterContext)
        {
            filterContext.Response = filterContext.Request.CreateResponse(HttpStatusCode.Forbidden, "Você não tem acesso a este recurso. Favor contatar seu administrador.");
        }

        private static bool HostLiberado(HttpActionContext filterActionContext)
        {
            var parametro = ServicoParametro.ParametrosAtuais.RetornaValor<string>("HostsLiberados");

            var host = filterActionContext.Request.GetEnderecoRemoto();
            // Without a remote address no entry can match, so the host is not freed.
            if (string.IsNullOrEmpty(host))
                return false;

            return Regex.Split(parametro ?? "", @"[^\w.\-:\[\]]+")
                .Any(h => h.Length > 0 && string.Equals(h, host, StringComparison.OrdinalIgnoreCase));
        }
    }
}
