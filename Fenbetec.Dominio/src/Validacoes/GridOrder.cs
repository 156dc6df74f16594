using System;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// Default sort of the grid on this column; Ordem ranks several sorted columns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GridOrder : Attribute
    {
        public TipoOrdenacao TipoOrdenacao { get; set; }

        public int Ordem { get; set; }
    }
}
