using System;
using System.ComponentModel;
using System.Reflection;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The member's [Description], or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }
    }
}
