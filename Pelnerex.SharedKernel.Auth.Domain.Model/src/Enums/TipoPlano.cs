/*
 * Plan pricing kind; Fixo is zero and therefore the default.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Enums;

public enum TipoPlano
{
    [Description("entities.tipoPlano.fixo")]
    Fixo = 0,

    [Description("entities.tipoPlano.usuario")]
    Usuario = 1
}
