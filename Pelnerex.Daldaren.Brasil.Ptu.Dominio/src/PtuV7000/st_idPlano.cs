/*
 * Enumerates the codes 1, 2, 3 and 9 for this field in the V70_00 namespace, serialized as each
 * member's XmlEnum text.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_idPlano {

        [global::System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        [global::System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,

        [global::System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,

        /// <summary>
        /// Item9 follows Item3 directly, so its integer value is 3, not 9.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9,
    }
}
