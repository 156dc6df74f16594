/*
 * Administrador is a UsuarioClinic whose constructor fixes Tipo to the text "Administrador".
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Administrador : UsuarioClinic
    {
        public Administrador() 
        {
            Tipo = "Administrador";
        }
    }
}
