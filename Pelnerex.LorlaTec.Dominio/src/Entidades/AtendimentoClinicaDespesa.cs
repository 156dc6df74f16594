/*
 * Domain entity for one Despesa line on an AtendimentoClinica, carrying quantity, unit and total
 * values, a cancellation flag, an extra flag and an execution timestamp.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio;
using Fenbetec.Dominio.Validacoes;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AtendimentoClinicaDespesa : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public AtendimentoClinicaDespesa() : base()
        {
            // At construction both properties still hold their defaults (null and false), so
            // DataExecucao is always stamped with the local current time here.
            if (!DataExecucao.HasValue && !Cancelado)
            {
                DataExecucao = DateTime.Now;
            }
        }

        [Obrigatorio]
        public AtendimentoClinica AtendimentoClinica { get; set; }

        [Obrigatorio]
        public Despesa Despesa { get; set; }

        [Obrigatorio]
        public decimal Quantidade { get; set; }

        public bool Cancelado { get; set; }

        public DateTime? DataExecucao { get; set; }

        public bool Extra { get; set; }

        [Obrigatorio]
        public decimal ValorUnitario { get; set; }

        [Obrigatorio]
        public decimal ValorTotal { get; set; }
    }
}
