/*
 * Tracks one requested item of a GuiaSpSadt with its Procedimento, its requested, authorized and
 * executed quantities, and a StatusGlosa. The quantity methods compare QuantidadeExecutada with
 * QuantidadeAutorizada. Color and StatusIntegracao refine the guide's StatusGuia for this item,
 * using the same branch order. Setting DataUltimaExecucao also fills DiasUltimaExecucao.
 */
using System;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class ProcedimentoSolicitado : EntityBase
    {
        public GuiaSpSadt GuiaSpSadt { get; set; }
        public Procedimento Procedimento { get; set; }
        public decimal QuantidadeSolicitada { get; set; }
        [Obrigatorio]
        public decimal QuantidadeAutorizada { get; set; }
        [Obrigatorio]
        public decimal QuantidadeExecutada { get; set; }
        [Obrigatorio]
        public int ItemSequencialGuiaSpSadt { get; set; }
        public StatusGlosa StatusGlosa { get; set; }
        public TipoDespesa? TipoDespesa { get; set; }
        public AtendimentoExame AtendimentoExame { get; set; }
        public AtendimentoDespesa AtendimentoDespesa { get; set; }
        private DateTime? _dataUltimaExecucao;
        public DateTime? DataUltimaExecucao
        {
            get
            {
                return _dataUltimaExecucao;
            }
            set
            {
                // The field is written first, then SetDataUltimaExecucao counts days from this
                // moment. DiasUltimaExecucao therefore does not advance later on its own.
                _dataUltimaExecucao = value;
                SetDataUltimaExecucao(value);
            }
        }

        public int? DiasUltimaExecucao { get; set; }

        public ProcedimentoSolicitado()
        {
            this.StatusGlosa = new StatusGlosa();
        }

        /// <summary>
        /// Needs GuiaSpSadt and its StatusGuia to be set, since both are dereferenced. Returns true
        /// only while StatusGuia.Ativa holds and fewer units were executed than authorized.
        /// </summary>
        public bool ExisteQuantidadeParaExecucao()
        {
            return this.GuiaSpSadt.StatusGuia.Ativa && this.QuantidadeExecutada < this.QuantidadeAutorizada;
        }

        /// <summary>
        /// Compares against authorized minus executed: with 5 authorized and 3 executed, 2 passes
        /// and 3 fails. The guide's status is not checked here, and negative requests are not
        /// rejected.
        /// </summary>
        public bool ValidaQuantidadeParaExecucao(int quantidadeExecucao)
        {
            decimal quantidadeDisponivel = this.QuantidadeDisponivelParaExecucao();
            return quantidadeExecucao <= quantidadeDisponivel;
        }

        public decimal QuantidadeDisponivelParaExecucao()
        {
            return this.QuantidadeAutorizada - this.QuantidadeExecutada;
        }

        public bool TemGlosa
        {
            get
            {
                return this.StatusGlosa != null && this.StatusGlosa.TemGlosa;
            }
        }

        /// <summary>
        /// Branches run in order. Without a guide it returns Nenhum's description as is, with no
        /// lowercasing. An authorized or partially authorized guide with QuantidadeAutorizada ≤ 0
        /// gives Vermelho's description in lowercase. A partially authorized guide with units gives
        /// Verde's in lowercase. Anything else takes the guide's own Color.
        /// </summary>
        public string Color
        {
            get
            {
                if (this.GuiaSpSadt == null)
                {
                    return StatusColor.Nenhum.GetDescription();
                }

                if (
                    (this.GuiaSpSadt.StatusGuia.StatusIntegracao == StatusIntegracao.Autorizado ||
                    this.GuiaSpSadt.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente) &&
                    this.QuantidadeAutorizada <= 0
                )
                {
                    return StatusColor.Vermelho.GetDescription().ToLower();
                }

                if (this.GuiaSpSadt.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente && this.QuantidadeAutorizada > 0)
                {
                    return StatusColor.Verde.GetDescription().ToLower();
                }

                return this.GuiaSpSadt.StatusGuia.Color;
            }

        }

        /// <summary>
        /// Mirrors Color's branches. A guide that is AutorizadoParcialmente with 0 authorized units
        /// reports Negado for this item, and with 2 units it reports Autorizado.
        /// </summary>
        public StatusIntegracao StatusIntegracao
        {
            get
            {
                if (this.GuiaSpSadt == null)
                {
                    return StatusIntegracao.Nenhum;
                }

                if (
                    (this.GuiaSpSadt.StatusGuia.StatusIntegracao == StatusIntegracao.Autorizado ||
                    this.GuiaSpSadt.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente) &&
                    this.QuantidadeAutorizada <= 0
                )
                {
                    return StatusIntegracao.Negado;
                }

                if (this.GuiaSpSadt.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente && this.QuantidadeAutorizada > 0)
                {
                    return StatusIntegracao.Autorizado;
                }

                return this.GuiaSpSadt.StatusGuia.StatusIntegracao;
            }

        }

        /// <summary>
        /// Counts whole days between now and the given date, truncated by TimeSpan.Days. A date 10
        /// days and 5 hours ago gives 10, a future date gives a negative count, and null gives
        /// null.
        /// </summary>
        public void SetDataUltimaExecucao(DateTime? dataUltimaExecucao)
        {
            DateTime dataAtual = DateTime.Now;
            this.DiasUltimaExecucao = dataUltimaExecucao == null ? null : (int?)(dataAtual - dataUltimaExecucao)?.Days;
        }

    }
}
