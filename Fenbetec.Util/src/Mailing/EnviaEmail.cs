/*
 * Builds one MailMessage from the arguments and sends it through an SmtpClient made from the
 * ServidorSmtp settings, logging in with that server's UserName and Password. SendMailKit takes
 * the same path with only the required arguments. Message and client are disposed when Send
 * returns or throws, and disposing the message also disposes its attachments and their streams.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using Fenbetec.Dominio.Mailing;

namespace Fenbetec.Util.Mailing
{
    public class EnviaEmail : IEnviaEmail
    {
        /// <summary>
        /// Sent from remetente, or from the server's UserName when none is given.
        /// </summary>
        public void Send(ServidorSmtp smtpEmail, string subject, string body, IList<string> to,
            IList<AnexoEmail> files = null, IList<string> cc = null, IList<string> bcc = null, string imagemCorpo = null,
            string remetente = null, bool confirmacaoLeitura = false, bool isBodyHtml = false)
        {
            using (var mensagem = new MailMessage())
            using (var cliente = new SmtpClient(smtpEmail.SmtpServer, smtpEmail.SmtpPort))
            {
                // MailAddress throws FormatException on an address it cannot parse, before
                // anything is sent.
                mensagem.From = new MailAddress(remetente ?? smtpEmail.UserName);
                mensagem.Subject = subject;
                mensagem.Body = body;
                mensagem.IsBodyHtml = isBodyHtml;

                // to must not be null; null cc, bcc or files count as empty lists.
                foreach (var endereco in to) mensagem.To.Add(endereco);
                foreach (var endereco in cc ?? new List<string>()) mensagem.CC.Add(endereco);
                foreach (var endereco in bcc ?? new List<string>()) mensagem.Bcc.Add(endereco);
                foreach (var anexo in files ?? new List<AnexoEmail>())
                {
                    mensagem.Attachments.Add(new Attachment(new MemoryStream(anexo.File), anexo.FileName));
                }

                if (confirmacaoLeitura)
                {
                    // The read-receipt header goes to the real sender, which is remetente when one
                    // was given.
                    mensagem.Headers.Add("Disposition-Notification-To", mensagem.From.Address);
                }

                cliente.EnableSsl = smtpEmail.EnableSsl;
                // The login is always UserName, even when remetente sets a different From address.
                cliente.Credentials = new NetworkCredential(smtpEmail.UserName, smtpEmail.Password);
                // Nothing is caught here, so an SMTP failure reaches the caller as an exception.
                cliente.Send(mensagem);
            }
        }

        /// <summary>
        /// The same delivery as Send, in plain text and without attachments.
        /// </summary>
        public void SendMailKit(ServidorSmtp smtpEmail, string subject, string body, IList<string> to)
        {
            Send(smtpEmail, subject, body, to);
        }
    }
}
