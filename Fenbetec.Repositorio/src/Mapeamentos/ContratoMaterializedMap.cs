using Fenbetec.Dominio.Views;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Fenbetec.Repositorio.Mapeamentos
{
    /// <summary>
    /// Views materializadas (DBScripts/MaterializedViews): só leitura, fora do schema, sem
    /// Version, CriadoEm e UltimaAlteracao.
    /// </summary>
    public class ContratoMaterializedMap : IAutoMappingOverride<ContratoMaterialized>
    {
        public void Override(AutoMapping<ContratoMaterialized> mapping)
        {
            mapping.ReadOnly();
            mapping.SchemaAction.None();
            mapping.IgnoreProperty(x => x.Version);
            mapping.IgnoreProperty(x => x.CriadoEm);
            mapping.IgnoreProperty(x => x.UltimaAlteracao);
        }
    }
}
