/*
 * Settings for reaching an SMTP server: host, port, login credentials and whether to use SSL.
 */
namespace Fenbetec.Dominio.Mailing
{
    public class ServidorSmtp
    {
        public string SmtpServer { get; set; }
        public int SmtpPort { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool EnableSsl { get; set; }
    }
}
