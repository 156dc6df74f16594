/*
 * A request to extend an inpatient guide, given by id, with the number of extra daily stays asked
 * for and the procedures requested.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class SolicitacaoProrrogacaoInternacaoViewModel
    {
        public long GuiaInternacaoId { get; set; }
        public int QuantidadeDiariaSolicitada { get; set; }
        public List<ProcedimentoSolicitadoInternacao> Procedimentos { get; set; }
    }
}
