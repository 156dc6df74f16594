using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define um item anexado no laudo
    /// </summary>        
    public class LaudoAnexo : EntidadeBase, IAggregateRoot
    {        
        /// <summary>
        /// File attached to a report. Laudo and Arquivo are required, and the bytes are kept out of
        /// OData output.
        /// </summary>
        public LaudoAnexo()
        {            
        }

        /// <summary>
        /// Sets only the report. NomeArquivo and Arquivo must still be filled in before validation.
        /// </summary>
        public LaudoAnexo(Laudo laudo)
        {
            Laudo = laudo;
        }

        [Obrigatorio]
        [NaoSerializarOData]
        public virtual Laudo Laudo { get; set; }

        /// <summary>
        /// Nome do arquivo anexo no laudo
        /// </summary>
        [Obrigatorio]
        [TamanhoString(100)]
        [ExibirAuditoria()]
        public virtual string NomeArquivo { get; set; }

        /// <summary>
        /// Arquivo anexado
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public virtual byte[] Arquivo { get; set; }
    }
}
