/*
 * One day of a UsuarioMedAgenda, holding the weekday, an Index, and start and end times stored as
 * DateTime. The agenda reads only the time-of-day part of those times.
 */
using System;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class UsuarioMedAgendaDia : EntidadeBase
    {
        public UsuarioMedAgendaDia(){ }

        public int Index { get; set; }
        [NaoSerializarOData]
        public UsuarioMedAgenda UsuarioMedAgenda { get; set; }

        [Obrigatorio]
        public DiaSemana DiaSemana { get; set; }

        [Obrigatorio]
        public DateTime HoraInicial { get; set; }

        [Obrigatorio]
        public DateTime HoraFinal { get; set; }
    }
}
