/*
 * Adds password actions to the CRUD proxy controller for Usuario, posting to
 * {UrlIas}/api/Usuario/... because typeof(Usuario).Name yields Usuario. Each action posts its view
 * model through the base class's Proxy. A null reply is reported as Http422 with the proxy's
 * errors, not as Http400 like the sibling controllers do. Exceptions become Http500 with the
 * message in an erros array.
 */
using Fenbetec.Api.Controllers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Api.Filters;
using Fenbetec.Api.Auth;
using System.Net.Http.Headers;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using Fenbetec.Auth.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Api.Controllers.IAS
{
    public class UsuarioController : BaseWebApiProxyCrudController<Usuario>
    {
        public UsuarioController(ServicoCrud<Usuario> servico, IProxy proxy)
     : base(servico, proxy)
        { }

        [Autorizacao]
        public HttpResponseMessage AlterarSenha([FromBody] MinhaInformacaoViewModel entidade)
        {
            try
            {
                IList<Retorno> erros;
                // Only this action sends the caller's token and the app token, and only this one
                // carries the Autorizacao attribute.
                WebHeaderCollection header = new WebHeaderCollection { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", AppToken } };
                var result = Proxy.Post<MinhaInformacaoViewModel>($"{UrlIas}/api/{typeof(Usuario).Name}/AlterarSenha", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, entidade, out erros, header, TipoSerializacao.FormUrlEncoded);
                return result == null ? Http422(erros) : Http200(result);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new[] { ex.Message } });
            }
        }


        public HttpResponseMessage RedefinirSenha([FromBody] MinhaInformacaoViewModel entidade)
        {
            try
            {
                IList<Retorno> erros;
                // No header collection is passed and no Autorizacao attribute applies, so this
                // call carries neither the caller's Token nor the AppToken from this controller.
                var result = Proxy.Post<MinhaInformacaoViewModel>($"{UrlIas}/api/{typeof(Usuario).Name}/RedefinirSenha", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, entidade, out erros, null, TipoSerializacao.FormUrlEncoded);
                return result == null ? Http422(erros) : Http200(result);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new[] { ex.Message } });
            }
        }

        public HttpResponseMessage IniciarRedefinicaoDeSenha([FromBody] MinhaInformacaoViewModel vm)
        {
            try
            {
                IList<Retorno> erros;
                // Follows the same header-less path as RedefinirSenha, but the reply is read as a
                // JObject and returned as it is.
                var result = Proxy.Post<JObject>($"{UrlIas}/api/{typeof(Usuario).Name}/IniciarRedefinicaoDeSenha", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, vm, out erros, null, TipoSerializacao.FormUrlEncoded);
                return result == null ? Http422(erros) : Http200(result);
            }
            catch (Exception ex)
            {

                return Http500(new { erros = new[] { ex.Message } });
            }
        }
    }
}
