/*
 * Exposes Permissao through BaseWebApiProxyController and adds four actions that forward straight
 * to the remote service at UrlAuth under /api/Permissao. Each action builds a header collection
 * with the caller's token and the app token, then calls IProxy. A missing result maps to Http400
 * with the proxy's errors, a present one to Http200, and any exception to Http500 with the message
 * in an erros array. All four actions carry the Autorizacao attribute.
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
using Newtonsoft.Json.Linq;
using Fenbetec.Auth.Dominio.ViewModels;
using System.Web.Http;

namespace Pelnerex.LorlaTec.Api.Controllers.IAS
{
    public class PermissaoController : BaseWebApiProxyController<Permissao>
    {
        /// <summary>
        /// Read once at construction from the current parameters and reused by every action below.
        /// </summary>
        private readonly string _appToken;
        private readonly string _urlIas;
        private readonly IProxy _proxy;

        public PermissaoController(ServicoConsulta<Permissao> servico, IProxy proxy)
            : base(servico, proxy)
        {
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlIas = ServicoParametro.ParametrosAtuais.UrlAuth;
            _proxy = proxy;
        }

        [Autorizacao]
        public HttpResponseMessage Put([FromBody] Permissao entidade)
        {
            try
            {
                IList<Retorno> erros;
                WebHeaderCollection header = new WebHeaderCollection() { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", _appToken } };
                // The edited Permissao is sent whole as a PUT body to the collection route.
                var result = _proxy.Put<Permissao>(_urlIas + "/api/Permissao/", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, entidade, out erros, header, TipoSerializacao.FormUrlEncoded);
                if (result == null)
                    return Http400(erros);

                return Http200(result);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new string[] { ex.Message } });
            }
        }

        /// <summary>
        /// The HerdarPerfilViewModel is posted as it arrives, and this controller does no checking
        /// of it before forwarding.
        /// </summary>
        [Autorizacao]
        public HttpResponseMessage HerdarPermissao([FromBody] HerdarPerfilViewModel entidade)
        {
            try
            {
                IList<Retorno> erros;
                WebHeaderCollection header = new WebHeaderCollection() { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", _appToken } };
                // The reply is read as a string, and only a null string, not an empty one, routes
                // to Http400.
                var result = _proxy.Post<string>(_urlIas + "/api/Permissao/HerdarPermissao/", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, entidade, out erros, header, TipoSerializacao.FormUrlEncoded);
                if (result == null)
                    return Http400(erros);

                return Http200(result);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new string[] { ex.Message } });
            }
        }

        [Autorizacao]
        public HttpResponseMessage AlterarPermissoes([FromBody] PermissaoResumidaViewModel permissaoResumida)
        {
            try
            {
                IList<Retorno> erros;
                WebHeaderCollection header = new WebHeaderCollection() { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", _appToken } };
                // A bool result has no null case to test, so false itself routes to Http400 and
                // true is returned as the Http200 body.
                var success = _proxy.Post<bool>(_urlIas + "/api/Permissao/AlterarPermissoes/", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, permissaoResumida, out erros, header, TipoSerializacao.FormUrlEncoded);
                if (!success)
                    return Http400(erros);

                return Http200(success);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new string[] { ex.Message } });
            }
        }

        [Autorizacao]
        public HttpResponseMessage GetPermissoesResumidas(long idPerfil)
        {
            try
            {
                IList<Retorno> erros;
                WebHeaderCollection header = new WebHeaderCollection() { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", _appToken } };
                // idPerfil is interpolated into the query string. For idPerfil 42 the call goes to
                // {_urlIas}/api/Permissao/GetPermissoesResumidas?idPerfil=42 and expects a list of
                // summaries back.
                var result = _proxy.Get<List<PermissaoResumidaViewModel>>($"{_urlIas}/api/Permissao/GetPermissoesResumidas?idPerfil={idPerfil}", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, out erros, header);
                if (result == null)
                    return Http400(erros);

                return Http200(result);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new string[] { ex.Message } });
            }
        }
    }
}
