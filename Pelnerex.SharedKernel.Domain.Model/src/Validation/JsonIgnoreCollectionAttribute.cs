/*
 * Validation attribute whose IsValid returns true for every value, including null, so it never
 * reports a validation error.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pelnerex.SharedKernel.Domain.Model.Validation
{
    public class JsonIgnoreCollectionAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            return true;
        }
    }



}
