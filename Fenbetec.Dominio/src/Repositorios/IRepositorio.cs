/*
 * Write operations over aggregate roots, added on top of the inherited read queries; Merge alone
 * hands back an entity.
 */
using Fenbetec.Dominio.Agregacoes;

namespace Fenbetec.Dominio.Repositorios
{
    public interface IRepositorio<T> : IRepositorioConsulta<T> where T : class, IAggregateRoot
    {
        void Inclui(T entidade);
        void Altera(T entidade);
        void Salva(T entidade);
        T Merge(T entidade);
        void Exclui(T entidade);        
    }
}
