/*
 * Lists the areas under which a protocol can be finalized as int values from 10 to 210 in steps of
 * ten, each with a Portuguese label and a main.finalizacaoProtocolo key. Values are fixed
 * explicitly, so a stored number keeps its meaning if members are reordered. No member has 0, so
 * the default value names no area.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Descrição: Enum referente ao Tipo de Finalização do protocolo
    /// </summary>
    public enum FinalizacaoProtocolo
    {
        [Description("Atendimento")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.atendimento")]
        Atendimento = 10,
        [Description("Cadastro")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.cadastro")]
        Cadastro = 20,
        [Description("Financeiro")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.financeiro")]
        Financeiro = 30,
        [Description("Ouvidoria")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.ouvidoria")]
        Ouvidoria = 40,
        [Description("Auditoria Enfermagem")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.auditoriaEnfermagem")]
        AuditoriaEnfermagem = 50,
        /// <summary>
        /// The sequence skips 60, so a 60 cast to this enum is undefined. This member shares its
        /// name with ClassificacaoProtocolo.CancelamentoPlano, which is 60 there. Casting this 70
        /// across would give ClassificacaoProtocolo.EnvioBoleto instead.
        /// </summary>
        [Description("Cancelamento de Plano")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.cancelamentoPlano")]
        CancelamentoPlano = 70,
        [Description("Comercial")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.comercial")]
        Comercial = 80,
        [Description("Contabilidade")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.contabilidade")]
        Contabilidade = 90,
        [Description("Contas Médicas")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.contasMedicas")]
        ContasMedicas = 100,
        [Description("Faturamento")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.faturamento")]
        Faturamento = 110,
        [Description("Jurídico")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.juridico")]
        Juridico = 120,
        [Description("Manutenção")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.manutencao")]
        Manutencao = 130,
        /// <summary>
        /// In the key only the first letter is lowercased, so PA becomes pA, RH becomes rH and TI
        /// becomes tI. A lookup by a fully lowercased name would miss these three.
        /// </summary>
        [Description("PA")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.pA")]
        PA = 140,
        [Description("Qualidade")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.qualidade")]
        Qualidade = 150,
        [Description("Regulação")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.regulacao")]
        Regulacao = 160,
        [Description("RH")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.rH")]
        RH = 170,
        [Description("Secretaria")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.secretaria")]
        Secretaria = 180,
        [Description("TI")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.tI")]
        TI = 190,
        [Description("Viver Bem")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.viverBem")]
        ViverBem = 200,
        [Description("Suprimentos")]
        [EnumMemberAttribute(Value = "main.finalizacaoProtocolo.suprimentos")]
        Suprimentos = 210
    }
}
