/*
 * Behaviourless aggregate-root entity pairing a required GuiaSpSadt reference with a file name and
 * the file's raw bytes; its rules are declared only through attributes.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class GuiaSpSadtAnexo : EntidadeBase, IAggregateRoot, IRetorno
    {
        public GuiaSpSadtAnexo()
        {

        }

        [Obrigatorio()]
        [NaoSerializarOData()]
        public GuiaSpSadt GuiaSpSadt { get; set; }

        [Obrigatorio()]
        [TamanhoString(100)]
        [ExibirAuditoria()]
        public string NomeArquivo { get; set; }

        /// <summary>
        /// Arquivo and the GuiaSpSadt reference both carry NaoSerializarOData, while NomeArquivo
        /// does not.
        /// </summary>
        [Obrigatorio()]
        [NaoSerializarOData()]
        public byte[] Arquivo { get; set; }
    }
}
