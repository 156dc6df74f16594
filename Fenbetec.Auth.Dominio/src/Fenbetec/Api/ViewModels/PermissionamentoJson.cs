/*
 * Holds six boolean permission flags and a list of extra Recurso entries. The list is created
 * empty when the object is constructed.
 */
using Fenbetec.Auth.Dominio.Entidades;
using System.Collections.Generic;

namespace Fenbetec.Api.ViewModels
{
    public class PermissionamentoJson
    {
        public bool View { get; set; }
        public bool Update { get; set; }
        public bool Create { get; set; }
        public bool Delete { get; set; }
        public bool Show { get; set; }
        public bool Auditar { get; set; }
        public IList<Recurso> Extra { get; set; }

        public PermissionamentoJson()
        {
            // A new instance always reaches this line with Extra null, since the property has no
            // initializer. Callers can therefore add to Extra without a null check.
            Extra = Extra ?? new List<Recurso>();
        }
    }
}
