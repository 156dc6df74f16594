/*
 * Registers, removes and looks up jobs in FluentScheduler's static JobManager, using the
 * identification string as the job name. AdicionarAgendamento turns a TipoIntervaloTempo and
 * interval into a schedule chain. RemoverAgendamento and RetornardDataProximaExecucao later find
 * the job by that same name. Exceptions from the scheduler are printed to the console and reported
 * as false rather than rethrown.
 */
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Util;
using System;
using FluentScheduler;

namespace Fenbetec.Util.Agendador
{
    public class Agendamento : IAgendamento
    {
        public bool AdicionarAgendamento(string identificacao, Action acao, DateTime inicio, TipoIntervaloTempo tipo, int intervalo)
        {
            try
            {
                // Every recurring type first runs once at the start time and then repeats at the
                // interval; a single run (NaoRepetir) ignores the interval.
                switch (tipo)
                {
                    case TipoIntervaloTempo.Segundo:
                        JobManager.AddJob(acao, (s) => s.WithName(identificacao).ToRunOnceAt(inicio).AndEvery(intervalo).Seconds());
                        break;
                    case TipoIntervaloTempo.Minuto:
                        JobManager.AddJob(acao, (s) => s.WithName(identificacao).ToRunOnceAt(inicio).AndEvery(intervalo).Minutes());
                        break;
                    case TipoIntervaloTempo.Hora:
                        JobManager.AddJob(acao, (s) => s.WithName(identificacao).ToRunOnceAt(inicio).AndEvery(intervalo).Hours());
                        break;
                    case TipoIntervaloTempo.Dia:
                        // At(inicio.Hour, inicio.Minute) pins the repeats to the start's clock
                        // time and drops its seconds; a start at 14:30:45 with interval 2 repeats
                        // every second day at 14:30.
                        JobManager.AddJob(acao, (s) => s.WithName(identificacao).ToRunOnceAt(inicio).AndEvery(intervalo).Days().At(inicio.Hour, inicio.Minute));
                        break;
                    case TipoIntervaloTempo.Semana:
                        JobManager.AddJob(acao, (s) => s.WithName(identificacao).ToRunOnceAt(inicio).AndEvery(intervalo).Weeks().At(inicio.Hour, inicio.Minute));
                        break;
                    case TipoIntervaloTempo.Mes:
                        // On(inicio.Day) keeps the repeats on the start's day of month: a start on
                        // the 15th at 09:05 with interval 1 repeats on the 15th of each month at
                        // 09:05.
                        JobManager.AddJob(acao, (s) => s.WithName(identificacao).ToRunOnceAt(inicio).AndEvery(intervalo).Months().On(inicio.Day).At(inicio.Hour, inicio.Minute));
                        break;
                    case TipoIntervaloTempo.NaoRepetir:
                        JobManager.AddJob(acao, (s) => s.WithName(identificacao).ToRunOnceAt(inicio));
                        break;
                    default:
                        // An enum value with no case adds no job and returns false without
                        // throwing.
                        return false;
                }
                return true;

            }
            catch (Exception e)
            {
                // Any exception raised while building or adding the schedule is swallowed here, so
                // the caller only sees false.
                Console.WriteLine(e.Message);
            }
            return false;
        }

        public bool RemoverAgendamento(string identificacao)
        {
            try
            {
                // True means no exception was thrown, not that a job with this name existed.
                JobManager.RemoveJob(identificacao);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return false;
        }

        public DateTime RetornardDataProximaExecucao(string identificacao)
        {
            var schedule = JobManager.GetSchedule(identificacao);

            // When no schedule carries this name, DateTime.MaxValue is returned to mean no next
            // run.
            return schedule?.NextRun ?? DateTime.MaxValue;
        }
    }
}
