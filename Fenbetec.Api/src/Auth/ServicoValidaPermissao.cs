/*
 * Answers two access questions: whether a contract is still in force, and whether the remote auth
 * service lets a user token run an action on a resource. Services are resolved through Kernel, and
 * the auth URL and app token come from the current parameters.
 */
using Fenbetec.Api.ViewModels;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.Servicos;
using Fenbetec.Auth.Dominio.Util;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Ioc;
using System;
using System.Linq;
using System.Net;

namespace Fenbetec.Api.Auth
{
    public class ServicoValidaPermissao : IValidaPermissao
    {
        /// <summary>
        /// Only a contract whose period end is set and has already passed returns false. For
        /// example, an end of yesterday gives false. A missing contract, a missing period or a
        /// missing end all give true.
        /// </summary>
        public bool ValidaContrato(long contratoId)
        {
            var contrato = Kernel.Get<ServicoContrato>().Consulta(x => x.Id == contratoId).FirstOrDefault();
            if (contrato == null) return true;

            if (contrato.Periodo != null && contrato.Periodo.Fim != null)
                return contrato.Periodo.Fim > DateTime.Now;

            return true;
        }

        public bool ValidaPermissao(long perfilId, string recursoNome, string recursoAcao, string token = null)
        {
            var appToken = ServicoParametro.ParametrosAtuais.AppToken;
            var urlIas = ServicoParametro.ParametrosAtuais.UrlAuth;

            var acaoPermitidaViewModel = new AcaoPermitidaViewModel
            {
                Acao = recursoAcao,
                Nome = recursoNome,
                AppToken = appToken,
                UsuarioToken = token
            };

            var headers = new WebHeaderCollection
            {
                { "Token", token }
            };

            // The user token travels both in the body and in the "Token" header. The answer's
            // Permitido flag is the result, and the proxy's error list is discarded.
            acaoPermitidaViewModel = Kernel.Get<IProxy>().Post<AcaoPermitidaViewModel>($"{urlIas}/api/Permissao/AcaoPermitida", TipoRequisicaoProxy.Default, TipoRetornoProxy.Default,
                acaoPermitidaViewModel, out _, headers);
            return acaoPermitidaViewModel.Permitido;
        }
    }
}
