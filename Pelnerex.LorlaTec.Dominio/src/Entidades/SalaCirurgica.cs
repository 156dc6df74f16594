/*
 * Operating room entity describing when the room can be booked: first and last working weekday,
 * the day's opening and closing times, a second pair of working-hour times, an IntervaloTempo and
 * a status.
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades;

using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System;

public class SalaCirurgica : EntidadeBase, IAggregateRoot
{
    public SalaCirurgica()
    { }

    [Obrigatorio, Unico(false), TamanhoString(100), ExibirAuditoria]
    public string Nome { get; set; }

    [Obrigatorio]
    public DiaSemana InicioSemanaTrabalho { get; set; }

    [Obrigatorio]
    public DiaSemana FimSemanaTrabalho { get; set; }

    /// <summary>
    /// Nothing in this class checks that a start time comes before its end time.
    /// </summary>
    [Obrigatorio]
    public DateTime HoraInicialDia { get; set; }

    [Obrigatorio]
    public DateTime HoraFinalDia { get; set; }

    [Obrigatorio]
    public DateTime HoraInicialDiaTrabalho { get; set; }

    [Obrigatorio]
    public DateTime HoraFinalDiaTrabalho { get; set; }

    [Obrigatorio]
    public IntervaloTempo IntervaloTempo { get; set; }

    [Obrigatorio]
    public StatusSalaCirurgica Status { get; set; }
}
