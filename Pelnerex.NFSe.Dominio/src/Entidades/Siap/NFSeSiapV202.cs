// Raízes das mensagens ABRASF 2.02 do Siap (DocumentoAbrasf) e o cabeçalho nfseCabecMsg.
using System.Xml.Serialization;

namespace Pelnerex.NFSe.Dominio.Entidades.Siap.NFSeSiapV202
{
    /// <summary>
    /// XmlRoot gives no element name, so the class name becomes the root element and renaming the
    /// class changes the message. Its whole content comes from DocumentoAbrasf.
    /// </summary>
    [XmlRoot(Namespace = DocumentoAbrasf.Namespace)]
    public class EnviarLoteRpsSincronoEnvio : DocumentoAbrasf
    {
    }

    [XmlRoot(Namespace = DocumentoAbrasf.Namespace)]
    public class CancelarNfseEnvio : DocumentoAbrasf
    {
    }

    [XmlRoot(Namespace = DocumentoAbrasf.Namespace)]
    public class ConsultarNfseRpsEnvio : DocumentoAbrasf
    {
    }

    [XmlRoot(Namespace = DocumentoAbrasf.Namespace)]
    public class ConsultarNfseFaixaEnvio : DocumentoAbrasf
    {
    }

    [XmlRoot(Namespace = DocumentoAbrasf.Namespace)]
    public class cabecalho
    {
        /// <summary>
        /// Written as an attribute of the root element, while versaoDados below becomes a child
        /// element.
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        public string versaoDados { get; set; }
    }
}
