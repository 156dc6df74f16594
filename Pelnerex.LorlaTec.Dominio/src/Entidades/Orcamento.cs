/*
 * A quote for a Beneficiario under a Convenio, issued by a contracted UsuarioMed. It holds the
 * status, payment form, total, instalment count and the OrcamentoExame lines. ValorTotal is stored
 * rather than summed from the lines, and AtendimentoClinicaId is a bare identifier, not a
 * navigation reference.
 */
using System;
using System.Collections.Generic;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Orcamento : EntidadeBase, IAggregateRoot
    {
        public Orcamento() { }

        [Obrigatorio]
        public Beneficiario Beneficiario { get; set; }

        [Obrigatorio]
        public Convenio Convenio { get; set; }

        [Obrigatorio]
        public UsuarioMed Contratado { get; set; }

        [Obrigatorio]
        public DateTime DataSolicitacao { get; set; }

        [Obrigatorio]
        public StatusOrcamento StatusOrcamento { get; set; }
        public FormaPagamento? FormaPagamento { get; set; }

        [Obrigatorio]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// The constructor does not initialise this list, so it is null until assigned.
        /// </summary>
        [NaoSerializarOData]
        public IList<OrcamentoExame> Exames { get; set; }

        public long? AtendimentoClinicaId { get; set; }
        [Obrigatorio]
        public int NumeroParcela { get; set; }
    }
}
