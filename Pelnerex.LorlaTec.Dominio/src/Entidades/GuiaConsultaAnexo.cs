/*
 * Attachment aggregate for a required GuiaConsulta, holding a file name of up to 100 characters
 * and the file bytes. The parent link and the bytes are both kept out of OData serialization, and
 * the name is marked ExibirAuditoria.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class GuiaConsultaAnexo : EntidadeBase, IAggregateRoot
    {
        public GuiaConsultaAnexo()
        {
        }

        [Obrigatorio, NaoSerializarOData]
        public GuiaConsulta GuiaConsulta { get; set; }

        [Obrigatorio, TamanhoString(100), ExibirAuditoria]
        public string NomeArquivo { get; set; }

        [Obrigatorio, NaoSerializarOData]
        public byte[] Arquivo { get; set; }

    }
}
