/*
 * Lists consultation kinds starting at 1, whose Description holds a dotted key rather than display
 * text; value 0, the default, names no member.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum TipoConsulta
    {
        [Description("entities.tipoConsulta.primeiraConsulta")]
        PrimeiraConsulta = 1,

        [Description("entities.tipoConsulta.retorno")]
        Retorno = 2,

        [Description("entities.tipoConsulta.preNatal")] 
        PreNatal = 3,

        [Description("entities.tipoConsulta.porEncaminhamento")] 
        PorEncaminhamento = 4,
    }
}
