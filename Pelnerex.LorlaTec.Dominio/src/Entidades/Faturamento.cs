using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using System.Collections.Generic;
using System;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define um faturamento
    /// </summary>
    public class Faturamento : EntidadeBase, IAggregateRoot
    {
        /// <summary>
        /// Starts with an empty batch list, but TamanhoLista(1) still requires at least one batch
        /// before the billing run is valid.
        /// </summary>
        public Faturamento()
        {
            Lotes = new List<FaturamentoLote>();
        }

        /// <summary>
        /// Records when the run was generated using local server time. ValorTotal is not set here
        /// and stays 0 until it is filled in.
        /// </summary>
        public Faturamento(Convenio convenio, UsuarioMed contratado, DateTime periodoInicio, DateTime periodoFim, Pessoa pessoa)
        {
            DataFaturamento = DateTime.Now;
            Convenio = convenio;
            Contratado = contratado;
            PeriodoInicial = periodoInicio;
            PeriodoFinal = periodoFim;
            Lotes = new List<FaturamentoLote>();
            Pessoa = pessoa;
        }

        /// <summary>
        /// Adds a batch number to this run, creating the list if needed, and returns the new batch
        /// so the caller can adjust it. Duplicate numbers are not checked.
        /// </summary>
        public FaturamentoLote AddLote(string numeroLote)
        {
            if (Lotes == null)
                Lotes = new List<FaturamentoLote>();

            var lote = new FaturamentoLote
            {
                NumeroLote = numeroLote,
                Faturamento = this
            };

            Lotes.Add(lote);
            return lote;
        }

        /// <summary>
        /// Data de geração deste faturamento
        /// </summary>
        [Obrigatorio]
        public virtual DateTime DataFaturamento { get; set; }

        /// <summary>
        /// Convênio para Faturamento
        /// </summary>
        [Obrigatorio]
        public virtual Convenio Convenio { get; set; }

        /// <summary>
        /// Cotratado para faturamento
        /// </summary>
        [Obrigatorio]
        public virtual UsuarioMed Contratado { get; set; }

        /// <summary>
        /// Data inicial do período de faturamento
        /// </summary>
        [Obrigatorio]
        public virtual DateTime PeriodoInicial { get; set; }

        /// <summary>
        /// Data final do período de faturamento
        /// </summary>
        public virtual DateTime PeriodoFinal { get; set; }

        /// <summary>
        /// Valor total faturado
        /// </summary>
        [Obrigatorio]
        public virtual decimal ValorTotal { get; set; }

        /// <summary>
        /// Lotes que compõe o faturamento
        /// </summary>
        [TamanhoLista(1)]
        [NaoSerializarOData]
        public virtual IList<FaturamentoLote> Lotes { get; set; }

        /// <summary>
        /// Person linked to this billing run. It is optional.
        /// </summary>
        public virtual Pessoa Pessoa { get; set; }
    }
}
