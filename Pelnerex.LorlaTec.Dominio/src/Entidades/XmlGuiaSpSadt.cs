/*
 * Stores the XML sent for a GuiaSpSadt and the XML returned, each capped at 5000 characters by
 * TamanhoString. The guide and the sent XML are marked Obrigatorio.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class XmlGuiaSpSadt : EntidadeBase, IAggregateRoot
    {
        public XmlGuiaSpSadt() { }

        [Obrigatorio]
        public GuiaSpSadt GuiaSpSadt { get; set; }

        [Obrigatorio]
        [TamanhoString(5000)]
        [NaoSerializarOData]
        public string XmlEnvio { get; set; }

        [TamanhoString(5000)]
        [NaoSerializarOData]
        public string XmlRetorno { get; set; }
    }
}
