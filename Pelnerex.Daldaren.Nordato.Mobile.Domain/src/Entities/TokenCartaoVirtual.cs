/*
 * Pairs a Token with a Beneficiario and Nome plus a non-nullable Validadetoken DateTime. It
 * carries no XML attributes.
 */
using System;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    public class TokenCartaoVirtual
    {
        public string Token { get; set; }
        public string Beneficiario { get; set; }
        public string Nome { get; set; }
        public DateTime Validadetoken { get; set; }
    }
}
