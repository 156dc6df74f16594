/*
 * Lets XmlSerializer read and write the codes 0 to 5 as this enum, matching the element text
 * exactly against each XmlEnum string.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_estadTumor {

        /// <summary>
        /// Item0 is declared first, so it is also what an unset field holds, and that field writes
        /// as "0".
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0,

        [global::System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        [global::System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,

        [global::System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,

        [global::System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4,

        [global::System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5,
    }
}
