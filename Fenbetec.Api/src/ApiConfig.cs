/*
 * Binds IGeraToken to GeraToken and IJwt to Jwt in Kernel, so Start must run before either
 * interface is resolved.
 */
using Fenbetec.Api.Auth;
using Fenbetec.Auth.Dominio.Servicos;
using Fenbetec.Auth.Dominio.Util;
using Fenbetec.Ioc;
using Fenbetec.Util.Server;
using System.Web.Http;

namespace Fenbetec.Api
{
    public class ApiConfig
    {
        public static void Start()
        {
            Kernel.Bind<IGeraToken, GeraToken>();
            Kernel.Bind<IJwt, Jwt>();
        }

    }
}
