using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>
    /// Registry of permissions contained by a desginated Profile.
    /// </summary>
    public class Permissao : EntidadeBase, IAggregateRoot
    {
        /// <summary>Gets or sets the recurso.</summary>
        /// <value>The recurso.</value>
        [Obrigatorio]
        public Recurso Recurso { get; set; }

        /// <summary>Gets or sets the perfil.</summary>
        /// <value>The perfil.</value>
        [Obrigatorio]
        public Perfil Perfil { get; set; }

        /// <summary>Gets or sets a value indicating whether this <see cref="Permissao"/> is acesso.</summary>
        /// <value><c>true</c> if acesso; otherwise, <c>false</c>.</value>
        public bool Acesso { get; set; }
    }
}
