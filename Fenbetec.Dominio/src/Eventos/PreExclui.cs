/*
 * Immutable event that holds one aggregate root and the local time it was built. Its type alone
 * marks the stage for handlers.
 */
using System;
using Fenbetec.Dominio.Agregacoes;

namespace Fenbetec.Dominio.Eventos
{
    public class PreExclui<T> : IDomainEvent where T : IAggregateRoot
    {
        public DateTime DataOcorrencia { get; }
        public T Entidade { get; }

        public PreExclui(T entidade)
        {
            DataOcorrencia = DateTime.Now;
            Entidade = entidade;
        }
    }
}
