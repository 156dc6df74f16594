/*
 * Renders a list of attendance records as an A4 PDF and returns its bytes. GerarPdf opens the
 * document and stores its direct content and a ColumnText in the thread-static fields. It then
 * calls Cabecalho to draw the title, the ContratadoExecutante name of the first record, the period
 * and the column headings. Each record becomes one row of five absolutely positioned text cells,
 * and every 36 rows start a new page with the header repeated. Any exception is caught, and the
 * result then comes from PdfUtil.GerarPdf instead.
 */
namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs;

using System;
using System.Collections.Generic;
using System.IO;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Pelnerex.Pdf.Dominio;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;

public class ProducaoAtendimentoPdf 
{
    /// <summary>
    /// Thread-static fields hold the drawing surface of the document being built, so each thread
    /// calling GerarPdf keeps its own writer.
    /// </summary>
    [ThreadStatic]
    private static PdfContentByte _cb;
    [ThreadStatic]
    private static ColumnText _ct;

    public static byte[] GerarPdf(List<ProducaoAtendimentoView> atendimentos, DateTime inicio, DateTime fim)
    {
        try
        {
            Document document = new Document(PageSize.A4, 30, 30, 50, 30);

            MemoryStream memoryStream = new MemoryStream();

            PdfWriter writer = PdfWriter.GetInstance(document, memoryStream);

            document.AddTitle("Produção");
            document.AddAuthor("Dratarel Tecnologia");

            document.Open();

            _cb = writer.DirectContent;
            _cb.SetLineWidth(0.5f);

            _ct = new ColumnText(_cb);

            // Cabecalho draws through _cb and _ct, so it has to run after they are assigned above.
            // It also reads atendimentos[0], so an empty list throws here and the catch branch
            // supplies the result.
            Cabecalho(inicio, fim, atendimentos);

            // Headings sit at y 745, and each row first subtracts 20, so the first row of a page
            // is drawn at 725.
            var posY = 745;
            int contador = 0;
            foreach (var atendimento in atendimentos)
            {
                contador++;
                // The 37th row of a page starts a new page: at 20 points per row, rows 1 to 36
                // land at y 725 down to 25. Resetting contador to 1 rather than 0 counts the
                // current record as the first row of the new page, which is again drawn at 725.
                if (contador == 37)
                {
                    document.NewPage();
                    Cabecalho(inicio, fim, atendimentos);
                    posY = 745;
                    contador = 1;
                }
                posY -= 20;
                _cb.BeginText();
                // Each cell uses 8-point Helvetica, and the x positions 10, 80, 240, 310 and 510
                // match the headings Cabecalho draws at y 745.
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                _cb.SetTextMatrix(10, posY);
                _cb.ShowText(atendimento.DataAtendimento.ToString("dd/MM/yyy HH:mm"));
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                _cb.SetTextMatrix(80, posY);
                _cb.ShowText(atendimento.Beneficiario.Nome.Truncate(28));
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                _cb.SetTextMatrix(240, posY);
                // A record whose Convenio is null shows an empty cell instead of throwing.
                _cb.ShowText(atendimento.Convenio?.Nome.Truncate(11) ?? string.Empty);
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                _cb.SetTextMatrix(310, posY);
                _cb.ShowText(atendimento.Exame.Sinonimo.Truncate(47));
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                _cb.SetTextMatrix(510, posY);
                // A record without Agenda prints an empty status cell.
                _cb.ShowText(atendimento.Agenda?.StatusAgendamento.GetDescription() ?? string.Empty);
                _cb.EndText();
            }
            document.Close();
            // The bytes are read only after Close, so the stream holds the completed document.
            return memoryStream.ToArray();
        }
        catch (Exception ex)
        {
            // Any failure, including one raised by the header on an empty list, returns whatever
            // PdfUtil.GerarPdf produces for the exception, so callers receive a byte array on both
            // paths.
            return PdfUtil.GerarPdf(ex);
        }
    }
  
    /// <summary>
    /// Draws the page header at fixed coordinates: the centred title and name through _ct, then the
    /// period line at y 770 and the bold column headings at y 745 through _cb. It runs once per
    /// page and always takes the name from atendimentos[0], so every page shows the first record's
    /// ContratadoExecutante.
    /// </summary>
    private static void Cabecalho(DateTime inicio, DateTime fim, List<ProducaoAtendimentoView> atendimentos)
    {
        _ct.SetSimpleColumn(new Phrase(new Chunk("PRODUÇÃO DE ATENDIMENTOS", FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 15, Font.NORMAL))), 20, 830, 570, 50, 15,
            Element.ALIGN_CENTER);
        _ct.Go();

        _ct.SetSimpleColumn(new Phrase(new Chunk(atendimentos[0].ContratadoExecutante.Nome, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 12, Font.NORMAL))), 20, 807, 570, 50, 15,
            Element.ALIGN_CENTER);
        _ct.Go();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12);
        _cb.SetTextMatrix(185, 770);
        _cb.ShowText("Período: ");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 12);
        _cb.SetTextMatrix(240, 770);
        _cb.ShowText(inicio.ToString("dd/MM/yyyy"));
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12);
        _cb.SetTextMatrix(305, 770);
        _cb.ShowText("a");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 12);
        _cb.SetTextMatrix(320, 770);
        _cb.ShowText(fim.ToString("dd/MM/yyyy"));
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
        _cb.SetTextMatrix(10, 745);
        _cb.ShowText("Dt. Atendim.");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
        _cb.SetTextMatrix(80, 745);
        _cb.ShowText("Paciente");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
        _cb.SetTextMatrix(240, 745);
        _cb.ShowText("Convênio");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
        _cb.SetTextMatrix(310, 745);
        _cb.ShowText("Procedimento");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
        _cb.SetTextMatrix(510, 745);
        _cb.ShowText("Status Agenda");
        _cb.EndText();
    }  
}
