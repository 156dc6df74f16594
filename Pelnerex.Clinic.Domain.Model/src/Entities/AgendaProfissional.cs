/*
 * Links an agenda to the professional who works it, and both are required. Atendimento's
 * constructor reads Profissional from here to set who performs the visit.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class AgendaProfissional : EntityBase
    {
        public AgendaProfissional()
        {

        }
        [Obrigatorio]
        public UsuarioClinicAgenda UsuarioClinicAgenda { get; set; }
        [Obrigatorio]
        public Profissional Profissional { get; set; }
    }
}
