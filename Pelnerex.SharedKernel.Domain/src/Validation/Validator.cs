/*
 * Base validator for entities. Validate creates a ValidatorResult, runs DefaultValidations (the
 * data-annotation checks), then runs the virtual hook for the requested type, and returns the
 * collected result. Subclasses override the hooks, which do nothing by default.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Validation
{
    /// <summary>
    /// Base of the entity validators: the default step (the entity's annotations) runs first, then
    /// the step of the validation type.
    /// </summary>
    public class Validator<T> where T : EntityBase
    {
        public async Task<ValidatorResult> Validate(T entity, ValidationTypes validationType)
        {
            var result = new ValidatorResult();

            await DefaultValidations(result, entity);

            // Add, Create and Edit share their values with Insert and Update, so they reach the
            // same cases. Database and any other value run only the default step.
            switch (validationType)
            {
                case ValidationTypes.Insert:
                    await InsertValidations(result, entity);
                    break;
                case ValidationTypes.Update:
                    await UpdateValidations(result, entity);
                    break;
                case ValidationTypes.Delete:
                    await DeleteValidations(result, entity);
                    break;
            }

            return result;
        }

        /// <summary>
        /// An override that does not call the base loses the annotation checks.
        /// </summary>
        protected virtual Task DefaultValidations(ValidatorResult result, T entity)
        {
            result.ValidateAnnotations(entity);
            return Task.CompletedTask;
        }

        protected virtual Task InsertValidations(ValidatorResult result, T entity) => Task.CompletedTask;

        protected virtual Task UpdateValidations(ValidatorResult result, T entity) => Task.CompletedTask;

        protected virtual Task DeleteValidations(ValidatorResult result, T entity) => Task.CompletedTask;
    }
}
