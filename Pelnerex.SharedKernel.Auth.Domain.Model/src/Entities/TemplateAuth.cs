/*
 * Stores a notification template text linked to an application or a contract, with its
 * notification type and template type.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class TemplateAuth : EntityBase, IAggregateRoot
    {
        /// <summary>
        /// New templates default to SMS notification and the zero value of TipoTemplate.
        /// </summary>
        public TemplateAuth()
        {
            TipoNotificacao = TipoNotificacao.Sms;
            TipoTemplate = 0;
        }

        public ContratoAuth ContratoAuth { get; set; }

        public AppAuth AppAuth { get; set; }

        public TipoNotificacao TipoNotificacao { get; set; }

        public TipoTemplate TipoTemplate { get; set; }

        [Obrigatorio]
        public string Template { get; set; }
    }
}
