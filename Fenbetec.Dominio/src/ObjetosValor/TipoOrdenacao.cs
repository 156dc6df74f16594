/*
 * Sort direction for Consulta; Decrescente shares Descendente's value, 1.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public enum TipoOrdenacao
    {
        Ascendente,
        Descendente,
        Decrescente = Descendente
    }
}
