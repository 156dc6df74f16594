/*
 * Person kind for a company; Fisica is zero, so an unset field holds it.
 */
namespace Fenbetec.Auth.Dominio.ObjetosValor
{

    /// <summary>Enum TipoPessoa</summary>
    public enum TipoPessoa
    {
        Fisica,

        Juridica
    }
}
