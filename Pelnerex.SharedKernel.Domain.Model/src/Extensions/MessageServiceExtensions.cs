/*
 * Extension helpers that append messages to message lists. They add single entries with a chosen
 * status, error entries, and one entry per validator error, and they join the message texts into
 * one comma-separated string.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Enums;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class MessageServiceExtensions
    {
        public static void Add(this List<MessageDto> list, string msg, StatusMessage status, string complement = null)
        {
            if (list == null)
            {
                list = new List<MessageDto>();
            }

            list.Add(new MessageDto(msg, status, complement));
        }

        public static void AddError(this List<MessageDto> list, string msg)
        {
            if (list == null)
            {
                list = new List<MessageDto>();
            }

            list.Add(new MessageDto(msg, StatusMessage.Error));
        }

        /// <summary>
        /// Works on the MessageService list type instead of MessageDto. Here a null list throws
        /// NullReferenceException.
        /// </summary>
        public static void AddError(this List<MessageService> list, string msg)
        {
            list.Add(new MessageService(msg, StatusMessage.Error));
        }

        /// <summary>
        /// Each ValidatorError becomes one Error entry carrying its ErrorMessage, in input order. A
        /// null erros throws.
        /// </summary>
        public static void Add(this List<MessageDto> list, List<ValidatorError> erros)
        {
            if (list == null)
            {
                list = new List<MessageDto>();
            }

            foreach (var e in erros)
            {
                list.Add(new MessageDto(e.ErrorMessage, StatusMessage.Error));
            }
        }

        /// <summary>
        /// Joins the Message texts in list order, e.g. "a" and "b" give "a, b". An empty list gives
        /// an empty string.
        /// </summary>
        public static string GetMessagesString(this List<MessageDto> list)
        {
            return string.Join(", ", list.Select(x => x.Message));
        }
    }
}
