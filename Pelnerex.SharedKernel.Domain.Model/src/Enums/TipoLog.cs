namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    /// <summary>
    /// Stored as int; the aliases share the value of the member they stand for.
    /// </summary>
    public enum TipoLog
    {
        Insert = 1,
        Inclusao = Insert,
        Create = Insert,
        Update = 2,
        Alteracao = Update,
        Delete = 3,
        Exclusao = Delete
    }
}
