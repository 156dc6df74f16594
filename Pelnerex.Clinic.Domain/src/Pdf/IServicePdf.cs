/*
 * Declares a PDF-generation contract in which each member takes entities, report dictionaries or
 * date ranges and returns the generated document as a byte array.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.View;
using System;
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Pdf
{
    public interface IServicePdf
    {
        /// <summary>
        /// This method and the next hand back two byte arrays, one as the return value and one
        /// through the out parameter; the signature alone does not say how the two relate.
        /// </summary>
        byte[] GerarGuiaSpSadtPdf(GuiaSpSadt guiaSpSadt, List<EquipeSadt> equipesSadt, byte[] logoConvenio, out byte[] pdfByteArray);
        byte[] GerarSolicitacaoInternacaoPdf(GuiaInternacao guiaInternacao, byte[] logoConvenio, out byte[] pdfByteArray);
        byte[] GerarImpressaoProntuariosPdf(List<AtendimentoSecaoProntuario> prontuarioImpressao, Atendimento atendimento);
        byte[] GerarOrcamentoPdf(UnidadeAtendimento unidadeAtendimento, Orcamento orcamento);
        byte[] GerarReciboMovimentacaoFinanceiraPdf(UnidadeAtendimento unidadeAtendimento, Atendimento atendimento, MovimentacaoFinanceira movimentacaoFinanceira);
        /// <summary>
        /// The nested dictionary gives two levels of string keys over integer counts, while
        /// GerarRelatorioAgendamento below takes a single level plus a filter.
        /// </summary>
        byte[] GerarRelatorioAtendimento(Dictionary<string, Dictionary<string, int>> relatorio, DateTime inicio, DateTime fim);
        byte[] GerarRelatorioAgendamento(Dictionary<string, int> relatorio, DateTime inicio, DateTime fim, FiltroRelatorioAgendamento filtro);
        byte[] GerarFichaPaciente(Beneficiario paciente, Atendimento ultimoAtendimento);
        byte[] GerarRelatorioMovimentacaoFinanceira(List<MovimentacaoFinanceira> movimentacoes, DateTime inicioMovimentacao, DateTime fimMovimentacao, TipoMovimentacaoFinanceira tipoRelatorio);
        byte[] GerarProducaoAtendimentoPdf(DateTime inicio, DateTime fim, IList<ProducaoAtendimentoView> atendimentos, bool isReportProducao);

        byte[] GerarDocumentoPdf(Documento documento, string formatoFolhaImpressao);
    }
}
