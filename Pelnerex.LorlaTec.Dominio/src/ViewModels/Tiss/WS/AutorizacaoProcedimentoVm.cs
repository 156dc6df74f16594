/*
 * Holds the outcome of a procedure authorization: status, optional StatusGlosa, operator guide
 * number, dates, authorized procedures, and the sent and received XML. TemGlosa is true whenever
 * StatusGlosa is non-null.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS
{
    public class AutorizacaoProcedimentoVm
    {
        public AutorizacaoProcedimentoVm()
        {
            // Defaults to Negado, so a reply that never sets the status reads as denied.
            StatusSolicitacao = StatusSolicitacao.Negado;
            StatusGlosa = null;
            NumeroGuiaOperadora = null;
            DataAutorizacao = null;
            DataValidade = null;
            // Starts as an empty list rather than null so callers can add items directly.
            ProcedimentosAutorizados = new List<ProcedimentoAutorizadoVm>();
        }
        public StatusSolicitacao StatusSolicitacao { get; set; }
        public StatusGlosa StatusGlosa { get; set; }
        public string NumeroGuiaOperadora { get; set; }
        public DateTime? DataAutorizacao { get; set; }
        public DateTime? DataValidade { get; set; }
        public List<ProcedimentoAutorizadoVm> ProcedimentosAutorizados { get; set; }
        public string XmlEnvio { get; set; }
        public string XmlRetorno { get; set; }
        public bool TemGlosa()
        {
            return StatusGlosa != null;
        }
    }
}
