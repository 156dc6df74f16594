/*
 * View entity joining a beneficiary to a plan through a card number, an optional card expiry date
 * (null when none is stored) and a virtual-card active flag.
 */
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class BeneficiarioConvenioView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public BeneficiarioView Beneficiario { get; set; }
        public ConvenioView Convenio { get; set; }
        public string NumeroCartao { get; set; }
        public DateTime? ValidadeCartao { get; set; }
        public bool CartaoVirtualAtivo { get; set; }
    }
}
