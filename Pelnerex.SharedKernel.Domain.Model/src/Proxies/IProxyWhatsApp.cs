/*
 * Declares async WhatsApp calls for posting JSON, reading a monthly usage count, and checking by
 * entity, template, recipient and date whether a message was already sent.
 */
using System;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxyWhatsApp
    {
        Task<string> Post(Dtos.Token token, string jsonString);
        Task<int> GetUsedInTheMonth(Dtos.Token token);
        Task<bool> AlreadySent(Dtos.Token token, string entidadeId, string entidadeNome, string tipoTemplate, string destinatario, DateTime data);
    }
}
