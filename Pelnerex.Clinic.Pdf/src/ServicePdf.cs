/*
 * Implements IServicePdf by handing each request to the matching generator class and returning its
 * bytes. It adds page numbers only to the SP/SADT guide and the production report, by passing
 * their output through GerarPaginacao. The SP/SADT and admission generators are created per call,
 * while the others are called statically. The service itself holds no state.
 */
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Model.View;
using iTextSharp.text.pdf;
using System;
using System.IO;
using System.Linq;
using Pelnerex.Clinic.Domain.Pdf;
using Pelnerex.Clinic.Pdf.Pdfs;

namespace Pelnerex.Clinic.Pdf
{
    public class ServicePdf : IServicePdf
    {
        public ServicePdf() { }

        /// <summary>
        /// After numbering, the out parameter and the return value hold the same numbered array,
        /// replacing the unnumbered bytes the generator wrote into pdfByteArray.
        /// </summary>
        public byte[] GerarGuiaSpSadtPdf(GuiaSpSadt guiaSpSadt, List<EquipeSadt> equipesSadt, byte[] logoConvenio, out byte[] pdfByteArray)
        {
            var guiaSpSadtPdf = new GuiaSpSadtPdf();

            guiaSpSadtPdf.GerarPdf(guiaSpSadt, equipesSadt, logoConvenio, out pdfByteArray);

            pdfByteArray = GerarPaginacao(pdfByteArray, true);

            return pdfByteArray;
        }

        /// <summary>
        /// The admission request is not numbered; the return value and the out parameter come
        /// straight from its generator.
        /// </summary>
        public byte[] GerarSolicitacaoInternacaoPdf(GuiaInternacao guiaInternacao, byte[] logoConvenio, out byte[] pdfByteArray)
        {
            var solicitacaoInternacaoPdf = new SolicitacaoInternacaoPdf();

            return solicitacaoInternacaoPdf.GerarPdf(guiaInternacao, logoConvenio, out pdfByteArray);
        }

        /// <summary>
        /// Stamps "i de N" in 5 pt bold at y = 4 on every page, for example "1 de 3", "2 de 3" and
        /// "3 de 3" for a 3-page file. rotate only moves the x position from 275 to 410; the pages
        /// themselves are not rotated. A null pdf throws from ToArray and is not caught here.
        /// </summary>
        public byte[] GerarPaginacao(byte[] pdf, bool rotate = false)
        {
            PdfReader reader = new PdfReader(new MemoryStream(pdf.ToArray()));
            MemoryStream output = new MemoryStream();

            using (var stamper = new PdfStamper(reader, output))
            {
                for (var i = 1; i <= reader.NumberOfPages; i++)
                {
                    var cb = stamper.GetOverContent(i);
                    cb.SetLineWidth(0.5f);
                    var rotateValue = rotate ? 410 : 275;

                    cb.BeginText();
                    cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 5f);
                    cb.SetTextMatrix(rotateValue, 4);
                    cb.ShowText($"{i} de {reader.NumberOfPages}");
                    cb.EndText();
                }
            }
            // Read after the using block so the disposed stamper has written the complete file.
            return output.ToArray();
        }

        public byte[] GerarImpressaoProntuariosPdf(List<AtendimentoSecaoProntuario> prontuarios, Atendimento atendimento)
        {
            return ImpressaoProntuariosPdf.GerarPdf(prontuarios, atendimento);
        }

        public byte[] GerarOrcamentoPdf(UnidadeAtendimento unidadeAtendimento, Orcamento orcamento)
        {
            return OrcamentoPdf.GerarPdf(unidadeAtendimento, orcamento);
        }

        public byte[] GerarReciboMovimentacaoFinanceiraPdf(UnidadeAtendimento unidadeAtendimento, Atendimento atendimento, MovimentacaoFinanceira movimentacaoFinanceira)
        {
            return ReciboMovimentacaoFinanceiraPdf.GerarPdf(unidadeAtendimento, atendimento, movimentacaoFinanceira);
        }

        public byte[] GerarRelatorioAtendimento(Dictionary<string, Dictionary<string, int>> relatorio, DateTime inicio, DateTime fim)
        {
            return RelatorioAtendimento.GerarPdf(relatorio, inicio, fim);
        }

        public byte[] GerarRelatorioAgendamento(Dictionary<string, int> relatorio, DateTime inicio, DateTime fim, FiltroRelatorioAgendamento filtro)
        {
            return RelatorioAgendamento.GerarPdf(relatorio, inicio, fim, filtro);
        }

        public byte[] GerarFichaPaciente(Beneficiario paciente, Atendimento ultimoAtendimento)
        {
            return FichaPacientePdf.GerarPdf(paciente, ultimoAtendimento);
        }

        public byte[] GerarProducaoAtendimentoPdf(DateTime inicio, DateTime fim, IList<ProducaoAtendimentoView> atendimentos, bool isReportProducao)
        {
            // The production report gets page numbers at x 275.
            return GerarPaginacao(ProducaoAtendimentoPdf.GerarPdf(inicio, fim, atendimentos, isReportProducao), false);
        }

        public byte[] GerarRelatorioMovimentacaoFinanceira(List<MovimentacaoFinanceira> movimentacoes, DateTime inicioMovimentacao, DateTime fimMovimentacao, TipoMovimentacaoFinanceira tipoRelatorio)
        {
            return MovimentacaoFinanceiraPdf.GerarPdf(movimentacoes, inicioMovimentacao, fimMovimentacao, tipoRelatorio);
        }

        public byte[] GerarDocumentoPdf(Documento documento, string formatoFolhaImpressao)
        {
            return DocumentoPdf.GerarPdf(documento, formatoFolhaImpressao);
        }
    }
}
