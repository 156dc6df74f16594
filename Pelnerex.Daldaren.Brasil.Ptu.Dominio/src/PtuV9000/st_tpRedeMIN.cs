/*
 * Maps the codes 1, 2 and 3 to enum members through XmlEnum, so XmlSerializer exchanges the digit
 * text. Item1 has integer 0 and is the default.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_tpRedeMIN {

        [global::System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        [global::System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,

        [global::System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
    }
}
