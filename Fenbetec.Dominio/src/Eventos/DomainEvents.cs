/*
 * Static dispatcher for domain events. Raise first runs every handler the resolver returns for the
 * event type. It then runs each callback registered on the current thread whose delegate type
 * accepts the event. Register and ClearCallbacks act only on the calling thread's list.
 */
using System;
using System.Collections.Generic;

namespace Fenbetec.Dominio.Eventos
{
    public static class DomainEvents
    {
        public static IHandlerResolver HendlerResolver { get; set; }

        /// <summary>
        /// Because the field is ThreadStatic, each thread has its own list, starting as null, and
        /// callbacks registered on one thread never run on another.
        /// </summary>
        [ThreadStatic]
        static List<Delegate> _Actions;

        public static void Register<T>(Action<T> callback) where T : IDomainEvent
        {
            if (_Actions == null) _Actions = new List<Delegate>();
            _Actions.Add(callback);
        }

        public static void ClearCallbacks()
        {
            _Actions = null;
        }

        public static void Raise<T>(T args) where T : IDomainEvent
        {
            if (HendlerResolver != null)
            {
                var baseHandlers = HendlerResolver.ResolveAll<T>();
                foreach (var baseHandler in baseHandlers)
                    baseHandler.Handle(args);
            }

            if (_Actions != null)
            {
                foreach (var action in _Actions)
                {
                    // This type test skips callbacks that were registered for other event types.
                    if (action is Action<T>)
                        ((Action<T>)action)(args);
                }
            }
        }
    }
}
