using System;
using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>Storage of accesses to the contracts, registering the user's login, access status and the cellphone number used by him to gain access.</summary>
    public class Acesso : EntidadeBase, IAggregateRoot
    {

        /// <summary>Gets or sets the usuario.</summary>
        /// <value>The usuario.</value>
        public Usuario Usuario { get; set; }
        /// <summary>Gets or sets the login.</summary>
        /// <value>The login.</value>
        [TamanhoString(70)]
        public string? Login { get; set; }

        /// <summary>Gets or sets the senha.</summary>
        /// <value>The senha.</value>
        [TamanhoString(70)]
        public string? Senha { get; set; }

        /// <summary>Gets or sets the login status.</summary>
        /// <value>The login status.</value>
        public LoginStatus LoginStatus { get; set; }

        /// <summary>Gets or sets the mensagem.</summary>
        /// <value>The mensagem.</value>
        [TamanhoString(500)]
        public string? Mensagem { get; set; }

        /// <summary>Gets or sets the data acesso.</summary>
        /// <value>The data acesso.</value>
        public DateTime DataAcesso { get; set; }

        /// <summary>Gets or sets the app deploy.</summary>
        /// <value>The app deploy.</value>
        public AppDeploy? AppDeploy { get; set; }

        /// <summary>Gets or sets the ip.</summary>
        /// <value>The ip.</value>
        [TamanhoString(15)]
        public string? Ip { get; set; }
    }
}
