namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://interchange.example/schemas/V91_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_tpEvento {
        
        I,
        
        A,
    }
}
