/*
 * Every domain event exposes the moment it occurred.
 */
using System;

namespace Fenbetec.Dominio.Eventos
{
    public interface IDomainEvent
    {
        DateTime DataOcorrencia { get; }
    }
}
