/*
 * Top level of a search result: the time taken, a timeout flag and the hits section, each stored
 * in a public field and mirrored by a property.
 */
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Dominio.Log
{
    public class LogResult<T> where T : IEntidade
    {
        public int? took;
        public bool time_out;
        public LogHits<T> hits;

        public int? Took { get => took; set => took = value; }
        public bool TimeOut { get => time_out; set => time_out = value; }
        public LogHits<T> Hits { get => hits; set => hits = value; }
    }
}
