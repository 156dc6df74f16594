/*
 * Exposes UsuarioPerfil through BaseWebApiController with only a query service, and no IProxy is
 * passed to it.
 */
using Fenbetec.Api.Controllers;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Auth.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Api.Controllers.IAS
{
    public class UsuarioPerfilController : BaseWebApiController<UsuarioPerfil>
    {
        public UsuarioPerfilController(ServicoConsulta<UsuarioPerfil> servico)
         : base(servico)
        { }
    }
}
