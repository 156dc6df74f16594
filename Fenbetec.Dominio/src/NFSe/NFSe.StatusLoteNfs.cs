/*
 * Lists the states an invoice batch can be in, pairing each with a Portuguese label and a dotted
 * key. No XmlEnum is applied, so XmlSerializer writes member names such as NaoRecebido.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Fenbetec.Dominio.NFSe
{
    /// <summary>
    /// Invoice batch state. The numbers start at 1. Description holds display text and EnumMember
    /// holds the translation key.
    /// </summary>
    public enum StatusLoteNfs
    {
        /// <summary>
        /// Under DataContractSerializer, EnumMember makes each member travel as its key string, not
        /// its name.
        /// </summary>
        [Description("Não Recebido ")]
        [EnumMember(Value = "main.statusLote.naoRecebido")]
        NaoRecebido = 1,
        [Description("Não Processado")]
        [EnumMember(Value = "main.statusLote.naoProcessado")]
        NaoProcessado = 2,

        [Description("Processado com Erro")]
        [EnumMember(Value = "main.statusLote.processadoComErro")]
        ProcessadoComErro = 3,

        [Description("Processado com Sucesso")]
        [EnumMember(Value = "main.statusLote.processadoComSucesso")]
        ProcessadoComSucesso = 4,

        [Description("Enviado")]
        [EnumMember(Value = "main.statusLote.enviado")]
        Enviado = 5,

        [Description("Convertido")]
        [EnumMember(Value = "main.statusLote.convertido")]
        Convertido = 6,

        [Description("Erro")]
        [EnumMember(Value = "main.statusLote.erro")]
        Erro = 7,

        [Description("Rejeitado")]
        [EnumMember(Value = "main.statusLote.rejeitado")]
        Rejeitado = 8,

        [Description("Dados Incorretos")]
        [EnumMember(Value = "main.statusLote.dadosIncorretos")]
        DadosIncorretos = 9,

        /// <summary>
        /// This is the highest value, and no member is zero. So a default StatusLoteNfs holds 0,
        /// which matches no name here.
        /// </summary>
        [Description("Nota Cancelada")]
        [EnumMember(Value = "main.statusLote.notaCancelada")]
        NotaCancelada = 10,
    }
}
