/*
 * Lets an entity be flagged as inactive through one settable flag.
 */
namespace Fenbetec.Dominio.Entidades
{
    public interface IAtivavel
    {
        bool Inativo { get; set; }
    }
}
