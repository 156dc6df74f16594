using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipo de resposta do prontuário
    /// </summary>
    public enum TipoRespostaProntuario
    {
        /// <summary>
        /// Texto curto
        /// </summary>
        [EnumMember(Value = "main.tipoRespostaProntuario.textoCurto")]
        [Description("Texto Curto")]
        TextoCurto = 0,

        /// <summary>
        /// Texto longo
        /// </summary>
        [EnumMember(Value = "main.tipoRespostaProntuario.textoLongo")]
        [Description("Texto Longo")]
        TextoLongo = 1,

        /// <summary>
        /// Número
        /// </summary>
        [EnumMember(Value = "main.tipoRespostaProntuario.numerico")]
        [Description("Numérico")]
        Numerico = 2,

        /// <summary>
        /// Booleano
        /// </summary>
        [EnumMember(Value = "main.tipoRespostaProntuario.booleano")]
        [Description("Booleano")]
        Booleano = 3,

        /// <summary>
        /// Combobox
        /// </summary>
        [EnumMember(Value = "main.tipoRespostaProntuario.dropList")]
        [Description("Drop List")]
        DropList = 4,

        /// <summary>
        /// Check
        /// </summary>
        [EnumMember(Value = "main.tipoRespostaProntuario.multiCheck")]
        [Description("Multi Check")]
        MultiCheck = 5,

        /// <summary>
        /// Radio button
        /// </summary>
        [EnumMember(Value = "main.tipoRespostaProntuario.radio")]
        [Description("Radio")]
        Radio = 6,

        /// <summary>
        /// Data
        /// </summary>
        [EnumMember(Value = "main.tipoRespostaProntuario.data")]
        [Description("Data")]
        Data = 7,

        /// <summary>
        /// Arquivo
        /// </summary>
        [EnumMember(Value = "main.tipoRespostaProntuario.arquivo")]
        [Description("Arquivo")]
        Arquivo = 8,

        /// <summary>
        /// IMC / SC
        /// </summary>
        [EnumMember(Value = "main.tipoRespostaProntuario.imcSc")]
        [Description("IMC/SC")]
        ImcSc = 9
    }
}
