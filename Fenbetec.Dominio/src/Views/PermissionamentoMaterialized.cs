/*
 * Each row maps a profile id, a resource name and action, an access flag and a permission id; the
 * class holds no logic of its own.
 */
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Dominio.Views
{
    /// <summary>
    /// Row of the PERMISSIONAMENTOMATERIALIZED view (DBScripts/MaterializedViews).
    /// </summary>
    public class PermissionamentoMaterialized : EntidadeBase
    {
        public long PerfilId { get; set; }
        public string RecursoNome { get; set; }
        public string RecursoAcao { get; set; }
        public bool Acesso { get; set; }
        public long PermissaoId { get; set; }
    }
}
