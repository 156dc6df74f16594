/*
 * Carries the errorMessage that ProgressServiceNordato reads from a service error reply.
 */
using System;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Exception
{
    public class BusinessException : System.Exception
    {
        public BusinessException(string message)
            : base(message)
        {
        }
    }
}
