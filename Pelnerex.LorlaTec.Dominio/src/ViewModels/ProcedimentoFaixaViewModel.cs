/*
 * Lists the procedures for one contracted provider id.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class ProcedimentoFaixaViewModel
    {
        public long ContratadoId { get; set; }
        public IList<Procedimento> Procedimentos { get; set; }
    }
}
