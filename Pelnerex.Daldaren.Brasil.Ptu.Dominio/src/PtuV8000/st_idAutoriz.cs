/*
 * Maps the codes 1 to 4 onto Item1 to Item4 for XmlSerializer, which writes these strings as
 * element text and expects exactly these strings when reading.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_idAutoriz {

        /// <summary>
        /// Item1 has integer value 0, one less than its code, and it is what an unassigned field
        /// holds.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        [global::System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,

        [global::System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,

        [global::System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4,
    }
}
