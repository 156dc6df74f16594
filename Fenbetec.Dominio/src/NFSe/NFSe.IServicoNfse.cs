/*
 * Service for batches of service invoices: send a batch, check its status, fetch it, or cancel one
 * item. Each call returns a success flag, with a Mensagens list of strings alongside.
 */
using System.Collections.Generic;

namespace Fenbetec.Dominio.NFSe
{
    public interface IServicoNfse
    {
        IList<string> Mensagens { get; set; }

        bool RecepcionarLoteRps(LoteNfsViewModel loteNfsViewModel);

        bool ConsultarSituacaoLoteRps(LoteNfsViewModel loteNfsViewModel);

        bool ConsultarLoteRps(LoteNfsViewModel loteNfsViewModel);

        bool CancelarNfse(LoteNfsRpsViewModel rps);
    }
}
