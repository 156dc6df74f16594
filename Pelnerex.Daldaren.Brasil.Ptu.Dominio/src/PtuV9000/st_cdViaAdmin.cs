/*
 * Lists the administration route codes 01 to 35 of the V90_00 schema as enum members. XmlEnum ties
 * each member to its two-digit text, so XmlSerializer reads and writes that text instead of the
 * member name. Because the members are in code order, each integer value is the code minus one:
 * Item01 is 0 and Item35 is 34.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <summary>
    /// XmlSerializer binds elements of this type only if this namespace matches the one the schema
    /// declares for them.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_cdViaAdmin {

        /// <summary>
        /// The leading zero is part of the matched text. Reading 1 instead of 01 finds no member
        /// and XmlSerializer throws, and writing Item01 always emits 01. Item01 holds integer 0, so
        /// it is also the value of any unassigned field of this type.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("01")]
        Item01,

        [global::System.Xml.Serialization.XmlEnumAttribute("02")]
        Item02,

        [global::System.Xml.Serialization.XmlEnumAttribute("03")]
        Item03,

        [global::System.Xml.Serialization.XmlEnumAttribute("04")]
        Item04,

        [global::System.Xml.Serialization.XmlEnumAttribute("05")]
        Item05,

        [global::System.Xml.Serialization.XmlEnumAttribute("06")]
        Item06,

        [global::System.Xml.Serialization.XmlEnumAttribute("07")]
        Item07,

        [global::System.Xml.Serialization.XmlEnumAttribute("08")]
        Item08,

        [global::System.Xml.Serialization.XmlEnumAttribute("09")]
        Item09,

        [global::System.Xml.Serialization.XmlEnumAttribute("10")]
        Item10,

        [global::System.Xml.Serialization.XmlEnumAttribute("11")]
        Item11,

        [global::System.Xml.Serialization.XmlEnumAttribute("12")]
        Item12,

        [global::System.Xml.Serialization.XmlEnumAttribute("13")]
        Item13,

        [global::System.Xml.Serialization.XmlEnumAttribute("14")]
        Item14,

        [global::System.Xml.Serialization.XmlEnumAttribute("15")]
        Item15,

        [global::System.Xml.Serialization.XmlEnumAttribute("16")]
        Item16,

        [global::System.Xml.Serialization.XmlEnumAttribute("17")]
        Item17,

        [global::System.Xml.Serialization.XmlEnumAttribute("18")]
        Item18,

        [global::System.Xml.Serialization.XmlEnumAttribute("19")]
        Item19,

        [global::System.Xml.Serialization.XmlEnumAttribute("20")]
        Item20,

        [global::System.Xml.Serialization.XmlEnumAttribute("21")]
        Item21,

        [global::System.Xml.Serialization.XmlEnumAttribute("22")]
        Item22,

        [global::System.Xml.Serialization.XmlEnumAttribute("23")]
        Item23,

        [global::System.Xml.Serialization.XmlEnumAttribute("24")]
        Item24,

        [global::System.Xml.Serialization.XmlEnumAttribute("25")]
        Item25,

        [global::System.Xml.Serialization.XmlEnumAttribute("26")]
        Item26,

        [global::System.Xml.Serialization.XmlEnumAttribute("27")]
        Item27,

        [global::System.Xml.Serialization.XmlEnumAttribute("28")]
        Item28,

        [global::System.Xml.Serialization.XmlEnumAttribute("29")]
        Item29,

        [global::System.Xml.Serialization.XmlEnumAttribute("30")]
        Item30,

        [global::System.Xml.Serialization.XmlEnumAttribute("31")]
        Item31,

        [global::System.Xml.Serialization.XmlEnumAttribute("32")]
        Item32,

        [global::System.Xml.Serialization.XmlEnumAttribute("33")]
        Item33,

        [global::System.Xml.Serialization.XmlEnumAttribute("34")]
        Item34,

        /// <summary>
        /// Appending a code after Item35 leaves every earlier integer value unchanged. Inserting
        /// one in between shifts each later member, which changes what casts to and from int
        /// return.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("35")]
        Item35,
    }
}
