/*
 * Defines an SMS gateway contract: it sends a message, queries its status and cancels it using
 * settings passed on each call, and turns callback JSON into status or reply tuples.
 */
using Pelnerex.ExternalTools.Domain.Model.Entities;
using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using System;
using System.Threading.Tasks;

namespace Pelnerex.ExternalTools.Domain.Model.Interfaces;

public interface ISmsGateway
{
    Task Send(Sms sms, SmsSettings smsSettings);
    /// <summary>
    /// The plain Task carries no result, so any status obtained is not returned to the caller
    /// directly.
    /// </summary>
    Task GetStatus(Sms sms, SmsSettings smsSettings);
    Task Cancel(Sms sms, SmsSettings smsSettings);

    (StatusSms status, string statusDesc, DateTime? statusDate) CallbackStatus(string json); 
    (string conteudo, DateTime? entrega) CallbackResposta(string json);
}
