/*
 * Kind of result. The default value 0 is ErroException, not Sucesso.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public enum RetornoTipo
    {
        ErroException = 0,
        ErroPropriedade = 1,
        Sucesso = 2
    }
}
