/*
 * Adds nothing to UsuarioClinicView; ProducaoAtendimentoView uses it for ProfissionalExecutante.
 */
using Pelnerex.Clinic.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class ProfissionalView : UsuarioClinicView
    {
    }
}
