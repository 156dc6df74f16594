/*
 * The member names S, N and X are the XML text as written. S is 0 and so the default, N is 1, and
 * X is 2.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://interchange.example/schemas/V91_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_simNao {
        
        S,
        
        N,
        
        X,
    }
}
