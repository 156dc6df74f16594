// Raízes das mensagens ABRASF 2.02 do 4rIss: só desserializadas e serializadas de novo (DocumentoAbrasf).
using System.Xml.Serialization;

namespace Pelnerex.NFSe.Dominio.Entidades._4rIss.NFSe4rIssV2
{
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
}
