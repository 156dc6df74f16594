/*
 * Links a contracted UsuarioClinic to a required Convenio, with an operator code of up to 20
 * characters and an integer RetornoDias.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class ContratadoConvenio : EntityBase, IAggregateRoot
    {
        public UsuarioClinic Contratado { get; set; }

        [Obrigatorio]
        public Convenio Convenio { get; set; }

        [TamanhoString(20)]
        public string CodigoNaOperadora { get; set; }

        public int RetornoDias { get; set; }
    }
}
