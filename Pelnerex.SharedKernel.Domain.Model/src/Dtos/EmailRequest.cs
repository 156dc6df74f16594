/*
 * Carries an email send request: a template type plus one EmailInfo per message, each holding
 * recipients, subject, entity reference, template tags, attachments, sender and an HTML-body flag.
 */
using Pelnerex.SharedKernel.Domain.Model.Enums;
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class EmailRequest
    {
        /// <summary>
        /// Starts Infos as an empty list so items can be added without a null check.
        /// </summary>
        public EmailRequest()
        {
            Infos = new List<EmailInfo>();
        }

        /// <summary>
        /// Stores the given list as is, so a null infos leaves Infos null.
        /// </summary>
        public EmailRequest(TipoTemplate tipoTemplate, List<EmailInfo> infos)
        {
            TipoTemplate = tipoTemplate;
            Infos = infos;
        }

        public TipoTemplate TipoTemplate { get; set; }
        public List<EmailInfo> Infos { get; set; }
    }

    public class EmailInfo
    {
        /// <summary>
        /// Leaves every reference property null and IsBodyHtml false, unlike the other
        /// constructor's default of true.
        /// </summary>
        public EmailInfo()
        {
        }
        public EmailInfo(List<string> enderecosEmail, string assunto, long? entidadeId, string entidadeNome, Dictionary<string, string> tags, List<AnexoEmail> anexos, SmtpRemetente remetente, List<string> cc = null, List<string> bcc = null, bool isBodyHtml = true)
        {
            EnderecosEmail = enderecosEmail;
            Assunto = assunto;
            EntidadeId = entidadeId;
            EntidadeNome = entidadeNome;
            Tags = tags;
            Anexos = anexos;
            Remetente = remetente;
            // Only Cc and Bcc fall back to empty lists when null; Tags, Anexos and the recipient
            // list are stored as passed, including null.
            Cc = cc ?? new List<string>();
            Bcc = bcc ?? new List<string>();
            IsBodyHtml = isBodyHtml;
        }

        public SmtpRemetente Remetente { get; set; }
        public List<string> EnderecosEmail { get; set; }
        public string Assunto { get; set; }

        public List<string> Cc { get; set; }
        public List<string> Bcc { get; set; }
        public long? EntidadeId { get; set; }
        public string EntidadeNome { get; set; }

        public Dictionary<string, string> Tags { get; set; }
        public List<AnexoEmail> Anexos { get; set; }

        public bool IsBodyHtml { get; set; }
    }
}
