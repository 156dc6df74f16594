/*
 * A flat view of one exam on a clinic visit. It holds the exam, the requested quantity, and an
 * execution date and value that stay null until assigned.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class AtendimentoClinicaExameVm
    {
        public long Id { get; set; }
        public Exame Exame { get; set; }
        public decimal QuantidadeSolicitada { get; set; }
        public DateTime? DataExecucao { get; set; }
        public decimal? Valor { get; set; }
    }
}
