/*
 * Outcomes recorded on access records; numbering starts at one, so default zero names no member.
 */
namespace Fenbetec.Auth.Dominio.ObjetosValor
{
    /// <summary>Enum LoginStatus</summary>
    public enum LoginStatus
    {
        Logado = 1,
        Locked = 2,
        Logout = 3,
        ContratoNaoSelecionado = 4
    }
}
