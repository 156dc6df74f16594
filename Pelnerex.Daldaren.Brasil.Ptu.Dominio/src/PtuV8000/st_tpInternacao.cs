/*
 * Binds the codes 1, 2, 3, 6 and 7 to members. Codes 4 and 5 have no member, so that text fails to
 * deserialize.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_tpInternacao {

        [global::System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        [global::System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,

        [global::System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,

        /// <summary>
        /// Item6 is declared fourth, so its integer value is 3, and Item7's is 4.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("6")]
        Item6,

        [global::System.Xml.Serialization.XmlEnumAttribute("7")]
        Item7,
    }
}
