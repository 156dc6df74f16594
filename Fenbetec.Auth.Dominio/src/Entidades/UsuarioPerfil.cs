using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>Register of user profiles.</summary>
    public class UsuarioPerfil : EntidadeBase
    {
        /// <summary>Gets or sets the usuario.</summary>
        /// <value>The usuario.</value>
        [Obrigatorio]
        [ExibirAuditoria(nameof(Usuario.Nome))]
        public Usuario Usuario { get; set; }

        /// <summary>Gets or sets the perfil.</summary>
        /// <value>The perfil.</value>
        [Obrigatorio]
        [ExibirAuditoria(new[] { nameof(Perfil.Nome), nameof(Perfil.PermissaoInicial) }, new[] { "Contrato.AppDeploy.Nome" })]
        public Perfil Perfil { get; set; }
    }
}
