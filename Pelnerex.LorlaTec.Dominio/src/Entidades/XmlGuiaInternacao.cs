/*
 * Stores the XML sent for a required GuiaInternacao and the optional XML returned. Each is capped
 * at 5000 characters and excluded from OData serialization, and the sent XML is also marked
 * ExibirAuditoria.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class XmlGuiaInternacao : EntidadeBase, IAggregateRoot
    {
        public XmlGuiaInternacao()
        {
        }

        [Obrigatorio]
        public GuiaInternacao GuiaInternacao { get; set; }

        [Obrigatorio, TamanhoString(5000), ExibirAuditoria, NaoSerializarOData]
        public string XmlEnvio { get; set; }

        [TamanhoString(5000), NaoSerializarOData]
        public string XmlRetorno { get; set; }
    }
}
