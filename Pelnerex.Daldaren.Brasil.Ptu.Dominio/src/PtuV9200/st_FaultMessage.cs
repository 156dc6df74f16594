/*
 * Writes and reads each member name as the XML text, in the V92_00 namespace. PeriodoInvalido is 0
 * and the default, and ErroInesperado is 3.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9200
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://interchange.example/schemas/V92_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_FaultMessage {
        
        PeriodoInvalido,
        
        HashInvalido,
        
        EstruturaInvalida,
        
        ErroInesperado,
    }
}
