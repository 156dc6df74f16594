// Stand-in for FluentScheduler (not served): the registry of running schedules by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FluentScheduler
{
    public class Registry
    {
        internal readonly List<Schedule> Schedules = new List<Schedule>();

        public Schedule Schedule(Action job)
        {
            var schedule = new Schedule(job);
            Schedules.Add(schedule);
            return schedule;
        }
    }

    public static class JobManager
    {
        private static readonly List<Schedule> Ativos = new List<Schedule>();

        public static void Initialize(params Registry[] registries)
        {
            foreach (var schedule in registries.SelectMany(r => r.Schedules)) Iniciar(schedule);
        }

        public static void AddJob(Action job, Action<Schedule> schedule)
        {
            var novo = new Schedule(job);
            schedule(novo);
            Iniciar(novo);
        }

        public static void RemoveJob(string name)
        {
            List<Schedule> removidos;
            lock (Ativos) removidos = Ativos.Where(s => s.Name == name).ToList();
            foreach (var schedule in removidos) Remover(schedule);
        }

        public static Schedule GetSchedule(string name)
        {
            lock (Ativos) return Ativos.FirstOrDefault(s => s.Name == name);
        }

        internal static void Remover(Schedule schedule)
        {
            schedule.Parar();
            lock (Ativos) Ativos.Remove(schedule);
        }

        private static void Iniciar(Schedule schedule)
        {
            lock (Ativos) Ativos.Add(schedule);
            schedule.Iniciar();
        }
    }
}
