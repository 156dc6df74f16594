namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    using System.Xml.Serialization;

    /// <summary>
    /// Bound to the V91_00 namespace; member names are written as-is, so renaming one changes the
    /// fault text exchanged.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_FaultMessage {

        PeriodoInvalido,

        HashInvalido,

        EstruturaInvalida,

        ErroInesperado,
    }
}
