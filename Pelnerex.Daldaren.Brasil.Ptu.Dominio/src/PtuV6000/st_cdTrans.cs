/*
 * Lists the five-character codes, with leading zeros, that XmlSerializer accepts for st_cdTrans.
 * Reading matches the text exactly, so "600" finds no member and makes deserialization throw.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    /// <summary>
    /// Members are not in numeric order, so integer values follow declaration position, not the
    /// code: Item00600 is 0, Item00501 is 2 and Item00302 is 3. Enum.ToString gives "Item00600";
    /// only the XmlEnum attribute supplies the written text.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_cdTrans {

        /// <summary>
        /// As the member with value 0, this is what a default-initialized field writes: "00600".
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("00600")]
        Item00600,

        [global::System.Xml.Serialization.XmlEnumAttribute("00605")]
        Item00605,

        [global::System.Xml.Serialization.XmlEnumAttribute("00501")]
        Item00501,

        [global::System.Xml.Serialization.XmlEnumAttribute("00302")]
        Item00302,

        [global::System.Xml.Serialization.XmlEnumAttribute("00309")]
        Item00309,

        [global::System.Xml.Serialization.XmlEnumAttribute("00404")]
        Item00404,

        [global::System.Xml.Serialization.XmlEnumAttribute("00311")]
        Item00311,

        [global::System.Xml.Serialization.XmlEnumAttribute("00412")]
        Item00412,

        [global::System.Xml.Serialization.XmlEnumAttribute("00413")]
        Item00413,

        [global::System.Xml.Serialization.XmlEnumAttribute("00418")]
        Item00418,

        [global::System.Xml.Serialization.XmlEnumAttribute("00419")]
        Item00419,

        [global::System.Xml.Serialization.XmlEnumAttribute("00806")]
        Item00806,

        [global::System.Xml.Serialization.XmlEnumAttribute("00807")]
        Item00807,

        [global::System.Xml.Serialization.XmlEnumAttribute("00310")]
        Item00310,

        [global::System.Xml.Serialization.XmlEnumAttribute("00430")]
        Item00430,

        [global::System.Xml.Serialization.XmlEnumAttribute("00431")]
        Item00431,

        [global::System.Xml.Serialization.XmlEnumAttribute("00360")]
        Item00360,

        [global::System.Xml.Serialization.XmlEnumAttribute("00361")]
        Item00361,

        [global::System.Xml.Serialization.XmlEnumAttribute("00804")]
        Item00804,

        [global::System.Xml.Serialization.XmlEnumAttribute("00700")]
        Item00700,

        [global::System.Xml.Serialization.XmlEnumAttribute("00750")]
        Item00750,

        [global::System.Xml.Serialization.XmlEnumAttribute("01100")]
        Item01100,

        /// <summary>
        /// Appending new codes after this member keeps the existing integer values; inserting one
        /// earlier changes the value of every member that follows it.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("01101")]
        Item01101,
    }
}
