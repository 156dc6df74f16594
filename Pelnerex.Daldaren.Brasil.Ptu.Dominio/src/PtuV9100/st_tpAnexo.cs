/*
 * Maps the text values 1, 2, 3 and 9 to members for XmlSerializer. Item9 is 3 by declared order,
 * and text 4 to 8 matches no member.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://interchange.example/schemas/V91_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_tpAnexo {
        
        [global::System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9,
    }
}
