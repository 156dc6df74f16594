/*
 * Sends mail through a given SMTP server. Send also accepts optional attachments, cc and bcc
 * lists, a body image, a sender, and flags for read confirmation and an HTML body. SendMailKit
 * takes only subject, body and recipients.
 */
using System.Collections.Generic;

namespace Fenbetec.Dominio.Mailing
{
    public interface IEnviaEmail
    {
        void Send(ServidorSmtp smtpEmail, string subject, string body, IList<string> to,
            IList<AnexoEmail> files = null, IList<string> cc = null, IList<string> bcc = null, string imagemCorpo = null,
            string remetente = null, bool confirmacaoLeitura = false, bool isBodyHtml = false);

        void SendMailKit(ServidorSmtp smtpEmail, string subject, string body, IList<string> to);
    }
}
