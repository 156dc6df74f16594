/*
 * View entity holding a beneficiary name and a NomeMetaphone string next to it.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class BeneficiarioView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public string Nome { get; set; }
        public string NomeMetaphone { get; set; }
    }
}
