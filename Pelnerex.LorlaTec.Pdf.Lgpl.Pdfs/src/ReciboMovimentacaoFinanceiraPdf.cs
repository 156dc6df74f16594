/*
 * Builds a medical-services receipt as PDF bytes, drawing every element at absolute coordinates on
 * the A4 direct-content layer. Each page holds two copies of the same receipt, an upper and a
 * lower one, split by a dashed cut line. GerarPdf sets up the shared thread-static document,
 * stream and canvas, then for each page of up to ten executed procedures calls Cabecalho, Conteudo
 * and Rodape once with _primeiraVia true and once with it false. The helpers read that flag to
 * choose upper or lower Y coordinates, so it must be set before each trio of calls.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// All state sits in thread-static fields, so calls on different threads each get their own
    /// document and canvas.
    /// </summary>
    class ReciboMovimentacaoFinanceiraPdf
    {
        [ThreadStatic]
        private static Document _doc;
        [ThreadStatic]
        private static MemoryStream _output;
        [ThreadStatic]
        private static PdfContentByte _cb;
        [ThreadStatic]
        private static bool _primeiraVia;

        /// <summary>
        /// Flattens the executed procedures of all guides, lays them out ten per page with two
        /// copies each, and returns the finished bytes. An empty list still yields one page with
        /// header, empty table, footer and "1 de 1".
        /// </summary>
        public static byte[] GerarPdf(MovimentacaoFinanceira movimentacaoFinanceira, List<GuiaSpSadt> guias)
        {
            _doc = new Document(PageSize.A4, 30, 30, 50, 30);
            _output = new MemoryStream();
            PdfWriter writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle("RECIBO");
            _doc.Open();

            _cb = writer.DirectContent;
            _cb.SetLineWidth(0.5f);

            // Procedures keep the guides' order and, within each guide, their own order; that
            // order decides which page each one lands on.
            var procedimentosExecutados = guias.SelectMany(x => x.ProcedimentosExecutados).ToList();

            try
            {
                // Up to ten procedures fit the ten-row table of one copy, so a single page is
                // drawn with the fixed label "1 de 1".
                if (procedimentosExecutados.Count <= 10)
                {
                    _primeiraVia = true;
                    Cabecalho(movimentacaoFinanceira);
                    Conteudo(procedimentosExecutados, "1 de 1");
                    Rodape(movimentacaoFinanceira);

                    _primeiraVia = false;
                    Cabecalho(movimentacaoFinanceira);
                    Conteudo(procedimentosExecutados, "1 de 1");
                    Rodape(movimentacaoFinanceira);
                }
                else
                {
                    // Ceiling division: 25 procedures give 25 / 10 = 2 plus 1 for the remainder 5,
                    // so 3 pages; 20 give exactly 2.
                    int paginas = procedimentosExecutados.Count / 10;
                    paginas += (procedimentosExecutados.Count % 10) != 0 ? 1 : 0;
                    int skip = 0;
                    for (int i = 1; i <= paginas; i++)
                    {
                        // The first page is already open after _doc.Open(), so the new page and
                        // the 10-item offset start only from the second iteration; page i takes
                        // items from (i-1)*10.
                        if (i > 1)
                        {
                            _doc.NewPage();
                            skip += 10;
                        }

                        // Lazy query, enumerated by each of the two Conteudo calls, so both copies
                        // list the same items.
                        var procedimentosPagina = procedimentosExecutados.Skip(skip).Take(10);

                        _primeiraVia = true;
                        Cabecalho(movimentacaoFinanceira);
                        Conteudo(procedimentosPagina, i + " de " + paginas);
                        Rodape(movimentacaoFinanceira);

                        _primeiraVia = false;
                        Cabecalho(movimentacaoFinanceira);
                        Conteudo(procedimentosPagina, i + " de " + paginas);
                        Rodape(movimentacaoFinanceira);
                    }
                }

                // Closing the document finishes writing the PDF into _output; the bytes are
                // complete only after this call.
                _doc.Close();
                return _output.ToArray();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Draws the title, contractor block, grey payer band with name, document and payment
        /// method, and the grey table header, for the copy chosen by _primeiraVia. Upper-copy Y
        /// values lie between 804 and 660, lower ones between 393 and 258.
        /// </summary>
        private static void Cabecalho(MovimentacaoFinanceira movimentacaoFinanceira)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 16);
            _cb.SetTextMatrix(170, _primeiraVia ? 804 : 393);
            _cb.ShowText("RECIBO DE SERVIÇOS MÉDICOS");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, _primeiraVia ? 766 : 365);
            _cb.ShowText("Médico/Prestador: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(110, _primeiraVia ? 766 : 365);
            _cb.ShowText(movimentacaoFinanceira.Faturamento.Contratado.Nome);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(430, _primeiraVia ? 766 : 365);
            _cb.ShowText("CPF/CNPJ: ");
            _cb.EndText();

            // A Profissional contractor shows a CPF; anything else is cast to Prestador and shows
            // a CNPJ; an empty number shows nothing. Int64 conversion drops leading zeros and the
            // 0 mask digits restore them: "01234567890" becomes 1234567890 and prints
            // "012.345.678-90".
            var cpfCnpj = movimentacaoFinanceira.Faturamento.Contratado is Profissional 
                ? (!string.IsNullOrEmpty(((Profissional)movimentacaoFinanceira.Faturamento.Contratado).Cpf)? Convert.ToInt64(((Profissional) movimentacaoFinanceira.Faturamento.Contratado).Cpf).ToString(@"000\.000\.000\-00") : string.Empty) 
                : (!string.IsNullOrEmpty(((Prestador)movimentacaoFinanceira.Faturamento.Contratado).Cnpj)?Convert.ToInt64(((Prestador)movimentacaoFinanceira.Faturamento.Contratado).Cnpj).ToString(@"00\.000\.000\/0000\-00"):string.Empty);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(490, _primeiraVia ? 766 : 365);
            _cb.ShowText(cpfCnpj);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, _primeiraVia ? 752 : 349);
            _cb.ShowText("Endereço: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(75, _primeiraVia ? 752 : 349);
            _cb.ShowText(movimentacaoFinanceira.Faturamento.Contratado.Endereco ?? string.Empty);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(430, _primeiraVia ? 752 : 349);
            _cb.ShowText("Telefone: ");
            _cb.EndText();

            var telefoneComercial = string.Empty;
            // Only the last commercial telephone contact is shown, otherwise the text stays empty.
            // Under 11 characters gets the landline mask, so "1133334444" prints "(11) 3333-4444";
            // "11933334444" prints "(11) 93333-4444". The # placeholders do not pad leading zeros.
            if (movimentacaoFinanceira.Faturamento.Contratado.Contatos.Any(x => x.TipoContato == TipoContato.TelefoneComercial))
            {
                var telComercial = movimentacaoFinanceira.Faturamento.Contratado.Contatos.LastOrDefault(x => x.TipoContato == TipoContato.TelefoneComercial);
                if (telComercial.Descricao.Length < 11)
                {
                    telefoneComercial = Convert.ToInt64(telComercial.Descricao).ToString(@"(##) ####-####");
                }
                else
                {
                    telefoneComercial = Convert.ToInt64(telComercial.Descricao).ToString(@"(##) #####-####");
                }
            }
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(480, _primeiraVia ? 752 : 349);
            _cb.ShowText(telefoneComercial);
            _cb.EndText();

            //DADOS DO PAGADOR
            _cb.SetRgbColorFill(210, 210, 210);
            // Grey band 20 points high behind the payer title; the fill colour goes back to black
            // afterwards because text is painted with the current fill colour.
            _cb.MoveTo(0, _primeiraVia ? 740 : 337);
            _cb.LineTo(850, _primeiraVia ? 740 : 337);
            _cb.LineTo(850, _primeiraVia ? 720 : 317);
            _cb.LineTo(0, _primeiraVia ? 720 : 317);
            _cb.Fill();
            _cb.SetRgbColorFill(0, 0, 0);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12);
            _cb.SetTextMatrix(20, _primeiraVia ? 725 : 322);
            _cb.ShowText("DADOS DO PAGADOR");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, _primeiraVia ? 705 : 302);
            _cb.ShowText("Nome:");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(65, _primeiraVia ? 705 : 302);
            _cb.ShowText(movimentacaoFinanceira.Pessoa.NomeFantasia);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(430, _primeiraVia ? 705 : 302);
            _cb.ShowText((movimentacaoFinanceira.Pessoa.CpfCnpj ?? string.Empty).Length > 11 ? "CNPJ:" : "CPF:");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(460, _primeiraVia ? 705 : 302);
            // The payer's document gets the CNPJ mask when it has more than eleven digits and the
            // CPF mask otherwise. A null string converts to 0 and prints as "000.000.000-00".
            _cb.ShowText(Convert.ToInt64(movimentacaoFinanceira.Pessoa.CpfCnpj).ToString((movimentacaoFinanceira.Pessoa.CpfCnpj ?? string.Empty).Length > 11 ? @"00\.000\.000\/0000\-00" : @"000\.000\.000\-00"));
            _cb.EndText();
            
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, _primeiraVia ? 691 : 289);
            _cb.ShowText("Forma de Pagamento: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(130, _primeiraVia ? 691 : 289);
            // GetDescription comes from Fenbetec.Dominio.Extensoes.
            _cb.ShowText(movimentacaoFinanceira.FormaPagamento.GetDescription());
            _cb.EndText();

            //CABEÇALHO DA TABELA
            _cb.SetRgbColorFill(210, 210, 210);
            // Grey band 15 points high behind the column titles, whose X positions 20, 190, 375
            // and 460 match the ones Conteudo uses for each row.
            _cb.MoveTo(0, _primeiraVia ? 675 : 273);
            _cb.LineTo(850, _primeiraVia ? 675 : 273);
            _cb.LineTo(850, _primeiraVia ? 660 : 258);
            _cb.LineTo(0, _primeiraVia ? 660 : 258);
            _cb.Fill();
            _cb.SetRgbColorFill(0, 0, 0);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, _primeiraVia ? 665 : 263);
            _cb.ShowText("Procedimento");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(190, _primeiraVia ? 665 : 263);
            _cb.ShowText("Paciente");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(375, _primeiraVia ? 665 : 263);
            _cb.ShowText("Quant.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(460, _primeiraVia ? 665 : 263);
            _cb.ShowText("Valor");
            _cb.EndText();
        }

        /// <summary>
        /// Writes one row per procedure, each 15 points below the previous, then the page label.
        /// The upper copy's rows fall at 645, 630 and down to 510 for the tenth; the lower copy
        /// runs from 242 to 107, above its footer box.
        /// </summary>
        private static void Conteudo(IEnumerable<ProcedimentoExecutado> conteudos, string paginacao)
        {
            var altura = (_primeiraVia ? 660 : 257);
            var linhaLista = 0;
            foreach (var conteudo in conteudos)
            {
                linhaLista++;
                altura -= 15;

                // Even rows get a light grey band from 8 points above to 5 points below the
                // baseline, giving alternating stripes; fill returns to black before the text.
                if (linhaLista % 2 == 0)
                {
                    _cb.SetRgbColorFill(245, 245, 245);
                    _cb.MoveTo(0, altura + 8);
                    _cb.LineTo(850, altura + 8);
                    _cb.LineTo(850, altura - 5);
                    _cb.LineTo(0, altura - 5);
                    _cb.Fill();
                    _cb.SetRgbColorFill(0, 0, 0);
                }

                _cb.SetColorStroke(BaseColor.Black);

                // One text object holds all four cells of the row; each SetTextMatrix moves to a
                // column start without closing it.
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(20, altura);
                _cb.ShowText(conteudo.ProcedimentoSolicitado.AtendimentoClinicaExame.Exame
                    .Descricao.ToLower()
                    .Truncate(33));

                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(190, altura);
                _cb.ShowText(conteudo.GuiaSpSadt.Beneficiario.Nome);

                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(375, altura);
                _cb.ShowText(conteudo.QuantidadeExecutada.ToString());

                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(460, altura);
                _cb.ShowText(conteudo.ValorUnitario.ToString("C"));
                _cb.EndText();
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            // The label sits below the upper copy's signature names at 431, above the cut line, or
            // near the bottom edge at 20 for the lower copy.
            _cb.SetTextMatrix(275, _primeiraVia ? 431 : 20);
            _cb.ShowText(paginacao);
            _cb.EndText();
        }

        /// <summary>
        /// Draws the total box, two signature lines with the contractor name on the left and the
        /// payer name on the right, and for the upper copy only the dashed cut line.
        /// </summary>
        private static void Rodape(MovimentacaoFinanceira movimentacaoFinanceira)
        {
            // Back to a solid line, since the dash pattern set at the end of the upper copy would
            // otherwise apply to the lower copy's box and signature lines.
            _cb.SetLineDash(0f);
            // The box's amount comes from ValorFinal, not from a sum of the listed rows.
            _cb.Rectangle(450, _primeiraVia ? 481 : 78, 135, 20);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(480, _primeiraVia ? 489 : 86);
            _cb.ShowText("Valor: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(515, _primeiraVia ? 489 : 86);
            _cb.ShowText(movimentacaoFinanceira.ValorFinal.ToString("C"));
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(10, _primeiraVia ? 451 : 40);
            _cb.LineTo(245, _primeiraVia ? 451 : 40);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(10, _primeiraVia ? 441 : 30);
            _cb.ShowText(movimentacaoFinanceira.Faturamento.Contratado.Nome);
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(340, _primeiraVia ? 451 : 40);
            _cb.LineTo(585, _primeiraVia ? 451 : 40);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(340, _primeiraVia ? 441 : 30);
            _cb.ShowText(movimentacaoFinanceira.Pessoa.NomeFantasia);
            _cb.EndText();

            // Y 421 is half the 842-point A4 height, so this line divides the two copies; it is
            // drawn once, with the upper copy.
            if (_primeiraVia)
            {
                _cb.SetColorStroke(BaseColor.Black);
                _cb.SetLineDash(3f, 3f);
                _cb.MoveTo(0, 421);
                _cb.LineTo(600, 421);
                _cb.Stroke();
            }
        }
    }
}
