/*
 * Links a contracted UsuarioClinic to a required Secretaria; it is not declared an aggregate root.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class ContratadoSecretaria : EntityBase
    {
        public UsuarioClinic Contratado { get; set; }

        [Obrigatorio]
        public Secretaria Secretaria { get; set; }
    }
}
