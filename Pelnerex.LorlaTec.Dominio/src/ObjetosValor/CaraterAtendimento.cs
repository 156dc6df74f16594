/*
 * Care type with values 1 and 2, so default 0 matches no named member; each member carries an
 * EnumMember key and a Portuguese Description label.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum CaraterAtendimento
    {
        [EnumMember(Value = "main.caraterAtendimento.eletiva")]
        [Description("Eletiva")]
        Eletiva = 1,
        [EnumMember(Value = "main.caraterAtendimento.urgenciaEmergencia")]
        [Description("Urgência/Emergência")]
        UrgenciaEmergencia = 2,
    }
}
