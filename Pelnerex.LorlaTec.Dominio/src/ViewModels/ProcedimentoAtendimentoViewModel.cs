/*
 * State of one procedure within a visit. It combines the requested, authorized and executed
 * quantities with the linked SpSadt guide, integration status, color and glosa status. The
 * constructor sets the status to Nenhum, all three quantities to zero and StatusGlosa to a new
 * instance. Color, Procedimento, GuiaSpSadt and DataUltimaExecucao are left unset.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class ProcedimentoAtendimentoViewModel
    {
        public ProcedimentoAtendimentoViewModel()
        {
            StatusIntegracao = StatusIntegracao.Nenhum;
            StatusGlosa = new StatusGlosa();
            AutoGerado = false;
            QuantidadeSolicitada = 0;
            QuantidadeAutorizada = 0;
            QuantidadeExecutada = 0;
            NumeroGuiaOperadora = null;
            ProcedimentoSolicitadoId = null;
        }

        public Procedimento Procedimento { get; set; }

        public bool AutoGerado { get; set; }

        public decimal QuantidadeSolicitada { get; set; }

        public decimal QuantidadeAutorizada { get; set; }

        public decimal QuantidadeExecutada { get; set; }

        public string NumeroGuiaOperadora { get; set; }

        public long? ProcedimentoSolicitadoId { get; set; }

        public GuiaSpSadt GuiaSpSadt { get; set; }

        public StatusIntegracao StatusIntegracao { get; set; }
        /// <summary>
        /// Not set by the constructor, so it is null until assigned.
        /// </summary>
        public string Color { get; set; }
        public StatusGlosa StatusGlosa { get; set; }
        public DateTime? DataUltimaExecucao { get; set; }

        /// <summary>
        /// A StatusGlosa later set to null reads as no glosa instead of throwing.
        /// </summary>
        public bool TemGlosa => StatusGlosa != null && StatusGlosa.TemGlosa;
    }

}
