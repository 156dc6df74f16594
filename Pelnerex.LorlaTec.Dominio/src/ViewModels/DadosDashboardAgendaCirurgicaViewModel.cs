/*
 * Counters for the surgical schedule dashboard, split into surgeries by state, requests by state,
 * and rooms occupied versus free. Nothing here ties the totals to their parts.
 * QtdTotalSolicitacoes and QtdTotalSalas hold whatever value the caller sets.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class DadosDashboardAgendaCirurgicaViewModel
    {
        public int QtdCirurgiasConcluidas { get; set; }
        public int QtdCirurgiasConfirmadas { get; set; }
        public int QtdCirurgiasEmAndamento { get; set; }
        public int QtdSolicitacoesCanceladas { get; set; }
        public int QtdSolicitacoesEmAnalise { get; set; }
        public int QtdSolicitacoesAguardandoInformacoes { get; set; }
        public int QtdSolicitacoesAguardandoAutorizacao { get; set; }
        public int QtdSolicitacoesAguardandoMateriais { get; set; }
        public int QtdTotalSolicitacoes { get; set; }
        public int QtdSolicitacoesPendentes { get; set; }
        public int QtdSalasOcupadas { get; set; }
        public int QtdSalasLivres { get; set; }
        public int QtdTotalSalas { get; set; }

        /// <summary>
        /// Separate from the per-state request counts; it counts requests for the next semester.
        /// </summary>
        public int QtdSolicitacoesProximoSemestre { get; set; }
    }
}
