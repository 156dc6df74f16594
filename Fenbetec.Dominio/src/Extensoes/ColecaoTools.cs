using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenbetec.Dominio.Extensoes
{
    public static class ColecaoTools
    {
        /// <summary>
        /// The first item of each key, in the source's order.
        /// </summary>
        public static IEnumerable<T> DistinctPor<T, TChave>(this IEnumerable<T> source, Func<T, TChave> chave)
        {
            return source.GroupBy(chave).Select(g => g.First());
        }

        /// <summary>
        /// Every item whose key is shared with another item.
        /// </summary>
        public static List<T> GetDuplicados<T, TChave>(this IEnumerable<T> source, Func<T, TChave> chave)
        {
            return source.GroupBy(chave).Where(g => g.Count() > 1).SelectMany(g => g).ToList();
        }
    }
}
