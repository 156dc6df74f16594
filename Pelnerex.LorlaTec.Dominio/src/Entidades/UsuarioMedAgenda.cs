/*
 * A named schedule of a UsuarioMed, made of weekday entries in Dias, with a time interval and
 * flags for online booking and deactivation. HoraInicial and HoraFinal summarise the day entries
 * as the earliest start and the latest end across all days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class UsuarioMedAgenda : EntidadeBase, IAggregateRoot
    {
        public UsuarioMedAgenda()
        {
            // Dias starts as an empty list so the computed hour properties can read Dias.Count.
            // Those properties expect Dias never to be null.
            Dias = new List<UsuarioMedAgendaDia>();
        }

        /// <summary>
        /// Only the time of day of each DateTime counts. For example, days of 08:00–12:00 and
        /// 13:00–18:00 give 08:00, and an agenda with no days gives null.
        /// </summary>
        public TimeSpan? HoraInicial => Dias.Count > 0
            ? (TimeSpan?)Dias.Min(x => x.HoraInicial.TimeOfDay)
            : null;

        /// <summary>
        /// The same example gives 18:00. The start and end are taken independently, so they can
        /// come from different days.
        /// </summary>
        public TimeSpan? HoraFinal => Dias.Count > 0
            ? (TimeSpan?)Dias.Max(x => x.HoraFinal.TimeOfDay)
            : null;

        [Obrigatorio]
        public UsuarioMed UsuarioMed { get; set; }
        [Obrigatorio]
        [TamanhoString(250), ExibirAuditoria]
        public string Nome { get; set; }

        [Obrigatorio]
        public IntervaloTempo IntervaloTempo { get; set; }
        public bool AgendaOnline { get; set; }

        [NaoSerializarOData]
        public IList<UsuarioMedAgendaDia> Dias { get; set; }
        public bool Desativada { get; set; }
    }

}
