/*
 * Tracks the status of a clinic attendance, each member carrying a dotted Description key under
 * the statusAtendimentoClinica prefix. Members are declared in a different order from their
 * values, so code that lists them through Enum.GetValues receives them sorted numerically rather
 * than as written.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum StatusAtendimento
{
    /// <summary>
    /// Defined values are 0 to 12 plus 19 and 20; integers 13 to 18 cast to this enum match no
    /// member.
    /// </summary>
    [Description("entities.statusAtendimentoClinica.aguardandoProfissional")]
    AguardandoProfissional = 2,

    [Description("entities.statusAtendimentoClinica.disponivelFaturamento")]
    DisponivelFaturamento = 19,
    
    [Description("entities.statusAtendimentoClinica.faturado")]
    Faturado = 20,

    /// <summary>
    /// Cancelado is 0, so a StatusAtendimento left at its default equals Cancelado rather than any
    /// waiting state.
    /// </summary>
    [Description("entities.statusAtendimentoClinica.cancelado")]
    Cancelado = 0,

    [Description("entities.statusAtendimentoClinica.aguardandoExecucaoExame")]
    AguardandoExecucaoExame = 3,

    [Description("entities.statusAtendimentoClinica.aguardandoValoracaoExames")]
    AguardandoValoracaoExames = 11,

    [Description("entities.statusAtendimentoClinica.naoFaturado")]
    NaoFaturado = 1,
    
    [Description("entities.statusAtendimentoClinica.contratadoExecutanteSemConvenio")]
    ContratadoExecutanteSemConvenio = 5,

    [Description("entities.statusAtendimentoClinica.profissionalSemCbo")]
    ProfissionalSemCbo = 6,
    
    [Description("entities.statusAtendimentoClinica.aguardandoExecucaoDespesa")]
    AguardandoExecucaoDespesa = 4,

    [Description("entities.statusAtendimentoClinica.aguardandoValoracaoDespesas")]
    AguardandoValoracaoDespesas = 10,

    [Description("entities.statusAtendimentoClinica.aguardandoConvenio")]
    AguardandoConvenio = 7,

    [Description("entities.statusAtendimentoClinica.aguardandoCartaoConvenio")]
    AguardandoCartaoConvenio = 8,

    [Description("entities.statusAtendimentoClinica.profissionalSolicitanteSemConvenio")]
    ProfissionalSolicitanteSemConvenio = 9,

    [Description("entities.statusAtendimentoClinica.aguardandoCnpj")]
    AguardandoCnpj = 12,
}
