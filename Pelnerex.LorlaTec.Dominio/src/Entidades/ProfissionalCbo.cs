using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define o CBO de um profissional
    /// </summary>
    public class ProfissionalCbo : EntidadeBase
    {
        /// <summary>
        /// Profissional a qual este CBO pertence
        /// </summary>
        [NaoSerializarOData]
        public virtual Profissional Profissional { get; set; }

        /// <summary>
        /// CBO a ser utilizado pelo Profissional informado
        /// </summary>
        [Obrigatorio]
        [ExibirAuditoria()]
        public virtual Cbo Cbo { get; set; }
    }
}
