namespace Pelnerex.SharedKernel.Domain.Validation
{
    /// <summary>
    /// Which step of a validator runs; Add/Create and Edit are other names for Insert and Update.
    /// Database runs the default step only.
    /// </summary>
    public enum ValidationTypes
    {
        Insert = 1,
        Add = Insert,
        Create = Insert,
        Update = 2,
        Edit = Update,
        Delete = 3,
        Database = 4
    }
}
