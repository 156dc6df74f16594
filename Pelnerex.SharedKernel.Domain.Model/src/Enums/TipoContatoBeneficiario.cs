/*
 * Enumerates kinds of beneficiary contact, each with a Description key under
 * enum.tipoContatoBeneficiario.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum TipoContatoBeneficiario
    {
        [Description("enum.tipoContatoBeneficiario.beneficiario")]
        Beneficiario = 1,
        /// <summary>
        /// Only Beneficiario is numbered explicitly, so the rest follow as 2 through 6 and
        /// inserting a member would shift later stored values.
        /// </summary>
        [Description("enum.tipoContatoBeneficiario.responsavel")]
        Responsavel,
        [Description("enum.tipoContatoBeneficiario.mae")]
        Mae,
        [Description("enum.tipoContatoBeneficiario.pai")]
        Pai,
        [Description("enum.tipoContatoBeneficiario.avoFeminino")]
        AvoFeminino,
        [Description("enum.tipoContatoBeneficiario.avoMasculino")]
        AvoMasculino
    }
}
