/*
 * An aggregate root pricing a Procedimento under a Convenio with a decimal Valor for the period
 * from DataInicio to DataFim, all tagged Obrigatorio.
 */
using System;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class ValoracaoProcedimento : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public ValoracaoProcedimento()
        {
        }

        [Obrigatorio]
        public Procedimento Procedimento { get; set; }

        [Obrigatorio]
        public Convenio Convenio { get; set; }

        [Obrigatorio]
        public decimal Valor { get; set; }

        [Obrigatorio]
        public DateTime DataInicio { get; set; }

        [Obrigatorio]
        public DateTime DataFim { get; set; }
    }
}
