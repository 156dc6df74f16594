/*
 * The next surgery in a room: room, professional, start and end, time in the room, and whether it
 * is in progress. The copy constructor copies all six properties. Sala and Profissional are
 * references, so the copy and the source share those objects, and passing null throws.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class ProximaCirurgiaViewModel
    {
        public ProximaCirurgiaViewModel() { }
        public ProximaCirurgiaViewModel(ProximaCirurgiaViewModel proximaCirurgia)
        {
            Sala = proximaCirurgia.Sala;
            Profissional = proximaCirurgia.Profissional;
            DataFim = proximaCirurgia.DataFim;
            DataInicio = proximaCirurgia.DataInicio;
            TempoSala = proximaCirurgia.TempoSala;
            EmAndamento = proximaCirurgia.EmAndamento;
        }

        public SalaCirurgica Sala { get; set; }
        public UsuarioMed Profissional { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public int TempoSala { get; set; }
        public bool EmAndamento { get; set; }
    }
}
