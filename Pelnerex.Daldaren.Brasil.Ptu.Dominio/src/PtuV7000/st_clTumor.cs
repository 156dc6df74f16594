/*
 * Enumerates codes 1 through 9 for this field in the V70_00 namespace. XmlSerializer reads and
 * writes each one as the digit in its XmlEnum attribute.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_clTumor {

        /// <summary>
        /// Members carry no explicit values, so each integer value is one less than its XML code:
        /// Item1 is 0 and Item9 is 8.
        /// </summary>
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

        [global::System.Xml.Serialization.XmlEnumAttribute("6")]
        Item6,

        [global::System.Xml.Serialization.XmlEnumAttribute("7")]
        Item7,

        [global::System.Xml.Serialization.XmlEnumAttribute("8")]
        Item8,

        [global::System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9,
    }
}
