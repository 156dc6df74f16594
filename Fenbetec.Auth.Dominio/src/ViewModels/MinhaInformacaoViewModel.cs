/*
 * Form for a user's own information, inheriting EntidadeBase. Nome carries Obrigatorio and a
 * 70-character TamanhoString limit. NovaSenha carries SenhaForte. The remaining fields, such as
 * SenhaAtual, TokenExpiravel and Origem, have no validation attributes.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class MinhaInformacaoViewModel : EntidadeBase
    {
        [Obrigatorio()]
        [TamanhoString(70)]
        public string Nome { get; set; }

        public string CelularNumero { get; set; }

        public string Imagem { get; set; }

        public string SenhaAtual { get; set; }

        /// <summary>
        /// NovaSenha and ConfirmarSenha each point Identico at the other, so the attribute applies
        /// from both sides of the pair.
        /// </summary>
        [SenhaForte()]
        [Identico("ConfirmarSenha")]
        public string NovaSenha { get; set; }

        [Identico("NovaSenha")]
        public string ConfirmarSenha { get; set; }

        public string Mensagem { get; set; }
        public string TokenExpiravel { get; set; }
        public string Login { get; set; }
        public string Origem { get; set; }
    }
}
