/*
 * Maps the text values 4001 to 4015 to members so XmlSerializer can read and write them. The codes
 * are contiguous, so the integer values run 0 to 14 and each is its code minus 4001. Text outside
 * that range fails deserialization.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://interchange.example/schemas/V91_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_codigoErro {
        
        /// <summary>
        /// Value 0, so an unassigned field holds Item4001 and is written as 4001. Enum.Parse on
        /// 4001 gives the undefined value 4001 instead.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("4001")]
        Item4001,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4002")]
        Item4002,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4003")]
        Item4003,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4004")]
        Item4004,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4005")]
        Item4005,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4006")]
        Item4006,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4007")]
        Item4007,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4008")]
        Item4008,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4009")]
        Item4009,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4010")]
        Item4010,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4011")]
        Item4011,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4012")]
        Item4012,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4013")]
        Item4013,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("4014")]
        Item4014,
        
        /// <summary>
        /// Last member, value 14. ToString returns Item4015, while the XML carries 4015.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("4015")]
        Item4015,
    }
}
