/*
 * Collects errors: the result is valid exactly while the list, which starts empty, holds none;
 * AddError appends one per call.
 */
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class ValidatorResult
    {
        public List<ValidatorError> Errors { get; set; } = new List<ValidatorError>();

        public bool IsValid => Errors.Count == 0;

        public void AddError(string message, object value = null, string property = null)
        {
            Errors.Add(new ValidatorError(message, value, property));
        }
    }
}
