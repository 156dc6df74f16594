/*
 * Extends the base registration request with the professional credentials a clinic user must
 * supply: occupation code, professional council, registration number and council state, plus a
 * consultation price.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class RegisterData : RegisterRequest
    {
        /// <summary>
        /// Creates the inherited Endereco and the council Uf up front, so a form can bind to their
        /// members without creating them first.
        /// </summary>
        public RegisterData()
        {
            Endereco = new Endereco();
            UfConselho = new Uf();
        }

        [Obrigatorio]
        public Cbo Cbo { get; set; }

        [Obrigatorio]
        public ConselhoProfissional ConselhoProfissional { get; set; }

        [Obrigatorio]
        public string NumeroRegistro { get; set; }

        [Obrigatorio]
        public Uf UfConselho { get; set; }
        public decimal ValorConsulta { get; set; }
    }
}
