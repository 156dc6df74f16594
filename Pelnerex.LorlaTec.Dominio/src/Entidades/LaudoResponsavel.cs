using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define o responsável que laudou o exame
    /// </summary>        
    public class LaudoResponsavel : EntidadeBase, IAggregateRoot
    {        
        /// <summary>
        /// Links a report to the signature of one professional who signed it. Any entry in
        /// Laudo.Responsaveis moves the report status to Laudado.
        /// </summary>
        public LaudoResponsavel()
        {            
        }

        /// <summary>
        /// Laudo
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public virtual Laudo Laudo { get; set; }

        /// <summary>
        /// Assinatura do Profissional utilizada neste laudo
        /// </summary>
        [Obrigatorio]
        public virtual AssinaturaUsuarioMed AssinaturaUsuarioMed { get; set; }

        /// <summary>
        /// Deve ser observado caso o convênio em específico exija que o relatório deve ser assinado separado
        /// </summary>
        public virtual bool PodeImprimirAssinatura { get; set; }
    }
}
