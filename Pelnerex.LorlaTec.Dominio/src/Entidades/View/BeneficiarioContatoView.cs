/*
 * View entity for one beneficiary contact: the owning beneficiary view, the contact type, the
 * contact text itself and a free observation.
 */
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class BeneficiarioContatoView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public BeneficiarioView Beneficiario { get; set; }
        public TipoContato TipoContato { get; set; }
        public string Descricao { get; set; }
        public string Observacao { get; set; }
    }
}
