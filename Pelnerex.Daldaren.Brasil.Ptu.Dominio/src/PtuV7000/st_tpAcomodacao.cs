/*
 * Enumerates the letters A, B, C and X for this field in the V70_00 namespace, serialized by
 * member name and matched case-sensitively.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_tpAcomodacao {

        A,

        B,

        C,

        X,
    }
}
