/*
 * A contact entry of a Beneficiario with a TipoContato, a Descricao tagged for 10 to 50 characters
 * and an optional note of at most 255; unlike most entities here it is not an aggregate root.
 */
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class BeneficiarioContato : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public BeneficiarioContato()
        {
        }

        public Beneficiario Beneficiario { get; set; }
        
        [Obrigatorio]
        public Pelnerex.LorlaTec.Dominio.ObjetosValor.TipoContato TipoContato { get; set; }
        
        [Obrigatorio]
        [TamanhoString(50, MinimumLength = 10)]
        [ExibirAuditoria]
        public string Descricao { get; set; }

        [TamanhoString(255)]
        public string Observacao { get; set; }

    }
}
