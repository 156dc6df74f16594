/*
 * Holds six free-text justification fields of up to 1500 characters each, tied to a requested
 * procedure or an inpatient requested procedure, and joins them into one string on request.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Justificativa e anamnese vindas do convênio
    /// </summary>
    public class JustificativaProcedimento : EntidadeBase, IAggregateRoot
    {
        public JustificativaProcedimento() { }

        public string ReturnJustificativaCompleta()
        {
            // Joins the six fields in fixed order with " / " between them; a null field adds
            // nothing, so with only Anamnese set to "dor" the result is " /  / dor /  /  / ".
            return ExameFisico + " / " + HipoteseDiagnosticada + " / " + Anamnese + " / " + ModificacaoConduta +
                   " / " + JustificativaUrgencia + " / " + ParecerAuditor;
        }

        /// <summary>
        /// Neither procedure link is marked Obrigatorio.
        /// </summary>
        public virtual ProcedimentoSolicitado ProcedimentoSolicitado { get; set; }   

        public virtual ProcedimentoSolicitadoInternacao ProcedimentoSolicitadoInternacao { get; set; }   

        [TamanhoString(1500)]
        [ExibirAuditoria()]
        public virtual string ExameFisico { get; set; }

        [TamanhoString(1500)]
        public virtual string HipoteseDiagnosticada { get; set; }

        [TamanhoString(1500)]
        public virtual string Anamnese { get; set; }

        [TamanhoString(1500)]
        public virtual string ModificacaoConduta { get; set; }

        [TamanhoString(1500)]
        public virtual string JustificativaUrgencia { get; set; }

        [TamanhoString(1500)]
        public virtual string ParecerAuditor { get; set; }
    }
}
