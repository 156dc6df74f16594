using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>Storage of user's favorite pages of the respective Application.</summary>
    public class Favorito : EntidadeBase, IAggregateRoot
    {
        /// <summary>Gets or sets the application deploy.</summary>
        /// <value>The application deploy.</value>
        [Obrigatorio]
        public AppDeploy AppDeploy { get; set; }

        /// <summary>Gets or sets the usuario.</summary>
        /// <value>The usuario.</value>
        [Obrigatorio]
        public Usuario Usuario { get; set; }

        /// <summary>Gets or sets the estado.</summary>
        /// <value>The estado.</value>
        [Obrigatorio]
        public string? Estado { get; set; }

        /// <summary>Gets or sets the padrao.</summary>
        /// <value>The padrao.</value>
        public bool Padrao { get; set; }
    }
}
