/*
 * Describes an SMTP server connection and its sender, with port 587 as the default. The copy
 * constructor clones a default configuration and can optionally swap the sender name, and
 * SetRemetenteNome fills in a missing name.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;

namespace Pelnerex.SharedKernel.Domain.Model.Settings;

public class SmtpSettings : ValueObject<SmtpSettings>
{
    public SmtpSettings()
    {
        Remetente = new SmtpRemetente();
        Port = 587;
    }

    public SmtpSettings(string server, string userName, string password = "", int port = 587, bool ssl = false)
    {
        Server = server;
        UserName = userName;
        Password = password;
        Port = port;
        Ssl = ssl;
        Remetente = new SmtpRemetente();
    }

    public SmtpSettings(SmtpSettings smtpDefaut, string remetente = null)
    {
        Server = smtpDefaut.Server;
        // Requires smtpDefaut and its Remetente to be non-null. A null remetente keeps the
        // default's name, and the email always comes from the default. A new SmtpRemetente is
        // built, so changing the copy's sender leaves the source untouched.
        Remetente = new SmtpRemetente() { Nome = remetente ?? smtpDefaut.Remetente.Nome, Email = smtpDefaut.Remetente.Email };
        UserName = smtpDefaut.UserName;
        Password = smtpDefaut.Password;
        Port = smtpDefaut.Port;
        Ssl = smtpDefaut.Ssl;
    }

    public string Server { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public int Port { get; set; }
    public bool Ssl { get; set; }
    public SmtpRemetente Remetente { get; set; }

    public void SetRemetenteNome(string remetenteNome)
    {
        // Sets the name only when none is present, so an existing non-blank name is never
        // overwritten.
        if (Remetente == null)
        {
            Remetente = new SmtpRemetente { Nome = remetenteNome };
        }
        else if (string.IsNullOrWhiteSpace(Remetente.Nome))
        {
            Remetente.Nome = remetenteNome;
        }
    }
}
