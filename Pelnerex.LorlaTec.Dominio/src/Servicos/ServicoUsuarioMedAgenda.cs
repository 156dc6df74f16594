/*
 * Validates a UsuarioMedAgenda before saving. Agenda names must be unique per contracted user
 * regardless of case, and at most one agenda per user may be open for online booking. Within each
 * weekday, every time interval must start before it ends and must neither overlap nor touch its
 * neighbors. Checks run in that order and the first failure adds one message and returns false.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoUsuarioMedAgenda : ServicoCrud<UsuarioMedAgenda>
    {
        public ServicoUsuarioMedAgenda(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }

        public override bool Valida(UsuarioMedAgenda entidade)
        {
            // Names are compared in upper case, so "Tarde" and "TARDE" clash; the agenda's own Id
            // is excluded so an update keeping its name passes.
            if (Consulta(x => x.UsuarioMed.Id == entidade.UsuarioMed.Id && x.Nome.ToUpper() == entidade.Nome.ToUpper() && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add("Nome da agenda já utilizado para esse contratado");
                return false;
            }

            // The online check runs only when this agenda is flagged; any other flagged agenda of
            // the same user makes it fail.
            if (entidade.AgendaOnline)
            {
                if (Consulta(x => x.UsuarioMed.Id == entidade.UsuarioMed.Id && x.Id != entidade.Id && x.AgendaOnline).Count > 0)
                {
                    Mensagens.Add("Somente uma agenda pode estar disponível para agendamento online");
                    return false;
                }

            }

            // Intervals are checked per DiaSemana, so times on different weekdays never conflict.
            foreach (var itemsPorDia in entidade.Dias.GroupBy(x => x.DiaSemana).ToList())
            {
                // Ordena as horas em ordem crescente de inicio
                var intervalos = itemsPorDia.OrderBy(x => x.HoraInicial).ThenBy(x => x.HoraFinal).ToList();

                // Numbers the sorted intervals from 1, overwriting their Index, so the neighbor
                // lookups below find the previous and next interval by position.
                var indice = 0;
                foreach (var i in intervalos)
                {
                    indice = indice + 1;
                    i.Index = indice;
                }

                foreach (var intervalo in intervalos)
                {
                    var intervaloAnterior = intervalos.FirstOrDefault(x => x.Index == intervalo.Index - 1);
                    var intervaloPosterior = intervalos.FirstOrDefault(x => x.Index == intervalo.Index + 1);

                    // Only time of day is compared, and equal start and end also fails, for
                    // example 08:00 to 08:00.
                    if (intervalo.HoraInicial.TimeOfDay >= intervalo.HoraFinal.TimeOfDay)
                    {
                        Mensagens.Add("Os dias informados contém intervalo(s) com hora inicial maior que a hora final");
                        return false;
                    }
                    // Existe intervalo Anterior
                    if (intervaloAnterior != null)
                    {
                        // Neighbors must leave a gap: 08:00–10:00 followed by 10:00–12:00 fails,
                        // as does an overlap such as 08:00–10:00 with 09:30–11:00.
                        if (intervaloAnterior.HoraFinal.TimeOfDay >= intervalo.HoraInicial.TimeOfDay)
                        {
                            Mensagens.Add("Os dias informados contém intervalo(s) inválido(s)");
                            return false;
                        }
                    }
                    // Existe intervalo Posterior
                    if (intervaloPosterior != null)
                    {
                        // With sorted input this tests the same pairs as the previous-interval
                        // check, but from the earlier interval.
                        if (intervaloPosterior.HoraInicial.TimeOfDay <= intervalo.HoraFinal.TimeOfDay)
                        {
                            Mensagens.Add("Os dias informados contém intervalo(s) inválido(s)");
                            return false;
                        }
                    }


                }
            }

            return true;
        }
    }
}
