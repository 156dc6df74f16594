namespace Pelnerex.Dratarel.WebService.CadBenef
{
    /// <summary>
    /// Each property serializes as an element named exactly as the property.
    /// </summary>
    public class Cabecalho
    {
        public string codigoControleTransacao { get; set; }
        public string codigoVersaoPTU { get; set; }
        /// <summary>
        /// XmlSerializer writes this property as element "daldaren"; renaming the property keeps the
        /// XML name unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElement("daldaren")]
        public Daldaren daldaren { get; set; }
        public string dataGeracao { get; set; }
        public string protocoloProspeccao { get; set; }
        public string protocoloContrato { get; set; }
    }
}
