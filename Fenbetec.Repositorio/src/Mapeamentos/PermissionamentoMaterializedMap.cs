/*
 * Maps PermissionamentoMaterialized as a read-only view.
 */
using Fenbetec.Dominio.Views;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Fenbetec.Repositorio.Mapeamentos
{
    /// <summary>
    /// View materializada de permissões: como ContratoMaterializedMap.
    /// </summary>
    public class PermissionamentoMaterializedMap : IAutoMappingOverride<PermissionamentoMaterialized>
    {
        public void Override(AutoMapping<PermissionamentoMaterialized> mapping)
        {
            // ReadOnly keeps NHibernate from writing rows, SchemaAction.None keeps schema
            // generation from creating or altering it, and the three audit properties are left out
            // of the mapping.
            mapping.ReadOnly();
            mapping.SchemaAction.None();
            mapping.IgnoreProperty(x => x.Version);
            mapping.IgnoreProperty(x => x.CriadoEm);
            mapping.IgnoreProperty(x => x.UltimaAlteracao);
        }
    }
}
