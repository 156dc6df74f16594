/*
 * Tells whether a method overrides one from a base type by comparing the declaring type of its
 * base definition with its own declaring type.
 */
using System.Reflection;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class MethodInfoExtensions
    {
        public static bool IsOverride(this MethodInfo m) =>
            m.GetBaseDefinition().DeclaringType != m.DeclaringType;
    }
}
