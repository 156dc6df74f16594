/*
 * ProgressServiceNordato throws this, with an empty message, when an error reply's statusCode is
 * 204.
 */
using System;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Exception
{
    public class NoContentException : System.Exception
    {
        public NoContentException(string message)
            : base(message)
        {
        }
    }
}
