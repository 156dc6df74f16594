/*
 * Tracks one document of a ContaDigital with its status, gateway id, description and rejection
 * reason, and turns the status into a MessageDto.
 */
using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class ContaDigitalDocumento : EntityBase, IAggregateRoot
    {
        public ContaDigitalDocumento() { }

        /// <summary>
        /// The English parameter names map onto Portuguese properties: description fills Descricao
        /// and rejectionReason fills MotivoRejeicao.
        /// </summary>
        public ContaDigitalDocumento(ContaDigital contaDigital, StatusDocumento status, string idGateway, string description, string rejectionReason)
        {
            ContaDigital = contaDigital;
            Status = status;
            IdGateway = idGateway;
            Descricao = description;
            MotivoRejeicao = rejectionReason;
        }

        public ContaDigital ContaDigital { get; set; }

        public StatusDocumento Status { get; set; }

        [TamanhoString(500)]
        public string IdGateway { get; set; }

        [TamanhoString(500)]
        public string Descricao { get; set; }

        [TamanhoString(500)]
        public string MotivoRejeicao { get; set; }

        /// <summary>
        /// The text comes from Status.GetDescription() and the severity from a fixed mapping:
        /// Awaiting gives Warning, Verifying gives Update, Approved gives Success and Rejected
        /// gives Error. Any other status also falls to Error, so a status added to the enum without
        /// a case here is reported as an error. For example, Approved yields Success with that
        /// status's description as the message.
        /// </summary>
        public MessageDto GetMessage()
        {
            var m = new MessageDto { Message = Status.GetDescription() };

            switch (Status)
            {
                case StatusDocumento.Awaiting: 
                    m.Status = StatusMessage.Warning;
                    break;
                case StatusDocumento.Verifying:
                    m.Status = StatusMessage.Update;
                    break;
                case StatusDocumento.Approved:
                    m.Status = StatusMessage.Success;
                    break;
                case StatusDocumento.Rejected:
                    m.Status = StatusMessage.Error;
                    break;
                default:
                    m.Status = StatusMessage.Error;
                    break;
            }

            return m;
        }
    }
}
