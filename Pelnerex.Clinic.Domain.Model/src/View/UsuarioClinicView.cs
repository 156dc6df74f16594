/*
 * Read-model entity with Nome and Tipo strings, serving as the base of ProfissionalView.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class UsuarioClinicView : EntityBase
    {
        public string Nome { get; set; }
        public string Tipo { get; set; }
    }
}
