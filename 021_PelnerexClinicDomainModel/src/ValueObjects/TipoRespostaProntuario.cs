using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    /// <summary>
    /// Numbering follows declaration order from zero, so new answer kinds belong at the end to keep
    /// saved form answers pointing at the same kind. Description holds a translation key, not the
    /// displayed text.
    /// </summary>
    public enum TipoRespostaProntuario
    {
        [Description("entities.tipoRespostaProntuario.textoCurto")]
        TextoCurto,

        [Description("entities.tipoRespostaProntuario.textoLongo")]
        TextoLongo,

        [Description("entities.tipoRespostaProntuario.numerico")]
        Numerico,

        [Description("entities.tipoRespostaProntuario.booleano")]
        Booleano,

        [Description("entities.tipoRespostaProntuario.dropList")]
        DropList,

        [Description("entities.tipoRespostaProntuario.multiCheck")]
        MultiCheck,

        [Description("entities.tipoRespostaProntuario.radio")]
        Radio,

        [Description("entities.tipoRespostaProntuario.data")]
        Data,

        [Description("entities.tipoRespostaProntuario.arquivo")]
        Arquivo,

        [Description("entities.tipoRespostaProntuario.imcSc")]
        ImcSc,

        [Description("entities.tipoRespostaProntuario.cid")]
        Cid
    }
}
