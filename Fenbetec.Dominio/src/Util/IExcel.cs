/*
 * Builds a spreadsheet from column names and rows of object arrays; one overload returns a Stream,
 * the other writes under a directory and file name and returns a string.
 */
using System.Collections.Generic;
using System.IO;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Util
{
    public interface IExcel
    {
        Stream GeraExcel(IEnumerable<string> campos, IEnumerable<object[]> dados, CorExcel cor, List<string> erros = null, IEnumerable<IEnumerable<string>> cabecalho = null, IEnumerable<IEnumerable<object>> rodape = null);
        /// <summary>
        /// Errors list, header rows and footer rows are optional, null by default.
        /// </summary>
        string GeraExcel(string dir, IEnumerable<string> campos, IEnumerable<object[]> dados, string nomeArquivo, CorExcel cor, List<string> erros = null, IEnumerable<IEnumerable<string>> cabecalho = null, IEnumerable<IEnumerable<object>> rodape = null);
    }
}
