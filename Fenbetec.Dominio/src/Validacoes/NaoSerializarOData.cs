using System;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// Leaves the property out of the OData JSON answers (043's contract resolver reads it).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NaoSerializarOData : Attribute
    {
    }
}
