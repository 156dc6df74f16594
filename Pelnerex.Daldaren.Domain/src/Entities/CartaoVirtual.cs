/*
 * Holds the result of a virtual card token check: either a token, its validity date, a card number
 * and a name with Ok true, or only an error message with Ok false.
 */
using System;

namespace Pelnerex.Daldaren.Domain.Entities
{
    public class CartaoVirtual
    {
        public CartaoVirtual(string token, DateTime validadeToken, string numeroCartao, string nome)
        {
            Token = token;
            ValidadeToken = validadeToken;
            Numero = numeroCartao;
            Nome = nome;
            Ok = true;
            Message = string.Empty;
        }

        /// <summary>
        /// Leaves Token, Numero and Nome null and ValidadeToken at its default.
        /// </summary>
        public CartaoVirtual(string messageError)
        {
            Ok = false;
            Message = messageError;
        }

        public string Token { get; set; }
        public DateTime ValidadeToken { get; set; }
        public string Numero { get; set; }
        public string Nome { get; set; }
        public bool Ok { get; set; }
        public string Message { get; set; }
    }
}
