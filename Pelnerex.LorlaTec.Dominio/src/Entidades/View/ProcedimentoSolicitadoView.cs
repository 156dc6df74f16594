/*
 * View entity for a procedure line requested on a guide, with requested, authorized and executed
 * quantities, the line's sequence on the guide, its glosa status and the last execution date and
 * days since it.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class ProcedimentoSolicitadoView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public GuiaSpSadtView GuiaSpSadt { get; set; }
        public ProcedimentoView Procedimento { get; set; }
        public decimal QuantidadeSolicitada { get; set; }
        public decimal QuantidadeAutorizada { get; set; }
        public decimal QuantidadeExecutada { get; set; }
        public int ItemSequencialGuiaSpSadt { get; set; }
        public StatusGlosa StatusGlosa { get; set; }

        public DateTime? DataUltimaExecucao { get; set; }
        public int? DiasUltimaExecucao { get; set; }

        /// <summary>
        /// Recomputed on every read by AnmedUtil from the current StatusGlosa.
        /// </summary>
        public bool TemGlosa {  get { return AnmedUtil.TemGlosa(StatusGlosa); } }

        /// <summary>
        /// Both Color and StatusIntegracao are recomputed on every read; when GuiaSpSadt is null,
        /// the guide id and status arguments are passed as null.
        /// </summary>
        public string Color { get { return AnmedUtil.GetColor(GuiaSpSadt?.Id, GuiaSpSadt?.StatusGuia, QuantidadeAutorizada); } }
        public StatusIntegracao StatusIntegracao { get { return AnmedUtil.GetStatusIntegracao(GuiaSpSadt?.Id, GuiaSpSadt?.StatusGuia, QuantidadeAutorizada); } }
    }
}
