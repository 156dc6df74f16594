/*
 * Starts FluentScheduler's JobManager with this registry; Startup calls Agendar once during boot.
 */
using FluentScheduler;

namespace Pelnerex.LorlaTec.Api.Start
{
    public class Agendamento : Registry
    {
        public static void Agendar()
        {
            JobManager.Initialize(new Agendamento());
        }
    }   
}
