/*
 * Checks email addresses and SMTP settings: a bad address returns false, while bad settings throw
 * ValidatorException with a message key.
 */
using System;
using System.Net.Mail;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Domain.Model.Helpers
{
    public static class EmailHelper
    {
        public static bool IsValidEmail(string email)
        {
            try
            {
                return new MailAddress(email).Address == email;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Throws when the SMTP settings are missing or lack server, user, password or sender.
        /// </summary>
        public static void ValidaSmtp(SmtpSettings smtp)
        {
            if (smtp == null)
                throw new ValidatorException("validation.smtp.naoInformado");

            // A null Remetente counts as a missing sender email; the error carries the server as
            // its value.
            if (string.IsNullOrWhiteSpace(smtp.Server) || string.IsNullOrWhiteSpace(smtp.UserName)
                || string.IsNullOrWhiteSpace(smtp.Password) || string.IsNullOrWhiteSpace(smtp.Remetente?.Email))
                throw new ValidatorException("validation.smtp.incompleto", smtp.Server, nameof(SmtpSettings));
        }
    }
}
