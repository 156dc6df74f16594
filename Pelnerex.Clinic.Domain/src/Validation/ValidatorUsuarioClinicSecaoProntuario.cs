/*
 * Validates UsuarioClinicSecaoProntuario entities using only the inherited base rules; it adds no
 * checks of its own.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation;


public class ValidatorUsuarioClinicSecaoProntuario : Validator<UsuarioClinicSecaoProntuario>
{
    public ServiceUsuarioClinicSecaoProntuario Service { get; set; }
}
