/*
 * Behaviourless aggregate-root entity holding a required AtendimentoClinica reference, an Html
 * string and a required Descricao; its rules are declared only through attributes.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AtendimentoPrescricao : EntidadeBase, IAggregateRoot, IRetorno
    {
        public AtendimentoPrescricao()
        {

        }

        [Obrigatorio()]
        public AtendimentoClinica AtendimentoClinica { get; set; }

        /// <summary>
        /// Html has no TamanhoString attribute, unlike Descricao, so no length limit is declared
        /// for it here.
        /// </summary>
        [NaoSerializarOData()]
        public string Html { get; set; }

        [Obrigatorio()]
        [TamanhoString(100)]
        [ExibirAuditoria()]
        public string Descricao { get; set; }
    }
}
