/*
 * Lifecycle states of a contract, numbered in steps of five. Each Description holds a dotted key
 * string named after the member.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Enums;

public enum StatusContratoAuth
{
    /// <summary>
    /// Zero is the enum default, so an unset status reads as Cancelado.
    /// </summary>
    [Description("entities.statusContratoAuth.cancelado")]
    Cancelado = 0,

    [Description("entities.statusContratoAuth.experiencia")]
    Experiencia = 5,

    [Description("entities.statusContratoAuth.ativo")]
    Ativo = 10,

    [Description("entities.statusContratoAuth.encerrado")]
    Encerrado = 15,

    [Description("entities.statusContratoAuth.suspenso")]
    Suspenso = 20,

    [Description("entities.statusContratoAuth.inativo")]
    Inativo = 25,

    [Description("entities.statusContratoAuth.modificadoPelaAdministracao")]
    ModificadoPelaAdministracao = 30
}
