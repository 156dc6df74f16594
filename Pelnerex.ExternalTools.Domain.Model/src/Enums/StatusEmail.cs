using System.ComponentModel;

namespace Pelnerex.ExternalTools.Domain.Model.Enums
{
    /// <summary>
    /// Informa o status do email; 0 fica para o email ainda sem status
    /// </summary>
    public enum StatusEmail
    {
        [Description("entities.statusEmail.pendente")]
        Pendente = 1,

        [Description("entities.statusEmail.error")]
        Error = 2
    }
}
