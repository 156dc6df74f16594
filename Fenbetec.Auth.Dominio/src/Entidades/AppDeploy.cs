using System.Collections.Generic;
using Fenbetec.Auth.Dominio.Validacoes;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>Register the applications versions managed by Fenbetec.Auth</summary>
    public class AppDeploy : EntidadeBase, IAggregateRoot
    {

        /// <summary>Gets or sets the nome.</summary>
        /// <value>The nome.</value>
        [Obrigatorio]
        [TamanhoString(70)]
        [ExibirAuditoria]
        public string? Nome { get; set; }

        /// <summary>Gets or sets the URL logo.</summary>
        /// <value>The URL logo.</value>
        [Obrigatorio]
        [TamanhoString(200)]
        [Uri]
        public string? UrlLogo { get; set; }
        /// <summary>Gets or sets the URL base.</summary>
        /// <value>The URL base.</value>
        [TamanhoString(200)]
        [Uri]
        public string? UrlBase { get; set; }

        /// <summary>Gets or sets the application token.</summary>
        /// <value>The application token.</value>
        [TamanhoString(50)]
        public string? AppToken { get; set; }

        /// <summary>Gets or sets the application secret.</summary>
        /// <value>The API secret.</value>
        [TamanhoString(20)]
        public string? ApiSecret { get; set; }

        /// <summary>Gets or sets the recursos.</summary>
        /// <value>The recursos.</value>
        [RecursoUnico]
        [NaoSerializarOData]
        public IList<Recurso> Recursos { get; set; }

        /// <summary>Gets or sets the atualizacoes.</summary>
        /// <value>The atualizacoes.</value>
        [NaoSerializarOData]
        public IList<Refresh> Atualizacoes { get; set; }

        /// <summary>Gets or sets the images.</summary>
        /// <value>The images.</value>
        [NaoSerializarOData]
        public IList<AppDeployImagem> Imagens { get; set; }

        /// <summary> Initializes a new instance of the <see cref="AppDeploy" /> class. </summary>
        public AppDeploy()
        {
            // Collections start empty so callers can enumerate at once. The public setters can
            // still assign null, which the add and remove methods guard against.
            Recursos = new List<Recurso>();
            Imagens = new List<AppDeployImagem>();
            Atualizacoes = new List<Refresh>();
        }

        /// <summary>Adiciona a recurso.</summary>
        /// <param name="nome">The nome.</param>
        /// <param name="acao">The acao.</param>
        /// <returns>A Recurso.</returns>
        public Recurso AddRecurso(string nome, string acao)
        {
            // Re-created because the setter may have replaced the list with null.
            if (Recursos == null) Recursos = new List<Recurso>();

            // No duplicate-name check is made here; uniqueness is left to the RecursoUnico
            // validation on Recursos.
            var recurso = new Recurso
            {
                AppDeploy = this,
                Nome = nome,
                Acao = acao
            };

            Recursos.Add(recurso);
            return recurso;
        }

        /// <summary>Adiciona a recurso.</summary>
        /// <param name="recurso">The recurso.</param>
        public void AddRecurso(Recurso recurso)
        {
            if (Recursos == null) Recursos = new List<Recurso>();
            // Overwrites any application the resource already had; it is not taken out of the
            // previous application's list.
            recurso.AppDeploy = this;
            Recursos.Add(recurso);
        }

        /// <summary>Removes the recurso.</summary>
        /// <param name="recurso">The recurso.</param>
        public void RemoveRecurso(Recurso recurso)
        {
            // A null list has nothing to remove, so this returns quietly.
            if (Recursos == null) return;
            // Absent items are ignored. The removed resource still points back to this
            // application.
            Recursos.Remove(recurso);
        }
    }

    /// <summary>Association of images with the applications.</summary>
    public class AppDeployImagem : EntidadeBase
    {
        /// <summary>Gets or sets the image base64.</summary>
        /// <value>The image base64.</value>
        public ImagemBase64? ImagemBase64 { get; set; }

        /// <summary>Gets or sets the posicao.</summary>
        /// <value>The posicao.</value>
        public short Posicao { get; set; }

        /// <summary>Gets or sets the application deploy.</summary>
        /// <value>The application deploy.</value>
        public AppDeploy AppDeploy { get; set; } = null!;
    }
}
