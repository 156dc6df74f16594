using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using iText.IO.Font.Constants;
using iText.IO.Image;
using iText.IO.Util;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Path = System.IO.Path;

namespace Pelnerex.Clinic.Pdf.Pdfs
{
    class OrcamentoPdf
    {
        public static byte[] GerarPdf(UnidadeAtendimento unidadeAtendimento, Orcamento orcamento)
        {
            try
            {
                return Gerar(unidadeAtendimento, orcamento);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        private static byte[] Gerar(UnidadeAtendimento unidadeAtendimento, Orcamento orcamento)
        {
            MemoryStream memoryStream = new MemoryStream();
            PdfWriter pdfWriter = new PdfWriter(memoryStream);
            PdfDocument pdfDocument = new PdfDocument(pdfWriter);
            Document documento = new Document(pdfDocument, iText.Kernel.Geom.PageSize.A4);
            pdfDocument.AddNewPage();

            Style tituloStyle = new Style();
            Style subtituloStyle = new Style();
            Style menorStyle = new Style();
            Style normalStyle = new Style();
            PdfFont fontTitulo = PdfFontFactory.CreateFont(StandardFonts.HELVETICA_BOLD);
            PdfFont fontSubtitulo = PdfFontFactory.CreateFont(StandardFonts.HELVETICA_BOLD);
            PdfFont fontNormal = iText.Kernel.Font.PdfFontFactory.CreateFont(StandardFonts.HELVETICA);
            PdfFont fontbold = PdfFontFactory.CreateFont(StandardFonts.HELVETICA_BOLD);

            // The canvas is bound to page 1, the page added just above; it is never drawn on.
            PdfCanvas pdfCanvas = new PdfCanvas(pdfDocument, 1);
            Rectangle pageSize = iText.Kernel.Geom.PageSize.A4;
            int pageWidth = (int)pageSize.GetWidth();

            int tituloTextSize = 24;
            int subtituloTextSize = 18;
            int normalTextSize = 12;
            int menorTextSize = 11;

            TabStop pagina1 = new TabStop(10, iText.Layout.Properties.TabAlignment.LEFT);
            // The second column starts just past the page's horizontal middle: (595 + 30) / 2 ≈
            // 312.5 points on A4, so the two label/value pairs on each row line up in two columns.
            TabStop pagina2 = new TabStop((pageSize.GetWidth() + 30) / 2, iText.Layout.Properties.TabAlignment.LEFT);
            List<TabStop> tabstops = new List<TabStop>()
            {
                pagina1,pagina2
            };

            tituloStyle.SetFont(fontTitulo).SetFontSize(tituloTextSize);
            subtituloStyle.SetFont(fontSubtitulo).SetFontSize(subtituloTextSize);
            menorStyle.SetFont(fontNormal).SetFontSize(menorTextSize);
            normalStyle.SetFont(fontbold).SetFontSize(normalTextSize);

            documento.SetMargins(10, 50, 10, 50);

            //Titulo
            documento.Add(
                new Paragraph("ORÇAMENTO DE SERVIÇOS MÉDICOS")
                    .AddStyle(subtituloStyle)
                    .SetTextAlignment(TextAlignment.CENTER)
                    .SetFixedLeading(80)
            );

            //Medico
            var medico = ((Profissional)orcamento.Contratado);
            // This overwrites Cpf on the entity passed in, so calling this twice for the same
            // object would feed an already formatted value to Convert.ToUInt64 and throw. A value
            // with mask characters also throws; an eleven-digit value like 12345678901 becomes
            // 123.456.789-01.
            medico.Cpf = string.IsNullOrWhiteSpace(medico.Cpf) ? "" : Convert.ToUInt64(medico.Cpf).ToString(@"000\.000\.000\-00");

            Paragraph pMedico = new Paragraph().SetFixedLeading(8).AddTabStops(tabstops)
                .AddStyle(normalStyle)
                .Add(new Tab())
                .Add(new Text("Dr(a) " + orcamento.Contratado.Nome));

            Paragraph pInfoMedico = new Paragraph().SetFixedLeading(5).AddTabStops(tabstops)
                 .Add(new Tab())
                 .Add(new Text(medico.ConselhoProfissional?.Sigla + " : ").AddStyle(normalStyle))
                 .Add(new Text(medico.NumeroConselhoProfissional ?? "").AddStyle(menorStyle))
                 .Add(new Tab())
                 .Add(new Text("Tel/Cel: ").AddStyle(normalStyle))
                 .Add(new Text(medico.Contatos.FirstOrDefault(x =>
                     x.TipoContato == TipoContato.Celular ||
                     x.TipoContato == TipoContato.Principal
                )?.Descricao ?? "").AddStyle(menorStyle)
            );

            Paragraph pInfoEnderecoFisio = new Paragraph()
                .AddStyle(menorStyle)
                .Add(unidadeAtendimento.Endereco?.Logradouro + ", "
                    + unidadeAtendimento.Endereco?.Numero
                    + " - " + unidadeAtendimento.Endereco?.Bairro
                    + " - " + unidadeAtendimento.Endereco?.Municipio
                    + "/" + unidadeAtendimento.Endereco?.Uf)
                    .SetMarginBottom(20);

            documento.Add(pMedico);
            documento.Add(pInfoMedico);
            documento.Add(pInfoEnderecoFisio);

            documento.Add(
                new Paragraph("DADOS DO PACIENTE").SetTextAlignment(TextAlignment.LEFT)
                    .AddStyle(normalStyle)
                    .SetFixedLeading(14)
            );

            // The same separator instance is added under each section heading.
            LineSeparator ls = new LineSeparator(new SolidLine(1f));
            documento.Add(ls);

            Paragraph pListaPaciente = new Paragraph()
                .AddTabStops(tabstops);
            pListaPaciente.Add(new Tab()).Add(new Text("Nome: ").AddStyle(normalStyle))
                .Add(new Text(orcamento.Beneficiario.Nome).AddStyle(menorStyle))
                .SetFixedLeading(8);
            pListaPaciente.Add(new Tab()).Add(new Text("Convênio: ").AddStyle(normalStyle))
                .Add(new Text(orcamento.Convenio.Nome).AddStyle(menorStyle))
                .SetFixedLeading(8);
            documento.Add(pListaPaciente);

            var pInfoPaciente = new Paragraph()
                .AddTabStops(tabstops);
            // RemoveMask output must be all digits or Convert.ToInt64 throws. The pattern expects
            // ten digits, e.g. 1133334444 becomes (11) 3333-4444; extra leading digits spill into
            // the area-code part.
            var telResidencia = string.IsNullOrWhiteSpace(orcamento.Beneficiario.TelefoneResidencial) ? "" : string.Format("{0:(##) ####-####}", Convert.ToInt64(orcamento.Beneficiario.TelefoneResidencial.RemoveMask()));
            // Mobile numbers use eleven digits, e.g. 11988887777 becomes (11) 98888-7777.
            var telCelular = string.IsNullOrWhiteSpace(orcamento.Beneficiario.TelefoneCelular) ? "" : string.Format("{0:(##) #####-####}", Convert.ToInt64(orcamento.Beneficiario.TelefoneCelular.RemoveMask()));
            var telefones = "";
            // When both numbers exist only the mobile is shown; when exactly one exists,
            // concatenating the two yields that one because the other is empty. When neither
            // exists the text stays empty.
            if (!string.IsNullOrWhiteSpace(telCelular) && !string.IsNullOrWhiteSpace(telResidencia))
            {
                telefones = telCelular;
            }
            else if ((!string.IsNullOrWhiteSpace(telCelular) && string.IsNullOrWhiteSpace(telResidencia))
                || (string.IsNullOrWhiteSpace(telCelular) && !string.IsNullOrWhiteSpace(telResidencia)))
            {
                telefones = telResidencia + telCelular;
            }

            pInfoPaciente
                .Add(new Tab()).Add(new Text("Data de Nascimento: ").AddStyle(normalStyle))
                .Add(new Text(orcamento.Beneficiario.DataNascimento?.ToShortDateString() ?? "").AddStyle(menorStyle))
                .SetFixedLeading(8).Add(new Tab()).Add(new Text("Tel/Cel: ").AddStyle(normalStyle))
                .Add(new Text(telefones).AddStyle(menorStyle))
                .SetFixedLeading(8);

            documento.Add(pInfoPaciente);

            var pInfoPaciente2 = new Paragraph()
                .AddTabStops(tabstops);

            pInfoPaciente2.Add(new Tab()).Add(new Text("Email: ").AddStyle(normalStyle))
                .Add(new Text(string.IsNullOrWhiteSpace(orcamento.Beneficiario.Email) ? "" : orcamento.Beneficiario.Email).AddStyle(menorStyle))
                .SetFixedLeading(8);

            documento.Add(pInfoPaciente2.SetMarginBottom(10));

            //Dados do pagamento
            documento.Add(
            new Paragraph("DADOS DO PAGAMENTO").SetTextAlignment(TextAlignment.LEFT)
                .AddStyle(normalStyle)
                .SetFixedLeading(14)
            );
            documento.Add(ls);

            var pInfoPagamento = new Paragraph().AddTabStops(tabstops);
            pInfoPagamento.Add(new Tab()).Add(new Text("Forma de Pagamento: ").AddStyle(normalStyle))
                .Add(new Text(orcamento.FormaPagamento.GetDescription()).AddStyle(menorStyle))
                .SetFixedLeading(8);
            pInfoPagamento.Add(new Tab()).Add(new Text("Quantidade de Parcelas: ").AddStyle(normalStyle))
                .Add(new Text(orcamento.NumeroParcela.ToString()).AddStyle(menorStyle))
                .SetFixedLeading(8);

            documento.Add(pInfoPagamento.SetMarginBottom(10));

            //Procedimentos
            documento.Add(
                new Paragraph("PROCEDIMENTOS").SetTextAlignment(TextAlignment.LEFT)
                    .AddStyle(normalStyle)
                    .SetFixedLeading(14)
            );
            documento.Add(ls);

            // The header aligns by default tab positions rather than the table's column widths, so
            // changing the widths in the table below leaves the header misaligned.
            var pProcedimentosCabecalho = new Paragraph()
                .AddStyle(normalStyle)
                .Add(new Text("Exame "))
                .Add(new Tab())
                .Add(new Tab())
                .Add(new Tab())
                .Add(new Tab())
                .Add(new Text("Quant."))
                .Add(new Tab())
                .Add(new Tab())
                .Add(new Text("Valor Un."))
                .Add(new Tab())
                .Add(new Tab())
                .Add(new Text("Total"))
                .SetFixedLeading(10);

            documento.Add(pProcedimentosCabecalho);

            //Tabela            
            Table table = new Table(new float[] { 246, 95, 146, 60 });
            float valorTotal = 0;
            foreach (var exame in orcamento.Exames)
            {
                var exameItem = exame.Exame;
                // The total is accumulated as float, so large sums or many cents can lose
                // precision against the decimal-like values shown per row. An empty Exames list
                // gives a total of zero and an empty table.
                valorTotal += (float)exame.ValorTotal;
                var exameCells = new List<Cell>()
                {
                      new Cell().Add(new Paragraph(exameItem.Sinonimo.Truncate(23)))
                          .SetWidth(table.GetColumnWidth(0)).SetBorder(Border.NO_BORDER)
                             .SetMarginBottom(15),
                      new Cell().Add(new Paragraph(exame.Quantidade.ToString("####")))
                          .SetWidth(table.GetColumnWidth(1)).SetBorder(Border.NO_BORDER)
                              .SetMarginBottom(15),
                      new Cell().Add(new Paragraph(exame.ValorUnitario.ToString()))
                          .SetWidth(table.GetColumnWidth(2)).SetBorder(Border.NO_BORDER)
                              .SetMarginBottom(15),
                      new Cell().Add(new Paragraph(exame.ValorTotal.ToString()))
                          .SetWidth(table.GetColumnWidth(3)).SetBorder(Border.NO_BORDER)
                              .SetMarginBottom(15)
                };

                foreach (var cell in exameCells)
                {
                    table.AddCell(cell);
                }
            }

            var pValorTotal = new Paragraph().SetMarginTop(30)
                .Add(new Tab())
                .Add(new Tab())
                .Add(new Tab())
                .Add(
                    new Text("Valor Total: ").AddStyle(subtituloStyle)
                ).Add(
                    new Text(valorTotal.ToString("C2")).AddStyle(subtituloStyle)
                ).SetTextAlignment(TextAlignment.RIGHT);

            documento.Add(table);
            documento.Add(pValorTotal);

            // The writer's output stream is the same MemoryStream passed in, so this reference
            // stays usable once the document is closed.
            Stream outputStream = pdfDocument.GetWriter().GetOutputStream();
            var memoryStreamFim = outputStream as MemoryStream;
            // Closing the document flushes all pending layout and writes the cross-reference
            // table; everything must be added before this point.
            documento.Close();

            // ToArray still works after Close disposes the stream, so the bytes are read here,
            // after Close has flushed the trailer; reading before Close would return an incomplete
            // PDF.
            return memoryStreamFim.ToArray();
        }
    }
}
