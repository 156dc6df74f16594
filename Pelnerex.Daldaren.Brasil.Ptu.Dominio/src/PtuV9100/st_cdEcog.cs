/*
 * Holds a single code string, carried as plain element text in the V91_00 namespace.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
    public partial class st_cdEcog
    {
        /// <summary>
        /// XmlText writes Value as the element's text, so no Value tag appears in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
