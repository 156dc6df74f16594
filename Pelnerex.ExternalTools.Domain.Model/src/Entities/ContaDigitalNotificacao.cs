/*
 * Registers a notification for one ContaDigital event and builds its callback Url from the account
 * id and the event once, at construction. IdGateway and Secret are left for later assignment.
 */
using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class ContaDigitalNotificacao : EntityBase, IAggregateRoot
    {
        public ContaDigitalNotificacao() { }

        public ContaDigitalNotificacao(ContaDigital contaDigital, EventoContaDigital evento, AppSettings appSettings)
        {
            ContaDigital = contaDigital;
            EventoContaDigital = evento;

            // Only Context.PRD drops the "alfa." host prefix, and every other context keeps it.
            // The event is interpolated with its enum text, so account Id 42 yields a path ending
            // in ContaDigital/42/Notificacao/ followed by the event name.
            var env = "alfa.";
            if (appSettings.Context == Context.PRD)
                env = "";
            Url = $"https://{env}externaltools.api.example/api/Juno/ContaDigital/{contaDigital.Id}/Notificacao/{evento}";
        }

        public ContaDigital ContaDigital { get; set; }

        public EventoContaDigital EventoContaDigital { get; set; }

        public string Url { get; set; }

        [TamanhoString(500)]
        public string IdGateway { get; set; }

        
        [TamanhoString(5000)]
        public string Secret { get; set; }
    }
}
