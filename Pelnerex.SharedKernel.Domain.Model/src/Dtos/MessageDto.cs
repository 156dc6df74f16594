/*
 * A message with a StatusMessage and an optional complement; the parameterless constructor leaves
 * the text null and the status at zero, which is Success.
 */
using Pelnerex.SharedKernel.Domain.Model.Enums;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class MessageDto
    {
        public MessageDto()
        {
        }

        public MessageDto(string message, StatusMessage status, string complement = null)
        {
            Message = message;
            Status = status;
            Complement = complement;
        }

        public string Message { get; set; }
        public StatusMessage Status { get; set; }
        public string Complement { get; set; }
    }
}
