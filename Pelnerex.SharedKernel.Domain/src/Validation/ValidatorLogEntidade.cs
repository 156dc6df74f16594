/*
 * Validator for audit log rows that holds a reference to its service, set by the
 * ServiceLogEntidade constructor.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.SharedKernel.Domain.Validation
{
    public class ValidatorLogEntidade : Validator<LogEntidade>
    {
        public ServiceLogEntidade Service { get; set; }
    }
}
