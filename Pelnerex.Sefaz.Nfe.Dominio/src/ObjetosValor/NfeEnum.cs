/*
 * Three enums hold fixed code sets: federative units, kinds of web service and the target
 * environment. Each member carries an explicit integer, a dotted string key for serializers that
 * honour EnumMember, and a readable label in Description. Code that needs the numeric code casts
 * the member to int, while display code can read the Description text. No enum here defines a
 * member for zero, so default(T) or an unset field holds a value that matches no named member, and
 * Enum.IsDefined returns false for it.
 */
namespace Pelnerex.Sefaz.Nfe.Dominio.ObjetosValor
{
    /// <summary>
    /// Members are listed alphabetically by label, but their integers are neither sequential nor in
    /// that order: AC is 12, AL is 27 and RO is 11. Code that iterates or sorts must not assume
    /// declaration order matches numeric order. Casting an int such as 35 yields SP, and all 28
    /// values are distinct, so each cast maps back to a single member.
    /// </summary>
    public enum Uf
    {
        /// <summary>
        /// Each key is "main.uf." followed by the member name with its first letter lowered, so AC
        /// becomes "main.uf.aC". Renaming a member leaves its key unchanged, but changing a key
        /// changes what a serialized value is written as and read back from.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "main.uf.aC")]
        [System.ComponentModel.Description("Acre")]
        AC = 12,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.aL")]
        [System.ComponentModel.Description("Alagoas")]
        AL = 27,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.aP")]
        [System.ComponentModel.Description("Amapá")]
        AP = 16,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.aM")]
        [System.ComponentModel.Description("Amazonas")]
        AM = 13,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.bA")]
        [System.ComponentModel.Description("Bahia")]
        BA = 29,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.cE")]
        [System.ComponentModel.Description("Ceará")]
        CE = 23,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.dF")]
        [System.ComponentModel.Description("Distrito Federal")]
        DF = 53,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.eS")]
        [System.ComponentModel.Description("Espírito Santo")]
        ES = 32,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.gO")]
        [System.ComponentModel.Description("Goiás")]
        GO = 52,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.mA")]
        [System.ComponentModel.Description("Maranhão")]
        MA = 21,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.mT")]
        [System.ComponentModel.Description("Mato Grosso")]
        MT = 51,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.mS")]
        [System.ComponentModel.Description("Mato Grosso do Sul")]
        MS = 50,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.mG")]
        [System.ComponentModel.Description("Minas Gerais")]
        MG = 31,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.pA")]
        [System.ComponentModel.Description("Pará")]
        PA = 15,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.pB")]
        [System.ComponentModel.Description("Paraíba")]
        PB = 25,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.pR")]
        [System.ComponentModel.Description("Paraná")]
        PR = 41,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.pE")]
        [System.ComponentModel.Description("Pernambuco")]
        PE = 26,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.pI")]
        [System.ComponentModel.Description("Piauí")]
        PI = 22,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.rJ")]
        [System.ComponentModel.Description("Rio de Janeiro")]
        RJ = 33,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.rN")]
        [System.ComponentModel.Description("Rio Grande do Norte")]
        RN = 24,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.rS")]
        [System.ComponentModel.Description("Rio Grande do Sul")]
        RS = 43,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.rO")]
        [System.ComponentModel.Description("Rondônia")]
        RO = 11,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.rR")]
        [System.ComponentModel.Description("Roraima")]
        RR = 14,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.sC")]
        [System.ComponentModel.Description("Santa Catarina")]
        SC = 42,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.sP")]
        [System.ComponentModel.Description("São Paulo")]
        SP = 35,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.sE")]
        [System.ComponentModel.Description("Sergipe")]
        SE = 28,

        [System.Runtime.Serialization.EnumMember(Value = "main.uf.tO")]
        [System.ComponentModel.Description("Tocantins")]
        TO = 17,

        /// <summary>
        /// EX uses 99, well above every other member's value, and per its label stands for a
        /// location abroad; its key follows the same pattern as the other members.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "main.uf.eX")]
        [System.ComponentModel.Description("Exterior")]
        EX = 99
    }

    /// <summary>
    /// Values run from 1 to 7 with no gaps. Stored or transmitted values depend on both the integer
    /// and the key staying fixed, so a new service needs a new integer and key rather than a reused
    /// one.
    /// </summary>
    public enum TipoServico
    {
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoServico.recepcaoEvento")]
        [System.ComponentModel.Description("Recepção Evento")]
        RecepcaoEvento = 1,

        [System.Runtime.Serialization.EnumMember(Value = "main.tipoServico.nfeConsultaCadastro")]
        [System.ComponentModel.Description("NFe Consulta Cadastro")]
        NfeConsultaCadastro = 2,

        [System.Runtime.Serialization.EnumMember(Value = "main.tipoServico.nfeInutilizacao")]
        [System.ComponentModel.Description("NFe Inutilização")]
        NfeInutilizacao = 3,

        [System.Runtime.Serialization.EnumMember(Value = "main.tipoServico.nfeConsultaProtocolo")]
        [System.ComponentModel.Description("NFe Consulta Protocolo")]
        NfeConsultaProtocolo = 4,

        [System.Runtime.Serialization.EnumMember(Value = "main.tipoServico.nfeStatusServico")]
        [System.ComponentModel.Description("NFe Status Servico")]
        NfeStatusServico = 5,

        /// <summary>
        /// Keys are matched exactly as written: this key and the next start with "nFe", while the
        /// earlier ones start with "nfe". Anything looking these strings up must use the casing
        /// shown.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoServico.nFeAutorizacao")]
        [System.ComponentModel.Description("NFe Autorização")]
        NFeAutorizacao = 6,

        [System.Runtime.Serialization.EnumMember(Value = "main.tipoServico.nFeRetAutorizacao")]
        [System.ComponentModel.Description("NFe Ret. Autorizacao")]
        NFeRetAutorizacao = 7
    }

    /// <summary>
    /// Producao is 1 and Homologacao is 2. With no zero member, an unset TipoAmbiente matches
    /// neither environment, so a switch over it falls to its default branch.
    /// </summary>
    public enum TipoAmbiente
    {
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAmbiente.producao")]
        [System.ComponentModel.Description("Produção")]
        Producao = 1,

        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAmbiente.homologacao")]
        [System.ComponentModel.Description("Homologação")]
        Homologacao = 2
    }
}
