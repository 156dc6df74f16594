/*
 * Immutable event that holds one aggregate root and the local time of construction. Only its type
 * marks the stage.
 */
using System;
using Fenbetec.Dominio.Agregacoes;

namespace Fenbetec.Dominio.Eventos
{
    public class PreMerge<T> : IDomainEvent where T : IAggregateRoot
    {
        public DateTime DataOcorrencia { get; }
        public T Entidade { get; }

        public PreMerge(T entidade)
        {
            DataOcorrencia = DateTime.Now;
            Entidade = entidade;
        }
    }
}
