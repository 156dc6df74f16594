using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Entidade de Lista de espera
    /// </summary>    
    public class ListaEspera : EntidadeBase, IAggregateRoot
    {        
        /// <summary>
        /// Waiting-list entry. It can point to a registered Beneficiario or hold the name, phones
        /// and insurer typed in for someone who is not registered. Only the priority and the user
        /// who made the entry are required.
        /// </summary>
        public ListaEspera()
        {            
        }

        /// <summary>
        /// Enum contendo os tipos de prioridades suportados pelo sistema
        /// </summary>
        [Obrigatorio]
        public virtual PrioridadeAtendimento PrioridadeAtendimento { get; set; }

        /// <summary>
        /// Profissional que marcou o beneficiário na lista de espera. Nunca será vazio
        /// </summary>
        [Obrigatorio]
        public virtual UsuarioMed UsuarioMed { get; set; }

        /// <summary>
        /// Caso seja um beneficiário cadastrado no sistema
        /// </summary>        
        public virtual Beneficiario Beneficiario { get; set; }

        /// <summary>
        /// Nome do beneficiário
        /// </summary>
        [TamanhoString(100)]
        [ExibirAuditoria()]
        public virtual string NomeBeneficiario { get; set; }

        /// <summary>
        /// Caso seja um beneficiário que não faz parte do cadastro do sistema
        /// </summary>
        [TamanhoString(20)]
        public virtual string TelefoneResidencial { get; set; }

        /// <summary>
        /// Caso seja um beneficiário que não faz parte do cadastro do sistema
        /// </summary>
        [TamanhoString(20)]
        public virtual string TelefoneCelular { get; set; }

        /// <summary>
        /// Caso seja um beneficiário que não faz parte do cadastro do sistema
        /// </summary>
        public virtual Convenio Convenio { get; set; }

        /// <summary>
        /// Caso seja um beneficiário que não faz parte do cadastro do sistema
        /// </summary>
        [TamanhoString(100)]
        public virtual string Observacao { get; set; }
    }
}
