/*
 * Aggregate for a contracting company, with a required RazaoSocial, Cnpj, e-mail, phone and
 * contact, plus an optional address. Length limits come from TamanhoString.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class EmpresaContratante : EntidadeBase, IAggregateRoot
    {
        public EmpresaContratante()
        {
        }

        /// <summary>
        /// RazaoSocial and Cnpj both carry Unico(false).
        /// </summary>
        [Obrigatorio, Unico(false), TamanhoString(70), ExibirAuditoria]
        public string RazaoSocial { get; set; }

        /// <summary>
        /// 18 characters fits a Cnpj written with its punctuation, e.g. 00.000.000/0000-00.
        /// </summary>
        [Obrigatorio, Unico(false), TamanhoString(18)]
        public string Cnpj { get; set; }

        [Obrigatorio, TamanhoString(100)]
        public string Email { get; set; }

        [Obrigatorio, TamanhoString(20)]
        public string NumeroTelefone { get; set; }

        [Obrigatorio, TamanhoString(50)]
        public string Contato { get; set; }

        /// <summary>
        /// 10 characters leaves room for a formatted Cep such as 00000-000.
        /// </summary>
        [TamanhoString(10)]
        public string Cep { get; set; }

        [TamanhoString(100)]
        public string Logradouro { get; set; }

        [TamanhoString(20)]
        public string NumeroLogradouro { get; set; }

        [TamanhoString(255)]
        public string ComplementoEndereco { get; set; }

        [TamanhoString(100)]
        public string Bairro { get; set; }

        [TamanhoString(100)]
        public string Municipio { get; set; }

        /// <summary>
        /// UfMunicipio has no Obrigatorio attribute, like the rest of the address.
        /// </summary>
        public Uf UfMunicipio { get; set; }

    }
}
