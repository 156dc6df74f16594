/*
 * Gives domain events every handler bound for an event type, via the static container.
 */
using System.Collections.Generic;
using Fenbetec.Dominio.Eventos;

namespace Fenbetec.Ioc.Eventos
{
    public class HandlerResolver : IHandlerResolver
    {
        public List<IHandle<T>> ResolveAll<T>() where T : IDomainEvent
        {
            return Kernel.ResolveAllEventHandlers<T>();
        }

    }
}
