/*
 * Pairs a message text with a StatusMessage value; both are set through the only constructor.
 */
using Pelnerex.SharedKernel.Domain.Model.Enums;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class MessageService
    {

        public MessageService(string msg, StatusMessage status)
        {
            Message = msg;
            Status = status;
        }

        public string Message { get; set; }
        public StatusMessage Status { get; set; }

    }
}
