/*
 * Rates stock on a 0 to 30 scale in steps of 10; declared order differs, but numerically
 * Indisponivel < EstoqueBaixo < Normal < EstoqueAlto, and Indisponivel is the default.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum StatusEstoque
{
    [Description("entities.statusEstoque.normal")]
    Normal = 20,

    [Description("entities.statusEstoque.estoqueBaixo")]
    EstoqueBaixo = 10,

    [Description("entities.statusEstoque.estoqueAlto")]
    EstoqueAlto = 30,

    [Description("entities.statusEstoque.indisponivel")]
    Indisponivel = 0,
}
