using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>Registry of system profiles, where each profile contains several permissions to access online system resources.</summary>
    public class Perfil : EntidadeBase
    {
        /// <summary>Gets or sets the contrato.</summary>
        /// <value>The contrato.</value>
        [Obrigatorio]
        public Contrato Contrato { get; set; }

        /// <summary>Gets or sets the nome.</summary>
        /// <value>The nome.</value>
        [Obrigatorio]
        [TamanhoString(70)]
        [ExibirAuditoria]
        public string? Nome { get; set; }

        /// <summary>Gets or sets the permissao inicial.</summary>
        /// <value>The permissao inicial.</value>
        [ExibirAuditoria]
        public bool PermissaoInicial { get; set; }

        /// <summary>Gets or sets the super user.</summary>
        /// <value>The super user.</value>
        public bool SuperUser { get; set; }
    }
}
