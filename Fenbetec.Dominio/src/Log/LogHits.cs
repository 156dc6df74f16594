/*
 * Holds the hits section of a search result, which is the total count, the highest score and the
 * list of hits, exposed both as raw fields and as PascalCase properties over them.
 */
using Fenbetec.Dominio.Entidades;
using System.Collections.Generic;

namespace Fenbetec.Dominio.Log
{
    public class LogHits<T> where T : IEntidade
    {
        public int? total;
        public double? max_score;
        public List<LogHit<T>> hits;

        public int? Total { get => total; set => total = value; }
        public double? MaxScore { get => max_score; set => max_score = value; }
        public List<LogHit<T>> Hits { get => hits; set => hits = value; }
    }
}
