using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    /// <summary>
    /// Numbering follows declaration order from zero, so new answer kinds belong at the end to keep
    /// saved form answers pointing at the same kind. Description holds a translation key, not the
    /// displayed text. Each alias (Text, Checkbox, ...) stands right after the member it names, so
    /// ToString and Description still give the member's own name.
    /// </summary>
    public enum TipoRespostaProntuario
    {
        [Description("entities.tipoRespostaProntuario.textoCurto")]
        TextoCurto,
        Text = TextoCurto,
        Texto = TextoCurto,

        [Description("entities.tipoRespostaProntuario.textoLongo")]
        TextoLongo,
        TextArea = TextoLongo,

        [Description("entities.tipoRespostaProntuario.numerico")]
        Numerico,
        Integer = Numerico,

        [Description("entities.tipoRespostaProntuario.booleano")]
        Booleano,
        ToggleButton = Booleano,

        [Description("entities.tipoRespostaProntuario.dropList")]
        DropList,
        Select = DropList,

        [Description("entities.tipoRespostaProntuario.multiCheck")]
        MultiCheck,
        Checkbox = MultiCheck,

        [Description("entities.tipoRespostaProntuario.radio")]
        Radio,
        RadioButton = Radio,

        [Description("entities.tipoRespostaProntuario.data")]
        Data,
        Date = Data,

        [Description("entities.tipoRespostaProntuario.arquivo")]
        Arquivo,

        [Description("entities.tipoRespostaProntuario.imcSc")]
        ImcSc,

        [Description("entities.tipoRespostaProntuario.cid")]
        Cid
    }
}
