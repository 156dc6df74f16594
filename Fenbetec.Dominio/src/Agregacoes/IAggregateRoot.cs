/*
 * Marks aggregate roots, entities that also carry creation and last-change timestamps.
 */
using System;
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Dominio.Agregacoes
{    
    public interface IAggregateRoot : IEntidade
    {
        DateTime? UltimaAlteracao { get; set; }
        DateTime? CriadoEm { get; set; }
    }
}
