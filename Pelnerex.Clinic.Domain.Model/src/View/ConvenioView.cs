/*
 * Read-model entity holding only a Nome, referenced by exam-procedure and production views.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class ConvenioView : EntityBase
    {
        public string Nome { get; set; }
    }
}
