/*
 * Represents one procedure requested on a GuiaInternacao. It derives a display color and
 * integration status for each item from the guide's StatusGuia and the item's authorized quantity.
 * Color and StatusIntegracao apply the same cases in the same order, so a change to one needs the
 * matching change in the other.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Validacoes;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class ProcedimentoSolicitadoInternacao : EntidadeBase
    {
        public ProcedimentoSolicitadoInternacao()
        {
            StatusGlosa = new StatusGlosa();
        }

        /// <summary>
        /// Null-safe: returns false when StatusGlosa is null, although the constructor starts it
        /// with a new instance.
        /// </summary>
        public bool TemGlosa => StatusGlosa != null && StatusGlosa.TemGlosa;

        public string Color
        {
            get
            {
                // Without a guide, the Nenhum description is returned as is, unlike the Vermelho
                // and Verde branches, which lowercase theirs.
                if (GuiaInternacao == null)
                    return StatusColor.Nenhum.GetDescription();

                // When the guide is Autorizado or AutorizadoParcialmente, an item whose
                // QuantidadeAutorizada is zero or negative is still shown in red.
                if (GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.Autorizado ||
                    GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente)
                {
                    if (QuantidadeAutorizada <= 0)
                        return StatusColor.Vermelho.GetDescription().ToLower();
                }

                if (GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente && QuantidadeAutorizada > 0)
                    return StatusColor.Verde.GetDescription().ToLower();

                return GuiaInternacao.StatusGuia.Color;
            }
        }

        public StatusIntegracao StatusIntegracao
        {
            get
            {
                if (GuiaInternacao == null)
                    return StatusIntegracao.Nenhum;

                // Same cases as Color. With the guide AutorizadoParcialmente, an item with
                // QuantidadeAutorizada 0 reports Negado and one with 2 reports Autorizado. Any
                // other guide status is passed through unchanged.
                if (GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.Autorizado ||
                    GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente)
                {
                    if (QuantidadeAutorizada <= 0)
                        return StatusIntegracao.Negado;
                }

                if (GuiaInternacao.StatusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente && QuantidadeAutorizada > 0)
                    return StatusIntegracao.Autorizado;

                return GuiaInternacao.StatusGuia.StatusIntegracao;
            }
        }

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
    }
}
