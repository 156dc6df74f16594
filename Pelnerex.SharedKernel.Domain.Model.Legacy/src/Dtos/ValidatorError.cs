/*
 * Carries one validation failure as a message, with an optional offending value and property name.
 * The constructors fill any subset of these, and ToString yields only the message.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class ValidatorError
    {
        public string ErrorMessage { get; set; }

        public string Property { get; set; }

        public object Value { get; set; }

        public ValidatorError()
        {
        }

        public ValidatorError(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public ValidatorError(string errorMessage, object value, string property = null)
        {
            ErrorMessage = errorMessage;
            Value = value;
            Property = property;
        }

        public ValidatorError(Exception ex)
        {
            // Only the exception's message is copied; Property and Value stay null.
            ErrorMessage = ex.Message;
        }

        public override string ToString()
        {
            return ErrorMessage;
        }
    }
}
