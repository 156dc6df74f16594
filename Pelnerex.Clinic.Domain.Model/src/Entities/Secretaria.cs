/*
 * A UsuarioClinic subtype that adds no members, so all its state and behavior come from the base
 * class.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Secretaria : UsuarioClinic
    {        
        public Secretaria()
        {

        }
    }
}
