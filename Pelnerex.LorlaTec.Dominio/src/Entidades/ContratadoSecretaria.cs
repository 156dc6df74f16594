using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define a relação entre o contratado e a secretaria
    /// </summary>
    public class ContratadoSecretaria : EntidadeBase
    {        
        /// <summary>
        /// Contratado that owns this link to a secretary. It is kept out of OData output, which
        /// avoids serializing the back-reference.
        /// </summary>
        [NaoSerializarOData]
        public virtual UsuarioMed Contratado { get; set; }

        /// <summary>
        /// Secretaria que pertence ao usuário
        /// </summary>
        [Obrigatorio]
        [ExibirAuditoria()]
        public virtual Secretaria Secretaria { get; set; }
    }
}
