/*
 * Write operations for an aggregate root, each a direct call on the session shared with
 * RepositorioSessao; the rows are written on flush or commit.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Repositorios;
using NHibernate;

namespace Fenbetec.Repositorio
{
    /// <summary>
    /// Escrita de uma raiz de agregado; as consultas vêm de RepositorioConsulta.
    /// </summary>
    public class Repositorio<T> : RepositorioConsulta<T>, IRepositorio<T> where T : class, IAggregateRoot
    {
        public Repositorio(ISession sessao) : base(sessao)
        {
        }

        public void Inclui(T entidade)
        {
            // Registers a new instance; with the identity id NHibernate inserts it at once to
            // learn its id.
            Sessao.Save(entidade);
        }

        public void Altera(T entidade)
        {
            Sessao.Update(entidade);
        }

        public void Salva(T entidade)
        {
            Sessao.SaveOrUpdate(entidade);
        }

        public T Merge(T entidade)
        {
            // Returns the session's persistent copy while the argument stays detached, so callers
            // should keep using the result.
            return Sessao.Merge(entidade);
        }

        public void Exclui(T entidade)
        {
            Sessao.Delete(entidade);
        }
    }
}
