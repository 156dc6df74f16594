using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define um anexo da Mensagem
    /// </summary>
    public class AnexoMensagem : EntidadeBase, IAggregateRoot
    {
        /// <summary>
        /// File attached to a message. Mensagem, NomeArquivo and Arquivo are required.
        /// </summary>
        public AnexoMensagem()
        {
        }

        [Obrigatorio]
        public virtual Mensagem Mensagem { get; set; }

        /// <summary>
        /// Nome do arquivo anexo na mensagem
        /// </summary>
        [Obrigatorio]
        [TamanhoString(100)]
        public virtual string NomeArquivo { get; set; }

        /// <summary>
        /// Arquivo anexado
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public virtual byte[] Arquivo { get; set; }
    }
}
