using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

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
            Rectangle pageSize = PageSize.A4;
            // Margins top 10, right 50, bottom 10, left 50: the text runs from x 50 to 545 and
            // from y 832 down to 10.
            Document documento = new Document(pageSize, 50, 50, 10, 10);
            PdfWriter pdfWriter = PdfWriter.GetInstance(documento, memoryStream);
            documento.AddTitle("Orçamento");
            documento.Open();

            BaseFont fontTitulo = BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.CP1252, false);
            BaseFont fontSubtitulo = BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.CP1252, false);
            BaseFont fontNormal = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
            BaseFont fontbold = BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.CP1252, false);

            // Everything is drawn on DirectContent at absolute coordinates; y is the baseline of
            // the next line and goes down the page.
            PdfContentByte pdfCanvas = pdfWriter.DirectContent;
            int pageWidth = (int)pageSize.Width;
            float esquerda = documento.LeftMargin;
            float direita = pageSize.Width - documento.RightMargin;
            float y = pageSize.Height - documento.TopMargin;

            int tituloTextSize = 24;
            int subtituloTextSize = 18;
            int normalTextSize = 12;
            int menorTextSize = 11;

            float pagina1 = esquerda + 10;
            // The second column starts just past the page's horizontal middle: (595 + 30) / 2 ≈
            // 312.5 points from the left margin on A4, so the two label/value pairs on each row
            // line up in two columns.
            float pagina2 = esquerda + (pageSize.Width + 30) / 2;

            Font tituloStyle = new Font(fontTitulo, tituloTextSize);
            Font subtituloStyle = new Font(fontSubtitulo, subtituloTextSize);
            Font menorStyle = new Font(fontNormal, menorTextSize);
            Font normalStyle = new Font(fontbold, normalTextSize);

            //Titulo
            y -= 80;
            Texto(pdfCanvas, "ORÇAMENTO DE SERVIÇOS MÉDICOS", fontSubtitulo, subtituloTextSize, pageSize.Width / 2, y, Element.ALIGN_CENTER);

            //Medico
            var medico = ((Profissional)orcamento.Contratado);
            // Only the digits are kept by the Cpf setter, so the value stays convertible on a
            // second call. A value with letters throws; an eleven-digit value like 12345678901
            // becomes 123.456.789-01.
            medico.Cpf = string.IsNullOrWhiteSpace(medico.Cpf) ? "" : Convert.ToUInt64(medico.Cpf).ToString(@"000\.000\.000\-00");

            y -= 24;
            y = Par(pdfCanvas, "Dr(a) " + orcamento.Contratado.Nome, "", normalStyle, menorStyle, pagina1, direita, y);

            var contato = medico.Contatos.FirstOrDefault(x =>
                     x.TipoContato == TipoContato.Celular ||
                     x.TipoContato == TipoContato.Principal
                )?.Descricao ?? "";
            y = Linha(pdfCanvas, y, normalStyle, menorStyle, pagina1, pagina2, direita,
                medico.ConselhoProfissional?.Sigla + " : ", medico.NumeroConselhoProfissional ?? "",
                "Tel/Cel: ", contato);

            y = Par(pdfCanvas, "", unidadeAtendimento.Endereco?.Logradouro + ", "
                    + unidadeAtendimento.Endereco?.Numero
                    + " - " + unidadeAtendimento.Endereco?.Bairro
                    + " - " + unidadeAtendimento.Endereco?.Municipio
                    + "/" + unidadeAtendimento.Endereco?.Uf, normalStyle, menorStyle, esquerda, direita, y);
            y -= 20;

            y = Secao(pdfCanvas, "DADOS DO PACIENTE", fontbold, normalTextSize, esquerda, direita, y);

            y = Linha(pdfCanvas, y, normalStyle, menorStyle, pagina1, pagina2, direita,
                "Nome: ", orcamento.Beneficiario.Nome, "Convênio: ", orcamento.Convenio.Nome);

            // A phone whose digits do not parse as a long is shown as typed. The pattern expects
            // ten digits, e.g. 1133334444 becomes (11) 3333-4444; extra leading digits spill into
            // the area-code part.
            var telResidencia = string.IsNullOrWhiteSpace(orcamento.Beneficiario.TelefoneResidencial) ? "" : long.TryParse(orcamento.Beneficiario.TelefoneResidencial.RemoveMask(), out var telefoneResidencial) ? string.Format("{0:(##) ####-####}", telefoneResidencial) : orcamento.Beneficiario.TelefoneResidencial;
            // Mobile numbers use eleven digits, e.g. 11988887777 becomes (11) 98888-7777.
            var telCelular = string.IsNullOrWhiteSpace(orcamento.Beneficiario.TelefoneCelular) ? "" : long.TryParse(orcamento.Beneficiario.TelefoneCelular.RemoveMask(), out var telefoneCelular) ? string.Format("{0:(##) #####-####}", telefoneCelular) : orcamento.Beneficiario.TelefoneCelular;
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

            y = Linha(pdfCanvas, y, normalStyle, menorStyle, pagina1, pagina2, direita,
                "Data de Nascimento: ", orcamento.Beneficiario.DataNascimento?.ToShortDateString() ?? "",
                "Tel/Cel: ", telefones);

            y = Par(pdfCanvas, "Email: ", string.IsNullOrWhiteSpace(orcamento.Beneficiario.Email) ? "" : orcamento.Beneficiario.Email, normalStyle, menorStyle, pagina1, direita, y);
            y -= 10;

            //Dados do pagamento
            y = Secao(pdfCanvas, "DADOS DO PAGAMENTO", fontbold, normalTextSize, esquerda, direita, y);

            y = Linha(pdfCanvas, y, normalStyle, menorStyle, pagina1, pagina2, direita,
                "Forma de Pagamento: ", orcamento.FormaPagamento.GetDescription(),
                "Quantidade de Parcelas: ", orcamento.NumeroParcela.ToString());
            y -= 10;

            //Procedimentos
            y = Secao(pdfCanvas, "PROCEDIMENTOS", fontbold, normalTextSize, esquerda, direita, y);

            // The columns of the exams table, 246/95/146/60 scaled to the 495 points between the
            // margins; the header is written at the same positions.
            float[] colunas = { esquerda, esquerda + 223, esquerda + 309, esquerda + 441 };
            string[] cabecalho = { "Exame ", "Quant.", "Valor Un.", "Total" };
            y -= normalTextSize;
            for (var c = 0; c < colunas.Length; c++)
            {
                Texto(pdfCanvas, cabecalho[c], fontbold, normalTextSize, colunas[c], y, Element.ALIGN_LEFT);
            }
            y -= 10;

            //Tabela            
            float valorTotal = 0;
            foreach (var exame in orcamento.Exames)
            {
                var exameItem = exame.Exame;
                // The total is accumulated as float, so large sums or many cents can lose
                // precision against the decimal-like values shown per row. An empty Exames list
                // gives a total of zero and an empty table.
                valorTotal += (float)exame.ValorTotal;

                // A row that no longer fits above the bottom margin starts a new page.
                if (y - 27 < documento.BottomMargin)
                {
                    documento.NewPage();
                    y = pageSize.Height - documento.TopMargin;
                }
                y -= 12;
                var celulas = new[] { exameItem.Sinonimo.Truncate(23), exame.Quantidade.ToString("####"), exame.ValorUnitario.ToString(), exame.ValorTotal.ToString() };
                for (var c = 0; c < colunas.Length; c++)
                {
                    Texto(pdfCanvas, celulas[c], fontNormal, normalTextSize, colunas[c], y, Element.ALIGN_LEFT);
                }
                y -= 15;
            }

            if (y - 48 < documento.BottomMargin)
            {
                documento.NewPage();
                y = pageSize.Height - documento.TopMargin;
            }
            y -= 30 + subtituloTextSize;
            Texto(pdfCanvas, "Valor Total: " + valorTotal.ToString("C2"), fontSubtitulo, subtituloTextSize, direita, y, Element.ALIGN_RIGHT);

            // Closing the document flushes the last page and writes the cross-reference table;
            // everything must be added before this point.
            documento.Close();

            // ToArray still works after Close disposes the stream, so the bytes are read here,
            // after Close has flushed the trailer; reading before Close would return an incomplete
            // PDF.
            return memoryStream.ToArray();
        }

        /// <summary>
        /// One line of text at x, y in the given font, aligned on x.
        /// </summary>
        private static void Texto(PdfContentByte cb, string texto, BaseFont fonte, float tamanho, float x, float y, int alinhamento)
        {
            cb.BeginText();
            cb.SetFontAndSize(fonte, tamanho);
            cb.ShowTextAligned(alinhamento, texto ?? "", x, y, 0);
            cb.EndText();
        }

        /// <summary>
        /// A section heading with a 1 pt separator line under it across the margins; returns the
        /// y for the next line.
        /// </summary>
        private static float Secao(PdfContentByte cb, string titulo, BaseFont fonte, float tamanho, float esquerda, float direita, float y)
        {
            y -= 14;
            cb.BeginText();
            cb.SetFontAndSize(fonte, tamanho);
            cb.SetTextMatrix(esquerda, y);
            cb.ShowText(titulo);
            cb.EndText();

            y -= 5;
            cb.SetLineWidth(1f);
            cb.MoveTo(esquerda, y);
            cb.LineTo(direita, y);
            cb.Stroke();
            return y - 4;
        }

        /// <summary>
        /// Two label/value pairs side by side, the first in the column from x1 to x2, the second
        /// from x2 to the right margin; returns the y under the longer of the two.
        /// </summary>
        private static float Linha(PdfContentByte cb, float y, Font rotuloFonte, Font valorFonte, float x1, float x2, float direita, string rotulo1, string valor1, string rotulo2, string valor2)
        {
            var y1 = Par(cb, rotulo1, valor1, rotuloFonte, valorFonte, x1, x2 - 5, y);
            var y2 = Par(cb, rotulo2, valor2, rotuloFonte, valorFonte, x2, direita, y);
            return Math.Min(y1, y2);
        }

        /// <summary>
        /// A bold label followed by its value in the column from x to direita, top at y; a long
        /// value wraps inside the column. Returns the y under the last line written.
        /// </summary>
        private static float Par(PdfContentByte cb, string rotulo, string valor, Font rotuloFonte, Font valorFonte, float x, float direita, float y)
        {
            var frase = new Phrase();
            frase.Add(new Chunk(rotulo ?? "", rotuloFonte));
            frase.Add(new Chunk(valor ?? "", valorFonte));

            var ct = new ColumnText(cb);
            ct.SetSimpleColumn(frase, x, 10, direita, y, 14, Element.ALIGN_LEFT);
            ct.Go();
            return ct.YLine - 4;
        }
    }
}
