/*
 * Links a Beneficiario to a Convenio through a card number of at most 50 characters, with an
 * optional card expiry and a virtual-card flag; only Convenio and NumeroCartao carry Obrigatorio.
 */
using System;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class BeneficiarioConvenio : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public BeneficiarioConvenio()
        {
        }
        public Beneficiario Beneficiario { get; set; }
        [Obrigatorio]
        public Convenio Convenio { get; set; }
        [Obrigatorio]
        [TamanhoString(50)]
        [ExibirAuditoria]
        public string NumeroCartao { get; set; }
        public DateTime? ValidadeCartao { get; set; }
        public bool CartaoVirtualAtivo { get; set; }

    }
}
