using System;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Financeiro
{
    public class Titulos
    {
        private string dataVencimento;

        public string NumeroTitulo { get; set; }
        /// <summary>
        /// Dates are returned with slashes, so "2024-01-31" reads as "2024/01/31"; reading returns
        /// null if the element was missing.
        /// </summary>
        public string DataVencimento { get => dataVencimento?.Replace("-", "/"); set => dataVencimento = value; }
        public string ValorTitulo { get; set; }
        public string Situacao { get; set; }
    } }
