/*
 * Exposes Perfil through BaseWebApiProxyController, handing it the query service and IProxy, and
 * adds no actions of its own.
 */
using Fenbetec.Api.Controllers;
using System.Net.Http;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Auth.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Api.Controllers.IAS
{
    public class PerfilController : BaseWebApiProxyController<Perfil>
    {
        public PerfilController(ServicoConsulta<Perfil> servico, IProxy proxy)
       : base(servico, proxy)
        { }
    }
}
