using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Views
{
    /// <summary>
    /// Row of the CONTRATOMATERIALIZED view (DBScripts/MaterializedViews); INICIO and FIM form the
    /// Periodo.
    /// </summary>
    public class ContratoMaterialized : EntidadeBase
    {
        public long EmpresaId { get; set; }
        public long AppDeployId { get; set; }
        public Periodo Periodo { get; set; }
        public string UrlBase { get; set; }
    }
}
