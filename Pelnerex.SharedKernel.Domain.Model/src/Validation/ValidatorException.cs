/*
 * Exception that carries validation failures as a list of ValidatorError entries. Each
 * message-based constructor wraps one entry. GetStringErros hands the entries' ErrorMessage
 * values, with Environment.NewLine, to the ToString extension for a single text.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.SharedKernel.Domain.Model.Validation
{
    public class ValidatorException : Exception
    {
        public List<ValidatorError> Errors { get; }

        public ValidatorException(string message) : base(message)
        {
            Errors = new List<ValidatorError> { new(message) };
        }

        public ValidatorException(string message, object value) : base(message)
        {
            Errors = new List<ValidatorError> { new(message, value, null) };
        }

        public ValidatorException(string message, object value, string property) : base(message)
        {
            Errors = new List<ValidatorError> { new(message, value, property) };
        }

        /// <summary>
        /// ParseErros runs twice because the base call needs a static value. Both runs look through
        /// only one level of InnerException, falling back to the exception's own message.
        /// </summary>
        public ValidatorException(Exception ex) : base(ParseErros(ex))
        {
            Errors = new List<ValidatorError> { new(ParseErros(ex)) };
        }

        /// <summary>
        /// The caller's list itself is kept, not a copy, and the base message stays the default; a
        /// null list leaves Errors null.
        /// </summary>
        public ValidatorException(List<ValidatorError> errors)
        {
            Errors = errors;
        }

        private static string ParseErros(Exception ex)
        {
            return ex.InnerException?.Message ?? ex.Message;
        }

        public string GetStringErros()
        {
            return Errors.Select(x => x.ErrorMessage).ToList().ToString(System.Environment.NewLine);
        }
    }
}
