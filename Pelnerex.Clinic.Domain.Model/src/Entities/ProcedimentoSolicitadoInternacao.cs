/*
 * Tracks one requested item of a GuiaInternacao with its Procedimento, requested and authorized
 * quantities, sequence number, StatusGlosa and optional TipoDespesa. TemGlosa, Color and
 * StatusIntegracao follow the same rules as ProcedimentoSolicitado, but read from GuiaInternacao's
 * StatusGuia. There is no executed quantity here.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class ProcedimentoSolicitadoInternacao : EntityBase
    {
        public GuiaInternacao GuiaInternacao { get; set; }
        [Obrigatorio]
        public Procedimento Procedimento { get; set; }
        [Obrigatorio]
        public decimal QuantidadeSolicitada { get; set; }
        [Obrigatorio]
        public decimal QuantidadeAutorizada { get; set; }
        [Obrigatorio]
        public int ItemSequencialGuiaInternacao { get; set; }
        public StatusGlosa StatusGlosa { get; set; }
        public TipoDespesa? TipoDespesa { get; set; }

        /// <summary>
        /// A StatusGlosa instance is created up front, and TemGlosa still guards against a caller
        /// later setting it to null.
        /// </summary>
        public ProcedimentoSolicitadoInternacao()
        {
            this.StatusGlosa = new StatusGlosa();
        }

        public bool TemGlosa
        {
            get
            {
                return this.StatusGlosa != null && this.StatusGlosa.TemGlosa;
            }
        }

        /// <summary>
        /// Without a guide it returns Nenhum's description unchanged. Otherwise an authorized or
        /// partially authorized guide with QuantidadeAutorizada ≤ 0 yields Vermelho's description
        /// in lowercase, a partially authorized one with units yields Verde's in lowercase, and
        /// every other case takes StatusGuia.Color.
        /// </summary>
        public string Color
        {
            get
            {
                if (this.GuiaInternacao == null)
                {
                    return StatusColor.Nenhum.GetDescription();
                }

                if (
                    (this.GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.Autorizado ||
                    this.GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente) &&
                    this.QuantidadeAutorizada <= 0
                )
                {
                    return StatusColor.Vermelho.GetDescription().ToLower();
                }

                if (this.GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente && this.QuantidadeAutorizada > 0)
                {
                    return StatusColor.Verde.GetDescription().ToLower();
                }

                return this.GuiaInternacao.StatusGuia.Color;
            }

        }

        /// <summary>
        /// Uses the same branch order as Color, so the two stay consistent. An Autorizado guide
        /// with 0 authorized units reports Negado, an AutorizadoParcialmente guide with 3 units
        /// reports Autorizado, and any other status passes through.
        /// </summary>
        public StatusIntegracao StatusIntegracao
        {
            get
            {
                if (this.GuiaInternacao == null)
                {
                    return StatusIntegracao.Nenhum;
                }

                if (
                    (this.GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.Autorizado ||
                    this.GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente) &&
                    this.QuantidadeAutorizada <= 0
                )
                {
                    return StatusIntegracao.Negado;
                }

                if (this.GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente && this.QuantidadeAutorizada > 0)
                {
                    return StatusIntegracao.Autorizado;
                }

                return this.GuiaInternacao.StatusGuia.StatusIntegracao;
            }

        }
    }
}
