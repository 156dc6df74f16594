// Stand-in for WebApiContrib.Formatting.Xlsx (not served): writes a value (a list of objects or
// one object) as an xlsx sheet with EPPlus, one row per item and one column per public property;
// mainHeaderStyle styles the whole sheet and headerStyle the header row over it.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace WebApiContrib.Formatting.Xlsx
{
    public class XlsxMediaTypeFormatter : MediaTypeFormatter
    {
        private readonly bool _includeHeaderRow;
        private readonly bool _autoColumnWidths;
        private readonly bool _useFormulas;
        private readonly double _maxColWidth;
        private readonly Action<ExcelStyle> _mainHeaderStyle;
        private readonly Action<ExcelStyle> _headerStyle;

        public XlsxMediaTypeFormatter(bool includeHeaderRow = true, bool autoColumnWidths = true, bool useFormulas = false,
                                      double maxColWidth = 0, Action<ExcelStyle> mainHeaderStyle = null, Action<ExcelStyle> headerStyle = null)
        {
            _includeHeaderRow = includeHeaderRow;
            _autoColumnWidths = autoColumnWidths;
            _useFormulas = useFormulas;
            _maxColWidth = maxColWidth;
            _mainHeaderStyle = mainHeaderStyle;
            _headerStyle = headerStyle;
            SupportedMediaTypes.Add(new MediaTypeHeaderValue("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"));
        }

        public override bool CanReadType(Type type) => false;

        public override bool CanWriteType(Type type) => true;

        public override Task WriteToStreamAsync(Type type, object value, Stream writeStream, HttpContent content, TransportContext transportContext)
        {
            var itens = value is IEnumerable lista && !(value is string) ? lista.Cast<object>().ToList() : new[] { value }.Where(v => v != null).ToList();
            var tipoItem = itens.FirstOrDefault()?.GetType() ?? ElementType(type);
            // Every readable property becomes a column here; the library also honours its
            // ExcelColumn and ExcelDocument attributes (header, order, ignore, file name), which
            // this stub ignores.
            var propriedades = tipoItem.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();

            using (var pacote = new ExcelPackage())
            {
                var planilha = pacote.Workbook.Worksheets.Add("Data");
                var linha = 1;
                if (_includeHeaderRow)
                {
                    for (var c = 0; c < propriedades.Count; c++) planilha.Cells[linha, c + 1].Value = propriedades[c].Name;
                    linha++;
                }

                foreach (var item in itens)
                {
                    for (var c = 0; c < propriedades.Count; c++)
                    {
                        var valor = propriedades[c].GetValue(item);
                        var celula = planilha.Cells[linha, c + 1];
                        if (_useFormulas && valor is string texto && texto.StartsWith("="))
                            celula.Formula = texto.Substring(1);
                        else
                            celula.Value = valor;
                    }
                    linha++;
                }

                if (propriedades.Count > 0)
                {
                    if (_mainHeaderStyle != null && planilha.Dimension != null) _mainHeaderStyle(planilha.Cells[planilha.Dimension.Address].Style);
                    if (_includeHeaderRow && _headerStyle != null) _headerStyle(planilha.Cells[1, 1, 1, propriedades.Count].Style);
                    if (_autoColumnWidths && planilha.Dimension != null) planilha.Cells[planilha.Dimension.Address].AutoFitColumns();
                    for (var c = 1; _maxColWidth > 0 && c <= propriedades.Count; c++)
                        planilha.Column(c).Width = Math.Min(planilha.Column(c).Width, _maxColWidth);
                }

                pacote.SaveAs(writeStream);
            }
            return Task.FromResult(0);
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            var enumeravel = type.GetInterfaces().Concat(new[] { type })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));
            return enumeravel?.GetGenericArguments()[0] ?? type;
        }
    }
}
