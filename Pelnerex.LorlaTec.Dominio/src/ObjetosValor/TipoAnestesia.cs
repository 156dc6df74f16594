/*
 * Lists anesthesia types with Portuguese labels and EnumMember keys; Geral is 0 and so the default
 * value.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoAnestesia
    {
        [System.ComponentModel.Description("Geral")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAnestesia.geral")]
        Geral = 0,

        /// <summary>
        /// Local is 4 though declared second, so Enum.GetValues returns Geral, Raque, Peridural,
        /// Inalatoria, Local, Sedacao, Bloqueio, following 0 to 6 with no gaps.
        /// </summary>
        [System.ComponentModel.Description("Local")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAnestesia.local")]
        Local = 4,

        [System.ComponentModel.Description("Raque")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAnestesia.raque")]
        Raque = 1,

        [System.ComponentModel.Description("Peridural")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAnestesia.peridural")]
        Peridural = 2,

        [System.ComponentModel.Description("Inalatória")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAnestesia.inalatoria")]
        Inalatoria = 3,

        [System.ComponentModel.Description("Sedação")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAnestesia.sedacao")]
        Sedacao = 5,

        [System.ComponentModel.Description("Bloqueio")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAnestesia.bloqueio")]
        Bloqueio = 6
    }
}
