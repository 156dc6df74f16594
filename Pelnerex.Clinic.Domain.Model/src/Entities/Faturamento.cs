/*
 * Groups billing for one Contratado over a period into a Faturamento. Its FaturamentoLote children
 * are held in Lotes. Convenio, Pessoa, PeriodoFinal and TipoFaturamento are optional.
 * PeriodoInicial, ValorTotal and Contratado are marked Obrigatorio.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Collections.Generic;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Faturamento : EntityBase, IAggregateRoot
    {
        public Convenio Convenio { get; set; }

        [Obrigatorio]
        public UsuarioClinic Contratado { get; set; }

        [Obrigatorio]
        public DateTime PeriodoInicial { get; set; }

        public DateTime PeriodoFinal { get; set; }

        [Obrigatorio]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// Starts as an empty list, so lots can be added straight away. Nothing here sets each
        /// lot's own Faturamento back-reference, and that reference is marked Obrigatorio.
        /// </summary>
        public IList<FaturamentoLote> Lotes { get; set; } = new List<FaturamentoLote>();

        public Pessoa Pessoa { get; set; }

        public TipoFaturamento TipoFaturamento { get; set; }
    }
}
