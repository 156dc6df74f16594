/*
 * Lists agreement kinds, with Operadora as 0 and so the default value of any unset field.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum TipoConvenio
    {
        [Description("entities.tipoConvenio.operadora")]
        Operadora = 0,

        [Description("entities.tipoConvenio.particular")]
        Particular = 1,
        /// <summary>
        /// Alias of Particular with the same value 1 and no attributes; formatting 1 may yield
        /// either name.
        /// </summary>
        PARTICULAR = Particular,

        [Description("entities.tipoConvenio.balcao")]
        Balcao = 2, 
    }
}
