/*
 * Notification channels, where None is zero and the default. The combined values equal the OR of
 * their parts (Email 1 | Sms 2 = 3, WhatsApp 4 | Email 1 = 5), although the enum has no Flags
 * attribute.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Enums;

public enum TipoNotificacao
{
    [Description("entities.tipoNotificacao.none")] None = 0,
    [Description("entities.tipoNotificacao.email")] Email = 1,
    [Description("entities.tipoNotificacao.sms")] Sms = 2,
    [Description("entities.tipoNotificacao.emailSms")] EmailSms = 3,
    [Description("entities.tipoNotificacao.whatsApp")] WhatsApp = 4,
    [Description("entities.tipoNotificacao.whatsAppEEmail")] WhatsAppEEmail = 5
}
