using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Copies every entry of source (none when null); a key already present takes the new value.
        /// </summary>
        public static void AddRange<TKey, TValue>(this Dictionary<TKey, TValue> target, IDictionary<TKey, TValue> source)
        {
            if (source == null) return;

            foreach (var item in source)
            {
                target[item.Key] = item.Value;
            }
        }
    }
}
