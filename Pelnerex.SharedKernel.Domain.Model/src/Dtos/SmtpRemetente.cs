/*
 * A sender's name and email address; EmailHelper requires the Email for SMTP.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class SmtpRemetente
    {
        public string Nome { get; set; }
        public string Email { get; set; }
    }
}
