/*
 * Holds a virtual card: an access token with its expiry date, the card number and a name, all set
 * in the constructor and left settable afterwards.
 */
using System;

namespace Pelnerex.Daldaren.Domain.Model.Entities
{
    public class CartaoVirtual
    {
        public CartaoVirtual(string token, DateTime validadeToken, string numeroCartao, string nome)
        {
            Token = token;
            ValidadeToken = validadeToken;
            Numero = numeroCartao;
            Nome = nome;
        }

        public string Token { get; set; }

        public DateTime ValidadeToken { get; set; }

        public string Numero { get; set; }

        public string Nome { get; set; }
    }
}
