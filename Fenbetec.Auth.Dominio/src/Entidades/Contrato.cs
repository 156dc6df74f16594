using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fenbetec.Auth.Dominio.Validacoes;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>Aggregator class, where the Company has access to a selected Application and at a certain time, it can be used to group plans or profiles of an Application</summary>
    public class Contrato : EntidadeBase, IAggregateRoot
    {
     
        /// <summary>Gets or sets the company.</summary>
        /// <value>The Company</value>
        [Obrigatorio]
        [GridDisplay("Id","RazaoSocial","NomeFantasia")]
        public Empresa Empresa { get; set; }

		/// <summary>Gets or sets the Application instance associated to the contract</summary>
		/// <value>The Application</value>
		[Display]
		[Obrigatorio]
		[ExibirAuditoria(nameof(AppDeploy.Nome))]
        public AppDeploy AppDeploy { get; set; }

        /// <summary>Gets or sets the period of the the Contract.</summary>
        /// <value>The period.</value>
		[Display]
		[Obrigatorio]
		[Periodo]
		[ExibirAuditoria(nameof(Periodo.Inicio), nameof(Periodo.Fim))]
        public Periodo Periodo { get; set; }

        /// <summary>Gets or sets the Application URL.</summary>
        /// <value>The URL base of the Application.</value>
        [TamanhoString(200)]
        [Uri]
        public string? UrlBase { get; set; }

        /// <summary>Gets or sets the perfis.</summary>
        /// <value>The perfis.</value>
        [TamanhoLista(1)]
        [PerfilUnico]
        [NaoSerializarOData]
        [ExibirAuditoria(nameof(Perfil.Nome))]
        public IList<Perfil> Perfis { get; set; }

        /// <summary>Gets a value indicating whether ativo.</summary>
        /// <value>The ativo.</value>
        public bool Ativo
        {
            // Needs a period: with no end date it is active, otherwise only while Fim >= now
            // (local time). Inicio is not checked, so a contract that starts in the future is
            // active. Example: Fim yesterday gives false, Fim null gives true, Periodo null gives
            // false.
            get => (Periodo != null && Periodo.Fim != null) ? Periodo.Fim >= DateTime.Now : Periodo != null;
        }

        /// <summary> Initializes a new instance of the <see cref="Contrato" /> class. </summary>
        public Contrato()
        {
            Perfis = new List<Perfil>();
        }

        /// <summary>Adiciona a perfil.</summary>
        /// <param name="nome">The nome.</param>
        /// <param name="permissaoInicial">Se true permissão inicial.</param>
        /// <returns>A Perfil.</returns>
        public Perfil AddPerfil(string nome, bool permissaoInicial)
        {
            // Re-created because the setter may have replaced the list with null.
            if (Perfis == null) Perfis = new List<Perfil>();

            // No same-name check is made here; PerfilUnico on Perfis carries that rule.
            var perfil = new Perfil
            {
                Contrato = this,
                Nome = nome,
                PermissaoInicial = permissaoInicial
            };

            Perfis.Add(perfil);
            return perfil;
        }

        /// <summary>Adiciona a perfil.</summary>
        /// <param name="perfil">The perfil.</param>
        public void AddPerfil(Perfil perfil)
        {
            if (Perfis == null) Perfis = new List<Perfil>();
            // Overwrites the profile's previous contract; it is not taken out of that contract's
            // list.
            perfil.Contrato = this;
            Perfis.Add(perfil);
        }

        /// <summary>Adiciona a perfil super user.</summary>
        /// <param name="appDeploy">The app deploy.</param>
        public void AddPerfilSuperUser(AppDeploy appDeploy)
        {
            if (Perfis == null) Perfis = new List<Perfil>();

            // Gets both flags, and is named "SuperUser " plus the application name, e.g.
            // "SuperUser Portal". A null Nome leaves just "SuperUser ", and a null appDeploy
            // throws.
            var perfil = new Perfil
            {
                Contrato = this,
                PermissaoInicial = true,
                SuperUser = true,
                Nome = "SuperUser " + appDeploy.Nome
            };

            // Unlike AddPerfil, the new profile is not returned.
            Perfis.Add(perfil);
        }
    }
}
