/*
 * Disposable unit of work handing out typed repositories, writable ones only for class aggregate
 * roots, read-only ones for any IEntidade, with transaction and flush control.
 */
using System;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Dominio.Repositorios
{
    public interface IRepositorioSessao : IDisposable
    {
        IRepositorioConsulta<T> GetRepositorioConsulta<T>() where T : IEntidade;
        IRepositorio<T> GetRepositorio<T>() where T : class, IAggregateRoot;
        void IniciaTransacao();
        void CommitaTransacao();
        void RollBackTransacao();
        void Flush();
    }
}
