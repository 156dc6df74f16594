/*
 * CELULAR and EMAIL alias Celular and Email; zero names no member.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum TipoContato
    {
        Celular = 1,
        CELULAR = Celular,
        Email = 2,
        EMAIL = Email,
        WHATSAPP = 3,
        Principal = 4
    }
}
