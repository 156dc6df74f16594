using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define a assinatura do médico atribuida a laudos e documentos diversos
    /// </summary>    
    public class AssinaturaUsuarioMed : EntidadeBase, IAggregateRoot
    {        
        /// <summary>
        /// Signature image of a professional, used when signing reports.
        /// </summary>
        public AssinaturaUsuarioMed()
        {           
        }

        /// <summary>
        /// Owner of the signature. It is required.
        /// </summary>
        [Obrigatorio]
        public virtual UsuarioMed UsuarioMed { get; set; }

        /// <summary>
        /// Define o arquivo de imagem em bytes
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public virtual byte[] Imagem { get; set; }
    }
}
