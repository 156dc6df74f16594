/*
 * Builds an Excel report of appointments over a date range and returns the workbook as bytes.
 * GerarExcel writes a rich-text title in row 1 and bold headers in row 2, then one row per
 * appointment from row 3, with ReturnValorColumn choosing the procedure value.
 */
using System;
using ClosedXML.Excel;
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.View;
using System.IO;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Model.Extensions;

namespace Pelnerex.Clinic.Excel.Excels
{
    public class ProducaoAtendimentoExcel
    {
        public static byte[] GerarExcel(DateTime inicio, DateTime fim, IList<ProducaoAtendimentoView> atendimentos)
        {
            using(var workbook = new XLWorkbook())
            {
                var worksheet = workbook.Worksheets.Add("Atendimentos");
                // The title cell is merged over the first nine columns and left-aligned.
                worksheet.Range(1, 1, 1, 9).Merge();
                worksheet.Range(1, 1, 1, 9).Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Left);

                // Reads the practitioner name from the first item; an empty list leaves the name
                // blank.
                worksheet.Cell(1, 1).RichText.AddText($"{atendimentos.FirstOrDefault()?.ProfissionalExecutante.Nome} - Período: ").Bold = true;
                worksheet.Cell(1, 1).RichText.AddText($"{inicio.ToString("dd/MM/yyyy")} a {fim.ToString("dd/MM/yyyy")}").Bold = false;

                // Post-increment moves the column after each write, so the ten headers fill
                // columns 1 to 10.
                var row = 2;
                var column = 1;
                string[] headers = { "Data Atendimento", "Paciente", "Email", "Telefone Residencial", "Telefone Celular", "Convênio", "Procedimento", "Status Agenda", "Valor Procedimento", "Valor Repasse" };

                foreach (var header in headers)
                {
                    worksheet.Cell(row, column).Style.Font.Bold = true;
                    worksheet.Cell(row, column++).Value = header;
                }
               
                foreach (var atendimento in atendimentos)
                {
                    // The row advances before writing, so the first appointment lands on row 3.
                    row++;
                    column = 1;
                    worksheet.Cell(row, column++).Value = atendimento.DataAtendimento.ToString("dd/MM/yyyy HH:mm");
                    worksheet.Cell(row, column++).Value = atendimento.Beneficiario.Nome;
                    worksheet.Cell(row, column++).Value = atendimento.Beneficiario.Email;
                    // Digits are parsed as a long, so a value with any non-digit character is
                    // written as it is; leading zeros are dropped before the mask is applied.
                    worksheet.Cell(row, column++).Value = !string.IsNullOrEmpty(atendimento.Beneficiario.TelefoneResidencial)? (long.TryParse(atendimento.Beneficiario.TelefoneResidencial, out var telefoneResidencial) ? String.Format("{0: (##) ####-####}", telefoneResidencial) : atendimento.Beneficiario.TelefoneResidencial): string.Empty;
                    // Like the residential phone but with a five-digit prefix, e.g. 11987654321
                    // becomes " (11) 98765-4321", with the leading space from the format.
                    worksheet.Cell(row, column++).Value = !string.IsNullOrEmpty(atendimento.Beneficiario.TelefoneCelular)? (long.TryParse(atendimento.Beneficiario.TelefoneCelular, out var telefoneCelular) ? String.Format("{0: (##) #####-####}", telefoneCelular) : atendimento.Beneficiario.TelefoneCelular): string.Empty;
                    // The insurer and schedule use ?. so a missing one doesn't throw, but the
                    // patient and procedure are read directly.
                    worksheet.Cell(row, column++).Value = atendimento.Convenio?.Nome;
                    worksheet.Cell(row, column++).Value = atendimento.Exame.Codigo;
                    worksheet.Cell(row, column++).Value = atendimento.Agenda?.StatusAgendamento.GetDescription();
                    worksheet.Cell(row, column++).Value = ReturnValorColumn(atendimento);
                    // Both money columns are written as culture-formatted text, not as numbers.
                    worksheet.Cell(row, column++).Value = atendimento.ValorTotalRepasse.ToString();
                }

                // This runs after all rows are filled, so each width fits its longest value.
                worksheet.Columns().AdjustToContents();
                
                // The bytes are copied out before the using block disposes the workbook.
                MemoryStream stream = new MemoryStream();
                workbook.SaveAs(stream);

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Uses the financial movement's final value if one exists, otherwise the procedure price,
        /// otherwise an empty string.
        /// </summary>
        private static string ReturnValorColumn(ProducaoAtendimentoView atendimento)
        {
            if (atendimento.MovimentacaoFinanceira != null)
            {
                return atendimento.MovimentacaoFinanceira.ValorFinal.ToString();
            }
            else if (atendimento.ExameProcedimento != null)
            {
                return atendimento.ExameProcedimento.Valor.ToString();
            }
            return string.Empty;
        }
    }
}
