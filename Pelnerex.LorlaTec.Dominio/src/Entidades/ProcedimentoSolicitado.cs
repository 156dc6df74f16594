/*
 * Procedure requested on a GuiaSpSadt, tracking requested, authorized and executed quantities and
 * the glosa status. The availability checks work from QuantidadeAutorizada minus
 * QuantidadeExecutada. Colour, integration status and glosa checks are handed to AnmedUtil with
 * the guide's id and status. Assigning DataUltimaExecucao also recomputes DiasUltimaExecucao
 * against the current clock.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class ProcedimentoSolicitado : EntidadeBase
    {
        public ProcedimentoSolicitado()
        {
            StatusGlosa = new ObjetosValor.StatusGlosa();
        }

        public bool ExisteQuantidadeParaExecucao()
        {
            // This check needs GuiaSpSadt and its StatusGuia to be set. It is true only while the
            // guide is active and execution is below authorization, e.g. 2 of 3 executed.
            return GuiaSpSadt.StatusGuia.Ativa && QuantidadeExecutada < QuantidadeAutorizada;
        }

        /// <summary>
        /// The requested amount is compared against the remaining quantity. For example, authorized
        /// 5 and executed 3 leaves 2, so 2 passes and 3 fails. Unlike ExisteQuantidadeParaExecucao,
        /// the guide's status plays no part here.
        /// </summary>
        public bool ValidaQuantidadeParaExecucao(int quantidadeExecucao)
        {
            decimal quantidadeDisponivel = QuantidadeDisponivelParaExecucao();

            return quantidadeExecucao <= quantidadeDisponivel;
        }

        public decimal QuantidadeDisponivelParaExecucao()
        {
            // The result is negative when more was executed than authorized.
            return QuantidadeAutorizada - QuantidadeExecutada;
        }

        public bool TemGlosa
        {
            get
            {
                return AnmedUtil.TemGlosa(StatusGlosa);
            }
        }

        public string Color
        {
            get
            {
                // Null-conditional access passes a null id and status to AnmedUtil when no guide
                // is attached.
                return AnmedUtil.GetColor(GuiaSpSadt?.Id, GuiaSpSadt?.StatusGuia, QuantidadeAutorizada);
            }
        }

        public ObjetosValor.StatusIntegracao StatusIntegracao
        {
            get
            {
                return AnmedUtil.GetStatusIntegracao(GuiaSpSadt?.Id, GuiaSpSadt?.StatusGuia, QuantidadeAutorizada);
            }
        }

        private DateTime? _dataUltimaExecucao;

        /// <summary>
        /// This method only updates DiasUltimaExecucao. The stored date changes only through the
        /// DataUltimaExecucao setter.
        /// </summary>
        public void SetDataUltimaExecucao(DateTime? dataUltimaExecucao)
        {
            // It counts whole days from the given date to now, truncated by TimeSpan.Days. For
            // example, 2 days 20 hours gives 2, and a null date gives null. A date in the future
            // gives zero or a negative count.
            DiasUltimaExecucao = dataUltimaExecucao != null ? (int?)((DateTime.Now) - dataUltimaExecucao)?.Days : null;
        }

        public GuiaSpSadt GuiaSpSadt { get; set; }

        [ExibirAuditoria]
        public Procedimento Procedimento { get; set; }

        public decimal QuantidadeSolicitada { get; set; }

        [Obrigatorio]
        public decimal QuantidadeAutorizada { get; set; }

        [Obrigatorio]
        public decimal QuantidadeExecutada { get; set; }

        [Obrigatorio]
        public int ItemSequencialGuiaSpSadt { get; set; }

        public ObjetosValor.StatusGlosa StatusGlosa { get; set; }

        public ObjetosValor.TipoDespesa? TipoDespesa { get; set; }

        [NaoSerializarOData]
        public AtendimentoClinicaExame AtendimentoClinicaExame { get; set; }

        [NaoSerializarOData]
        public AtendimentoClinicaDespesa AtendimentoClinicaDespesa { get; set; }

        public DateTime? DataUltimaExecucao
        {
            get { return _dataUltimaExecucao; }
            set
            {
                _dataUltimaExecucao = value;
                // Keeps DiasUltimaExecucao in line with each new value of the date.
                SetDataUltimaExecucao(value);
            }
        }

        /// <summary>
        /// This property has its own public setter. The next assignment to DataUltimaExecucao
        /// overwrites it.
        /// </summary>
        public int? DiasUltimaExecucao { get; set; }

    }
}
