using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>Companies that accesses the applications.</summary>
    public class Empresa : EntidadeBase, IAggregateRoot
    {
        /// <summary>Gets or sets the razao social.</summary>
        /// <value>The razao social.</value>
        [Obrigatorio]
        [TamanhoString(70)]
        [ExibirAuditoria]
        [Unico(false)]
        public string? RazaoSocial { get; set; }

        /// <summary>Gets or sets the nome fantasia.</summary>
        /// <value>The nome fantasia.</value>
        [Obrigatorio]
        [TamanhoString(70)]
        [ExibirAuditoria]
        public string? NomeFantasia { get; set; }

        /// <summary>Gets or sets the CNPJ or CPF.</summary>
        /// <value>The CNPJ or CPF.</value>
        [Obrigatorio]
        [TamanhoString(18, MinimumLength = 11)]
        [Unico(false)]
        public string? CnpjCpf { get; set; }

        /// <summary>Gets or sets the IE or RG.</summary>
        /// <value>The IE or RG.</value>
        [Obrigatorio]
        [TamanhoString(20)]
        public string? IeRg { get; set; }

        /// <summary>Gets or sets the tipo pessoa.</summary>
        /// <value>The tipo pessoa.</value>
        [Obrigatorio]
        public TipoPessoa TipoPessoa { get; set; }

        /// <summary>Gets or sets the CEP.</summary>
        /// <value>The CEP.</value>
        [Obrigatorio]
        [TamanhoString(8, MinimumLength = 8)]
        public string? Cep { get; set; }

        /// <summary>Gets or sets the address.</summary>
        /// <value>The address.</value>
        [Obrigatorio]
        [TamanhoString(200)]
        public string? Endereco { get; set; }

        /// <summary>Gets or sets the address number.</summary>
        /// <value>The address number.</value>
        [Obrigatorio]
        [TamanhoString(10)]
        public virtual string? NumeroEndereco { get; set; }

        /// <summary>Gets or sets the Address Detail.</summary>
        /// <value>The Address Detail.</value>
        [TamanhoString(500)]
        public virtual string? Complemento { get; set; }

        /// <summary>Gets or sets the short nickname.</summary>
        /// <value>The short nickname.</value>
        [TamanhoString(20)]
        public virtual string? NomeAbreviado { get; set; }

        /// <summary>Gets or sets the Company website.</summary>
        /// <value>The Company website.</value>
        [TamanhoString(40)]
        public virtual string? WebSite { get; set; }

        /// <summary>Gets or sets the latitude.</summary>
        /// <value>The latitude.</value>
        [TamanhoString(20)]
        public virtual string? Latitude { get; set; }

        /// <summary>Gets or sets the longitude.</summary>
        /// <value>The longitude.</value>
        [TamanhoString(20)]
        public virtual string? Longitude { get; set; }
    }
}
