/*
 * A general statistics row with its fields grouped in regions: beneficiaries by convênio, sex and
 * type; exams; appointment status counts; stock; and purchase orders.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class EstatisticaViewModel
    {
        #region Beneficiario

        public string NomeConvenio { get; set; }

        public int QuantidadeConvenio { get; set; }

        public string SexoBeneficiario { get; set; }

        public int QuantidadeSexo { get; set; }

        public string TipoBeneficiario { get; set; }

        public int QuantidadeTipoBeneficiario { get; set; }

        #endregion

        #region Exames
        public string DescricaoExame { get; set; }

        public string DuantidadeExame { get; set; }

        /// <summary>
        /// The setter is internal, so only code in this assembly can assign it.
        /// </summary>
        public int QuantidadeExame { get; internal set; }
        #endregion

        #region   Atendimento

        /// <summary>
        /// Nullable, so a row can carry no appointment status.
        /// </summary>
        public StatusAgendamento? StatusAgendamento { get; set; }
        public int QuantidadeStatusAgendamento { get; set; }

        #endregion


        #region Estoque 
        public string DespesaDescricao { get; set; }

        public decimal EstoqueQuantidadeAtual { get; set; }

        public string EstoqueDescricao { get; set; }
        #endregion

        #region PedidoCompra

        public string PedidoCompraMaterial { get; set; }

        public DateTime PedidoCompraDataEntrega { get; set; }

        public decimal PedidoCompraQuantidade { get; set; }

        #endregion
    }
}
