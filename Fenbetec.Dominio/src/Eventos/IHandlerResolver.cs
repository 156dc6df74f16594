/*
 * Supplies the handlers for an event type, which DomainEvents.Raise runs first.
 */
using System.Collections.Generic;

namespace Fenbetec.Dominio.Eventos
{
    public interface IHandlerResolver
    {
        List<IHandle<T>> ResolveAll<T>() where T : IDomainEvent;
    }
}
