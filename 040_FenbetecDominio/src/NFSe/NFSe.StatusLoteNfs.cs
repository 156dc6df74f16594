using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Fenbetec.Dominio.NFSe
{
    /// <summary>
    /// Invoice batch state. The numbers start at 1. Description holds display text and EnumMember
    /// holds the translation key.
    /// </summary>
    public enum StatusLoteNfs
    {
        [Description("Não Recebido ")]
        [EnumMember(Value = "main.statusLote.naoRecebido")]
        NaoRecebido = 1,
        [Description("Não Processado")]
        [EnumMember(Value = "main.statusLote.naoProcessado")]
        NaoProcessado = 2,

        [Description("Processado com Erro")]
        [EnumMember(Value = "main.statusLote.processadoComErro")]
        ProcessadoComErro = 3,

        [Description("Processado com Sucesso")]
        [EnumMember(Value = "main.statusLote.processadoComSucesso")]
        ProcessadoComSucesso = 4,
    }
}
