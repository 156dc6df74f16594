/*
 * Maps codes "1" and "2" to members with values 0 and 1. An unset field writes "1", and other text
 * fails deserialization.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_tpAutorizacao {

        [global::System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        [global::System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
    }
}
