/*
 * Read-model entity holding Codigo and Descricao strings and a nullable Sinonimo, referenced by
 * ProducaoAtendimentoView and ExameProcedimentoView.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System.ComponentModel.DataAnnotations.Schema;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class ExameView : EntityBase
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string? Sinonimo { get; set; }
    }
}
