/*
 * Provides a single POST that asks ServicoRefresh to refresh the local permissions and wraps the
 * value it returns in an object with a success property.
 */
using Fenbetec.Api.Controllers;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using Fenbetec.Dominio.Util;
using Fenbetec.Api.Auth;
using Fenbetec.Util.Extensoes;
using Newtonsoft.Json.Linq;
using Fenbetec.Util;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Auth.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Api.Controllers.IAS
{
    public class RefreshController : BaseFenbetecController
    {        
        private readonly  ServicoRefresh _servicoRefresh;

        public RefreshController(ServicoRefresh servicoRefresh)
        {
            _servicoRefresh = servicoRefresh;
        }
        public virtual HttpResponseMessage Post()
        {
            try
            {
                return Http200(new { success = _servicoRefresh.RefreshPermissoesLocais() });
            }
            catch (Exception e)
            {
                // Here the 500 body is the bare exception message, not the erros array that the
                // other controllers in this folder return.
                return Http500(e.Message);
            }
        }
    }
}
