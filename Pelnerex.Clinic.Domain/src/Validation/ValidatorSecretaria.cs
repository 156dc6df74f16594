/*
 * Validates a Secretaria with only the rules inherited from ValidatorUsuarioClinic and adds none
 * of its own.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorSecretaria : ValidatorUsuarioClinic<Secretaria>
    {
    }
}
