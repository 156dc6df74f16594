/*
 * Attachment aggregate for a required Protocolo, holding a file name of up to 100 characters and
 * the raw file bytes. The bytes are excluded from OData serialization.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AnexoProtocolo : EntidadeBase, IAggregateRoot
    {
        public AnexoProtocolo()
        {
        }

        [Obrigatorio]
        public Protocolo Protocolo { get; set; }

        [Obrigatorio, TamanhoString(100)]
        public string NomeArquivo { get; set; }

        [Obrigatorio, NaoSerializarOData]
        public byte[] Arquivo { get; set; }

    }
}
