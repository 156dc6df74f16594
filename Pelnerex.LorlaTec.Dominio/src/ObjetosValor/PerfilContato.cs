/*
 * Contact profiles with explicit values 1 to 5 declared out of order, with Cliente being 2 and
 * listed last. No member is 0.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum PerfilContato
    {
        /// <summary>
        /// The Description reads Paciente, while the member and its key say beneficiario, so
        /// display text and serialized key differ here.
        /// </summary>
        [Description("Paciente")]
        [EnumMember(Value = "main.perfilContato.beneficiario")]
        Beneficiario = 1,

        [Description("Fornecedor")]
        [EnumMember(Value = "main.perfilContato.fornecedor")]
        Fornecedor = 3,

        [Description("Prestador")]
        [EnumMember(Value = "main.perfilContato.prestador")]
        Prestador = 4,

        [Description("Profissional")]
        [EnumMember(Value = "main.perfilContato.profissional")]
        Profissional = 5,

        [Description("Cliente")]
        [EnumMember(Value = "main.perfilContato.cliente")]
        Cliente = 2
    }
}
