using System;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// Shows the property in the audit grid: Campos are fields of its type, Objeto dotted
    /// "Type.Property" paths; with neither, the property itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExibirAuditoria : Attribute
    {
        public ExibirAuditoria()
        {
        }

        public ExibirAuditoria(params string[] campos)
        {
            Campos = campos;
        }

        public ExibirAuditoria(string[] campos, string[] objeto)
        {
            Campos = campos;
            Objeto = objeto;
        }

        public string[] Campos { get; set; }

        public string[] Objeto { get; set; }
    }
}
