/*
 * Exam line within an AtendimentoClinica, tracking requested, authorized and executed quantities,
 * the execution date, the glosa status and an optional value. Color and StatusIntegracao both
 * refine the parent's StatusGuia by this item's QuantidadeAutorizada, using the same three cases,
 * so a change to one rule should be mirrored in the other. Once a parent is present, both read
 * AtendimentoClinica.StatusGuia.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Validacoes;
using System;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AtendimentoClinicaExame : EntidadeBase
    {
        public AtendimentoClinicaExame()
        {
            // The constructor gives the entity a fresh StatusGlosa so TemGlosa has an object to
            // inspect. TemGlosa still checks for null because the setter can replace it.
            StatusGlosa = new ObjetosValor.StatusGlosa();
        }

        /// <summary>
        /// An exam counts as executed once DataExecucao has a value, whatever QuantidadeExecutada
        /// holds.
        /// </summary>
        public bool IsExecutado()
        {
            return DataExecucao.HasValue;
        }

        public bool TemGlosa
        {
            get
            {
                return StatusGlosa != null && StatusGlosa.TemGlosa;
            }
        }

        /// <summary>
        /// With no parent, this returns the description of StatusColor.Nenhum. Unlike the other
        /// branches, that value is not lowercased.
        /// </summary>
        public string Color
        {
            get
            {
                if (AtendimentoClinica == null)
                {
                    return StatusColor.Nenhum.GetDescription();
                }

                if (this.AtendimentoClinica.StatusGuia.StatusIntegracao == Pelnerex.LorlaTec.Dominio.ObjetosValor.StatusIntegracao.Autorizado
                  || this.AtendimentoClinica.StatusGuia.StatusIntegracao == Pelnerex.LorlaTec.Dominio.ObjetosValor.StatusIntegracao.AutorizadoParcialmente)
                {
                    // In a fully or partially authorized guide, this item still shows red when its
                    // authorized quantity is zero or less, e.g. QuantidadeAutorizada 0.
                    if (QuantidadeAutorizada <= 0)
                    {
                        return StatusColor.Vermelho.GetDescription().ToLower();
                    }
                }

                // In a partially authorized guide, an item with a positive authorized quantity
                // shows green.
                if (this.AtendimentoClinica.StatusGuia.StatusIntegracao == Pelnerex.LorlaTec.Dominio.ObjetosValor.StatusIntegracao.AutorizadoParcialmente
                  && QuantidadeAutorizada > 0)
                {
                    return StatusColor.Verde.GetDescription().ToLower();
                }

                // All other cases take the guide's own colour unchanged.
                return AtendimentoClinica.StatusGuia.Color;
            }
        }

        /// <summary>
        /// This property uses the same case split as Color, expressed as a StatusIntegracao. It
        /// gives Nenhum without a parent, and Negado for an authorized guide whose
        /// QuantidadeAutorizada is at or below zero. It gives Autorizado for a positive quantity on
        /// a partially authorized guide, and otherwise the guide's own status.
        /// </summary>
        public StatusIntegracao StatusIntegracao
        {
            get
            {
                if (AtendimentoClinica == null)
                {
                    return StatusIntegracao.Nenhum;
                }

                if (this.AtendimentoClinica.StatusGuia.StatusIntegracao == Pelnerex.LorlaTec.Dominio.ObjetosValor.StatusIntegracao.Autorizado
                    || this.AtendimentoClinica.StatusGuia.StatusIntegracao == Pelnerex.LorlaTec.Dominio.ObjetosValor.StatusIntegracao.AutorizadoParcialmente)
                {
                    if (QuantidadeAutorizada <= 0)
                    {
                        return Pelnerex.LorlaTec.Dominio.ObjetosValor.StatusIntegracao.Negado;
                    }
                }

                if (this.AtendimentoClinica.StatusGuia.StatusIntegracao == Pelnerex.LorlaTec.Dominio.ObjetosValor.StatusIntegracao.AutorizadoParcialmente
                    && QuantidadeAutorizada > 0)
                {
                    return StatusIntegracao.Autorizado;
                }

                return this.AtendimentoClinica.StatusGuia.StatusIntegracao;
            }
        }

        public List<AtendimentoClinicaDespesa> Despesas { get; set; }

        [Obrigatorio]
        public AtendimentoClinica AtendimentoClinica { get; set; }

        [Obrigatorio]
        public Exame Exame { get; set; }

        [Obrigatorio]
        public decimal QuantidadeSolicitada { get; set; }

        [Obrigatorio]
        public decimal QuantidadeAutorizada { get; set; }

        [Obrigatorio]
        public decimal QuantidadeExecutada { get; set; }

        [TamanhoString(500), ExibirAuditoria, NaoSerializarOData]
        public string Especificacao { get; set; }

        public bool Cancelado { get; set; }

        public DateTime? DataExecucao { get; set; }

        public ObjetosValor.StatusGlosa StatusGlosa { get; set; }

        public decimal? Valor { get; set; }
    }
}
