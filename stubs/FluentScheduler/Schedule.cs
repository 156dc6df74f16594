// Stand-in for FluentScheduler (not served): a named schedule (first run, repeat interval, time of
// day, day of month) that a System.Threading.Timer fires; NextRun is the time it fires next.
using System;
using System.Threading;

namespace FluentScheduler
{
    public class Schedule
    {
        private enum Unidade { Nenhuma, Segundos, Minutos, Horas, Dias, Semanas, Meses }

        private readonly Action _acao;
        private DateTime? _primeira;
        private int _intervalo;
        private Unidade _unidade;
        private TimeSpan? _hora;
        private int? _dia;
        private Timer _timer;

        internal Schedule(Action acao)
        {
            _acao = acao;
        }

        public string Name { get; private set; }

        public DateTime NextRun { get; private set; }

        public Schedule WithName(string name)
        {
            Name = name;
            return this;
        }

        public Schedule ToRunOnceAt(DateTime time)
        {
            _primeira = time;
            return this;
        }

        public Schedule AndEvery(int interval)
        {
            _intervalo = interval;
            return this;
        }

        public Schedule Seconds() => Unidades(Unidade.Segundos);
        public Schedule Minutes() => Unidades(Unidade.Minutos);
        public Schedule Hours() => Unidades(Unidade.Horas);
        public Schedule Days() => Unidades(Unidade.Dias);
        public Schedule Weeks() => Unidades(Unidade.Semanas);
        public Schedule Months() => Unidades(Unidade.Meses);

        public Schedule At(int hours, int minutes)
        {
            _hora = new TimeSpan(hours, minutes, 0);
            return this;
        }

        public Schedule On(int day)
        {
            _dia = day;
            return this;
        }

        private Schedule Unidades(Unidade unidade)
        {
            _unidade = unidade;
            return this;
        }

        internal void Iniciar()
        {
            var agora = DateTime.Now;
            NextRun = _primeira ?? Seguinte(agora);
            Agendar(agora);
        }

        internal void Parar()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private void Agendar(DateTime agora)
        {
            var espera = NextRun - agora;
            if (espera < TimeSpan.Zero) espera = TimeSpan.Zero;
            if (espera.TotalMilliseconds > int.MaxValue - 1) espera = TimeSpan.FromMilliseconds(int.MaxValue - 1);
            _timer?.Dispose();
            _timer = new Timer(_ => Disparar(), null, espera, Timeout.InfiniteTimeSpan);
        }

        private void Disparar()
        {
            if (DateTime.Now < NextRun)
            {
                Agendar(DateTime.Now);
                return;
            }
            try
            {
                // A throwing job leaves this timer callback with an unhandled exception, which
                // ends a .NET process. FluentScheduler instead catches it and raises
                // JobManager.JobException.
                _acao();
            }
            finally
            {
                if (_unidade == Unidade.Nenhuma || _intervalo <= 0)
                {
                    JobManager.Remover(this);
                }
                else
                {
                    NextRun = Seguinte(NextRun);
                    Agendar(DateTime.Now);
                }
            }
        }

        private DateTime Seguinte(DateTime desde)
        {
            switch (_unidade)
            {
                case Unidade.Segundos: return desde.AddSeconds(_intervalo);
                case Unidade.Minutos: return desde.AddMinutes(_intervalo);
                case Unidade.Horas: return desde.AddHours(_intervalo);
                case Unidade.Dias: return NaHora(desde.Date.AddDays(_intervalo), desde);
                case Unidade.Semanas: return NaHora(desde.Date.AddDays(7 * _intervalo), desde);
                case Unidade.Meses:
                    var mes = desde.Date.AddMonths(_intervalo);
                    if (_dia.HasValue) mes = mes.AddDays(Math.Min(_dia.Value, DateTime.DaysInMonth(mes.Year, mes.Month)) - mes.Day);
                    return NaHora(mes, desde);
                default: return desde;
            }
        }

        private DateTime NaHora(DateTime dia, DateTime desde) => dia + (_hora ?? desde.TimeOfDay);
    }
}
