/*
 * Describes one surgery for display as public fields rather than properties. The full constructor
 * fills every field except Status. Status keeps its default enum value until it is assigned
 * directly, and the empty constructor leaves every field at its default.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class CirurgiaViewModel
    {
        public CirurgiaViewModel() 
        {

        }

        public CirurgiaViewModel(long id, string profissional, string paciente, string sala, DateTime inicio, DateTime fim)
        {
            Id = id;
            Profissional = profissional;
            Paciente = paciente;
            Sala = sala;
            Inicio = inicio;
            Fim = fim;
        }

        public long Id;
        public StatusCirurgia Status;
        public string Profissional;
        public string Paciente;
        public string Sala;
        public DateTime Inicio;
        public DateTime Fim;
    }
}
