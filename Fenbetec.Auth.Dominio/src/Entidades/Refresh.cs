using System;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>Creates a record to indicate that the Application must be updated.</summary>
    public class Refresh : EntidadeBase, IAggregateRoot
    {
		/// <summary>
		/// Gets or sets the Application
		/// </summary>
		/// <value>The app deploy.</value>
		public AppDeploy AppDeploy { get; set; } = null!;

		/// <summary>Gets or sets the atualizado em.</summary>
		/// <value>The atualizado em.</value>
		public DateTime? AtualizadoEm { get; set; }
     }
}
