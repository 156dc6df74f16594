/*
 * Lists the channels through which an attendance can take place as int values 1 to 9, each with a
 * Portuguese label and a main.formaAtendimento key. Each number from 1 to 9 is used once, and 0
 * has no member.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Descrição: Enum referente as Formas de Atendimento
    /// </summary>
    public enum FormaAtendimento
    {
        [Description("Presencial")]
        [EnumMemberAttribute(Value = "main.formaAtendimento.presencial")]
        Presencial = 1,
        [Description("Telefone")]
        [EnumMemberAttribute(Value = "main.formaAtendimento.telefone")]
        Telefone = 2,
        [Description("Fale Conosco Site")]
        [EnumMemberAttribute(Value = "main.formaAtendimento.faleConoscoSite")]
        FaleConoscoSite = 3,
        [Description("Email")]
        [EnumMemberAttribute(Value = "main.formaAtendimento.email")]
        Email = 4,
        [Description("Web Site")]
        [EnumMemberAttribute(Value = "main.formaAtendimento.webSite")]
        WebSite = 5,
        /// <summary>
        /// Outra is declared before Carta, App and WhatsApp but holds 9, the highest value, so
        /// GetValues lists it last. Because 6 to 8 are taken by the members below, the next free
        /// number for a new channel is 10.
        /// </summary>
        [Description("Outra")]
        [EnumMemberAttribute(Value = "main.formaAtendimento.outra")]
        Outra = 9,
        [Description("Carta")]
        [EnumMemberAttribute(Value = "main.formaAtendimento.carta")]
        Carta = 6,
        [Description("App")]
        [EnumMemberAttribute(Value = "main.formaAtendimento.app")]
        App = 7,
        [Description("WhatsApp")]
        [EnumMemberAttribute(Value = "main.formaAtendimento.whatsApp")]
        WhatsApp = 8
    }
}
