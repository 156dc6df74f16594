using System.Collections.Generic;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define um modelo de Laudo dentro do sistema
    /// </summary>    
    public class LaudoTemplate : EntidadeBase, IAggregateRoot
    {
        /// <summary>
        /// Template for the HTML of a report. Codigo is marked as unique.
        /// </summary>
        public LaudoTemplate()
        {                        
        }

        /// <summary>
        /// Código do Template do Laudo
        /// </summary>
        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(20)]
        public virtual string Codigo { get; set; }

        /// <summary>
        /// Descrição do Template do Laudo
        /// </summary>
        [Obrigatorio]
        [TamanhoString(100)]
        [ExibirAuditoria()]
        public virtual string Descricao { get; set; }

        /// <summary>
        /// Laudo completo formato HTML        
        /// </summary>
        [NaoSerializarOData]
        public virtual string Html { get; set; }

        /// <summary>
        /// Impressão Individual do Laudo. Um laudo por exame.
        /// </summary>
        public virtual bool ImpressaoIndividual { get; set; }
      
        /// <summary>
        /// Exames que este template aceita ser utilizado
        /// </summary>
        [NaoSerializarOData]
        public virtual IList<LaudoTemplateExame> Exames { get; set; }

        /// <summary>
        /// Sinonimos para pesquisa deste template 
        /// </summary>
        [TamanhoString(100)]
        public virtual string Sinonimo { get; set; }
    }
}
