/*
 * RangeAttribute variant whose constructors forward the bounds unchanged and whose error text
 * shows the bounds instead of the member name.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.SharedKernel.Domain.Model.Validation
{
    public class RangeNumericAttribute : RangeAttribute
    {
        public override string FormatErrorMessage(string name)
        {
            // Bounds 1 and 10 give "validation.range (1 - 10)"; values are formatted with the
            // current culture.
            return string.Format("validation.range ({0} - {1})", Minimum, Maximum);
        }
        public RangeNumericAttribute(double minimum, double maximum) : base(minimum, maximum)
        {
        }

        public RangeNumericAttribute(int minimum, int maximum) : base(minimum, maximum)
        {
        }

        public RangeNumericAttribute(Type type, string minimum, string maximum) : base(type, minimum, maximum)
        {
        }
    }
}
