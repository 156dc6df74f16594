/*
 * Pairs one weekday with a selection flag and maps that weekday to a short-name translation key,
 * so a view can render a checkbox list of days without knowing the keys.
 */
using System;
using Pelnerex.Clinic.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class DiasSemanaDto
    {
        /// <summary>
        /// Parameterless form leaves Dia at the enum default; reading Translate still works if that
        /// default is one of the seven cases below.
        /// </summary>
        public DiasSemanaDto()
        { }

        public DiasSemanaDto(DiaSemana dia)
        {
            Dia = dia;
        }

        public DiaSemana Dia { get; set; }
        public bool IsSelected { get; set; }

        /// <summary>
        /// Computed on each read: for example Dia = DiaSemana.Terca yields
        /// "entities.diaSemana.tercaCurto". Any value outside the seven named days, such as a cast
        /// integer, throws ArgumentOutOfRangeException instead of returning a blank key.
        /// </summary>
        public string Translate
        {
            get
            {
                switch (Dia)
                {
                    case DiaSemana.Domingo:
                        return "entities.diaSemana.domingoCurto";
                    case DiaSemana.Segunda:
                        return "entities.diaSemana.segundaCurto";
                    case DiaSemana.Terca:
                        return "entities.diaSemana.tercaCurto";
                    case DiaSemana.Quarta:
                        return "entities.diaSemana.quartaCurto";
                    case DiaSemana.Quinta:
                        return "entities.diaSemana.quintaCurto";
                    case DiaSemana.Sexta:
                        return "entities.diaSemana.sextaCurto";
                    case DiaSemana.Sabado:
                        return "entities.diaSemana.sabadoCurto";
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
