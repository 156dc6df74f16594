// Raízes das mensagens ABRASF 2.01 da Fiorilli: só desserializadas, serializadas de novo e assinadas (DocumentoAbrasf).
using System.Xml.Serialization;

namespace Pelnerex.NFSe.Dominio.Entidades.Fiorilli.NFSeFiorilliV201
{
    /// <summary>
    /// Each root adds only its element name, taken from the class name, and the ABRASF namespace.
    /// Renaming a class changes the root element it reads and writes.
    /// </summary>
    [XmlRoot(Namespace = DocumentoAbrasf.Namespace)]
    public class EnviarLoteRpsSincronoEnvio : DocumentoAbrasf
    {
    }

    [XmlRoot(Namespace = DocumentoAbrasf.Namespace)]
    public class EnviarLoteRpsEnvio : DocumentoAbrasf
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

    /// <summary>
    /// Like the other roots, it has no members of its own, so all content travels in the inherited
    /// Any and AnyAttr arrays.
    /// </summary>
    [XmlRoot(Namespace = DocumentoAbrasf.Namespace)]
    public class ConsultarLoteRpsEnvio : DocumentoAbrasf
    {
    }
}
