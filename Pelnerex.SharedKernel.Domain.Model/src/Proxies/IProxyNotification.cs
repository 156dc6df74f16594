/*
 * Declares async notification calls returning typed DTOs: listing by email and two phone numbers
 * between inicio and fim, and counting for a list of agenda ids.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Dtos;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxyNotification
    {
        Task<IList<NotificationDto>> GetNotification(Token token, string email, string phone, string phoneSecundary, DateTime inicio, DateTime fim);
        Task<NotificationCountDto> CountNotification(Token token, List<long> agendasId);
    }
}
