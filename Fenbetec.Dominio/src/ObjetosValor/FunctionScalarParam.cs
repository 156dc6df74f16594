/*
 * Pairs a parameter value with its Type, so a null Valor still carries a type.
 */
using System;

namespace Fenbetec.Dominio.ObjetosValor
{
    public class FunctionScalarParam
    {
        public object Valor { get; set; }
        public Type Tipo { get; set; }
    }
}
