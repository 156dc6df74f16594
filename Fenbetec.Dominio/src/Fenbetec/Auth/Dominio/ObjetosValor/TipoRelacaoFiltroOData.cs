/*
 * How OData filter terms are joined. E and Ou are aliases with the same values as And and Or.
 */
namespace Fenbetec.Auth.Dominio.ObjetosValor
{
    public enum TipoRelacaoFiltroOData
    {
        And = 0,

        Or = 1,

        E = And,

        Ou = Or
    }
}
