using System;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>Register of resources of the application.</summary>
    public class Recurso : EntidadeBase
    {
        /// <summary>Gets or sets the Application.</summary>
        /// <value>The app deploy.</value>
        [Obrigatorio]
        [ExibirAuditoria(nameof(AppDeploy.Nome))]
        public AppDeploy AppDeploy { get; set; }

        /// <summary>Gets or sets the nome.</summary>
        /// <value>The nome.</value>
        [Obrigatorio]
        [TamanhoString(250)]
        [ExibirAuditoria]
        public string? Nome { get; set; }

        /// <summary>Gets or sets the acao.</summary>
        /// <value>The acao.</value>
        [TamanhoString(70)]
        public string? Acao { get; set; }

        /// <summary>Gets or sets the data desativacao.</summary>
        /// <value>The data desativacao.</value>
        public DateTime? DataDesativacao { get; set; }

        /// <summary>Gets or sets the URL origem.</summary>
        /// <value>The URL origem.</value>
        public string? UrlOrigem { get; set; }
        /// <summary>Gets a value indicating whether ativo.</summary>
        /// <value>The ativo.</value>
        [ExibirAuditoria]
        public bool Ativo { get => !DataDesativacao.HasValue; }
    }
}
