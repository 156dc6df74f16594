/*
 * Service states for a clinic attendance, with explicit values declared out of order. Its 15
 * members take 0 to 12 plus 19 and 20, so 13 to 18 name no state. Each member carries Portuguese
 * display text in Description and a key under main.statusAtendimentoClinica in EnumMember.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum StatusAtendimentoClinica
    {
        [Description("Aguardando Profissional Solicitante")]
        [EnumMember(Value = "main.statusAtendimentoClinica.aguardandoProfissional")]
        AguardandoProfissional = 2,

        [Description("Disponível para Faturamento")]
        [EnumMember(Value = "main.statusAtendimentoClinica.disponivelFaturamento")]
        DisponivelFaturamento = 19,

        [Description("Faturado")]
        [EnumMember(Value = "main.statusAtendimentoClinica.faturado")]
        Faturado = 20,

        /// <summary>
        /// Cancelado is 0, which is also the value of a field that was never assigned.
        /// </summary>
        [Description("Cancelado")]
        [EnumMember(Value = "main.statusAtendimentoClinica.cancelado")]
        Cancelado = 0,

        [Description("Aguardando Execução de Exames")]
        [EnumMember(Value = "main.statusAtendimentoClinica.aguardandoExecucaoExame")]
        AguardandoExecucaoExame = 3,

        [Description("Aguardando Valoração de Exames")]
        [EnumMember(Value = "main.statusAtendimentoClinica.aguardandoValoracaoExames")]
        AguardandoValoracaoExames = 11,

        [Description("Não Faturado")]
        [EnumMember(Value = "main.statusAtendimentoClinica.naoFaturado")]
        NaoFaturado = 1,

        [Description("Contratado Executante sem Convênio")]
        [EnumMember(Value = "main.statusAtendimentoClinica.contratadoExecutanteSemConvenio")]
        ContratadoExecutanteSemConvenio = 5,

        /// <summary>
        /// ProfissionalSemCbo has no explicit value and takes 6, one past
        /// ContratadoExecutanteSemConvenio above it. Moved below AguardandoExecucaoDespesa, it
        /// would become 5 and share its number with ContratadoExecutanteSemConvenio.
        /// </summary>
        [Description("Profissional sem CBO")]
        [EnumMember(Value = "main.statusAtendimentoClinica.profissionalSemCbo")]
        ProfissionalSemCbo,

        [Description("Aguardando Execução de Despesas")]
        [EnumMember(Value = "main.statusAtendimentoClinica.aguardandoExecucaoDespesa")]
        AguardandoExecucaoDespesa = 4,

        [Description("Aguardando Valoração de Despesas")]
        [EnumMember(Value = "main.statusAtendimentoClinica.aguardandoValoracaoDespesas")]
        AguardandoValoracaoDespesas = 10,

        [Description("Aguardando Convênio")]
        [EnumMember(Value = "main.statusAtendimentoClinica.aguardandoConvenio")]
        AguardandoConvenio = 7,

        [Description("Aguardando Cartão Convênio")]
        [EnumMember(Value = "main.statusAtendimentoClinica.aguardandoCartaoConvenio")]
        AguardandoCartaoConvenio = 8,

        [Description("Profissional Solicitante sem Convênio")]
        [EnumMember(Value = "main.statusAtendimentoClinica.profissionalSolicitanteSemConvenio")]
        ProfissionalSolicitanteSemConvenio = 9,

        /// <summary>
        /// As with AguardandoProfissional, the key is shorter than the Description text, so key and
        /// display text do not match word for word.
        /// </summary>
        [Description("Aguardando CNPJ Convênio")]
        [EnumMember(Value = "main.statusAtendimentoClinica.aguardandoCnpj")]
        AguardandoCnpj = 12
    }
}
