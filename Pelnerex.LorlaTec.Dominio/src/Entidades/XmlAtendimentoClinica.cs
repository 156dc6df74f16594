/*
 * Domain aggregate storing XML texts for one AtendimentoClinica: a required XmlEnvio and an
 * optional XmlRetorno, each limited to 5000 characters, with only XmlEnvio marked ExibirAuditoria.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Validacoes;
using Newtonsoft.Json;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class XmlAtendimentoClinica : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public XmlAtendimentoClinica() : base()
        {

        }

        #region Propriedades
        [Obrigatorio]
        public AtendimentoClinica AtendimentoClinica { get; set; }
        [Obrigatorio]
        [TamanhoString(5000)]
        [ExibirAuditoria]
        public string XmlEnvio { get; set; }
        [TamanhoString(5000)]
        public string XmlRetorno { get; set; }
        #endregion
    }
}
