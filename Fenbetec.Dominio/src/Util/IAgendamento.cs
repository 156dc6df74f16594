/*
 * Registers named recurring actions by start time and interval unit, removes them by name, and
 * reports next run time.
 */
using System;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Util
{
    public interface IAgendamento
    {
        bool AdicionarAgendamento(string identificacao, Action acao, DateTime inicio, TipoIntervaloTempo tipo, int intervalo);
        bool RemoverAgendamento(string identificacao);
        DateTime RetornardDataProximaExecucao(string identificacao);
    }
}
