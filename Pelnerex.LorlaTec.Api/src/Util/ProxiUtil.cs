/*
 * Exposes the auth service base URL from the current parameters, the same UrlAuth that Startup
 * uses to register the app.
 */
using System.Web;
using Fenbetec.Api;
using Fenbetec.Api.Auth;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Api.Util
{    
    public static class ProxiUtil
    {
        public static string GetUrlAuth()
        {
            return ServicoParametro.ParametrosAtuais.UrlAuth;
        }        
    }    
}
