/*
 * Terms-of-use acceptance value object with a 500-character limit on Dados.
 */
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;

namespace Pelnerex.SharedKernel.Domain.Model.ValueObjects
{
    public class TermoUso : ValueObject<TermoUso>
    {
        public TermoUso()
        {
        }

        public TermoUso(bool aceite, string dados)
        {
            Aceite = aceite;
            // Stamped with the local time even when aceite is false; the parameterless constructor
            // leaves DataAceite null.
            DataAceite = DateTime.Now;
            Dados = dados;
        }

        public bool Aceite { get; set; }
        public DateTime? DataAceite { get; set; }
        [TamanhoString(500)]
        public string Dados { get; set; }        
    }
}
