using System.Collections.Generic;

namespace Fenbetec.Dominio.ViewModels
{
    /// <summary>
    /// OData answer in the verbose JSON shape: d.results holds the page, d.__count the total.
    /// </summary>
    public class ResultOData<T>
    {
        public ResultOData()
        {
            d = new DadosOData();
        }

        public DadosOData d { get; set; }

        public class DadosOData
        {
            public List<T> results { get; set; }
            public long __count { get; set; }
        }
    }
}
