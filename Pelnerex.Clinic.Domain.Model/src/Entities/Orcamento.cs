/*
 * Holds a quote for a Beneficiario under a Convenio from one Contratado. It includes a payment
 * form, a list of OrcamentoExame lines that starts empty, and a stored ValorTotal.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System.Collections.Generic;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Orcamento : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public Beneficiario Beneficiario { get; set; }

        [Obrigatorio]
        public Convenio Convenio { get; set; }

        [Obrigatorio]
        public UsuarioClinic Contratado { get; set; }

        [Obrigatorio]
        public FormaPagamento FormaPagamento { get; set; }

        [Obrigatorio]
        public decimal ValorTotal { get; set; }

        [TamanhoString(500)]
        public string Observacao { get; set; }

        public IList<OrcamentoExame> Exames { get; set; } = new List<OrcamentoExame>();

        /// <summary>
        /// Defaults to a single installment, so a new quote is valid for this field without
        /// explicit input.
        /// </summary>
        [Obrigatorio]
        public int NumeroParcela { get; set; } = 1;
    }
}
