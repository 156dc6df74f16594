/*
 * A handler that reacts to one domain event type T.
 */
namespace Fenbetec.Dominio.Eventos
{
    public interface IHandle<T> where T : IDomainEvent
    {
        void Handle(T args);
    }
}
