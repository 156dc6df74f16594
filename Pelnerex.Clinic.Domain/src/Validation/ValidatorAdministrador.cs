/*
 * Validates administrators with the shared clinic-user rules, adding none of its own.
 */
using Pelnerex.Clinic.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorAdministrador : ValidatorUsuarioClinic<Administrador>
    {
    }
}
