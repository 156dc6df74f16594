/*
 * Applies the generic Validator to AtendimentoSecaoPergunta entities, adding no rules and
 * declaring only a Service property.
 */
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorAtendimentoSecaoPergunta : Validator<Model.Entities.AtendimentoSecaoPergunta>
    {
        #region Services
        public ServiceAtendimentoSecaoPergunta Service { get; set; }
        #endregion
    }
}
