using Pelnerex.Clinic.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Validation
{
    /// <summary>
    /// All rules come from ValidatorUsuarioClinic.
    /// </summary>
    public class ValidatorPrestador : ValidatorUsuarioClinic<Prestador>
    {
    }
}
