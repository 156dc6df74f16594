using System.ComponentModel;

namespace Pelnerex.ExternalTools.Domain.Model.Enums
{
    /// <summary>
    /// Informa o status do SMS; 0 fica para o SMS ainda sem status
    /// </summary>
    public enum StatusSms
    {
        [Description("entities.statusSms.pendente")]
        Pendente = 1,

        [Description("entities.statusSms.error")]
        Error = 2,

        [Description("entities.statusSms.naoEnviado")]
        NaoEnviado = 3
    }
}
