/*
 * Keeps its code as open text, so unknown values still deserialize.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class st_cdFinalidade
    {
        /// <summary>
        /// Taken verbatim from the element body; nothing here rejects empty or unusual values.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
