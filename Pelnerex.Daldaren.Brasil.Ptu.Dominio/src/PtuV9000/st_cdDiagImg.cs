/*
 * Wraps one string code so that it travels as element text.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    public partial class st_cdDiagImg
    {
        /// <summary>
        /// Any text is accepted here, because no list of allowed values is checked.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
