/*
 * Bundles the options of an entity query: a filter expression, an ordering key with its direction,
 * and the counts used for paging.
 */
using System;
using System.Linq.Expressions;
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Dominio.ObjetosValor
{
    public class ConsultaParams<T> where T : IEntidade
    {
        /// <summary>
        /// Valores padrão para int
        /// </summary>
        public const int VALOR_PADRAO = -1;

        /// <summary>
        /// Limite and Skip start at VALOR_PADRAO (-1) rather than at the int default 0.
        /// </summary>
        public ConsultaParams()
        {
            Limite = VALOR_PADRAO;
            Skip = VALOR_PADRAO;
        }

        public int Limite;

        public Expression<Func<T, bool>> Predicado;

        public Expression<Func<T, object>> Order;

        public TipoOrdenacao TipoOrdenacao;

        public int Skip;
    }
}
