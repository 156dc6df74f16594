/*
 * Holds one hit of a search result: public snake-case fields named like the response's JSON keys,
 * plus PascalCase properties that read and write those same fields, with the hit's document typed
 * as T.
 */
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Dominio.Log
{
    public class LogHit<T> where T : IEntidade
    {
        public string _index;
        public string _type;
        public string _id;
        public double? _score;
        public T _source;

        public string Index { get => _index; set => _index = value; }
        public string Type { get => _type; set => _type = value; }
        public string Id { get => _id; set => _id = value; }
        public double? Score { get => _score; set => _score = value; }
        public T Source { get => _source; set => _source = value; }
    }
}
