// net48 only: the string and KeyValuePair members this library uses that .NET Framework lacks.
#if NETFRAMEWORK
namespace System
{
    internal static class StringPolyfills
    {
        public static string[] Split(this string source, string separator) =>
            source.Split(new[] { separator }, StringSplitOptions.None);
    }
}

namespace System.Collections.Generic
{
    internal static class KeyValuePairPolyfills
    {
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}
#endif
