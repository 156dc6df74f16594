using System;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// The fields of the property's type the grid shows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GridDisplay : Attribute
    {
        public GridDisplay(params string[] campos)
        {
            Campos = campos;
        }

        public string[] Campos { get; set; }
    }
}
