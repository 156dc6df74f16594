/*
 * Accepted table codes for this V60_00 type; XmlSerializer matches element text exactly against
 * each XmlEnum string.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_tpTabela {

        /// <summary>
        /// An unset field defaults to Item18 (value 0) and is serialized as "18".
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("18")]
        Item18,

        [global::System.Xml.Serialization.XmlEnumAttribute("19")]
        Item19,

        [global::System.Xml.Serialization.XmlEnumAttribute("20")]
        Item20,

        [global::System.Xml.Serialization.XmlEnumAttribute("22")]
        Item22,

        [global::System.Xml.Serialization.XmlEnumAttribute("98")]
        Item98,

        /// <summary>
        /// Matched as the two-character text "00"; input "0" matches no member.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("00")]
        Item00,
    }
}
