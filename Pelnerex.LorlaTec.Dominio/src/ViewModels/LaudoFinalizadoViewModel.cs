/*
 * Names a finished report by id and lists its LaudoResponsavel entries.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class LaudoFinalizadoViewModel
    {
        public long Id { get; set; }
        public IList<LaudoResponsavel> Responsaveis { get; set; }
    }
}
