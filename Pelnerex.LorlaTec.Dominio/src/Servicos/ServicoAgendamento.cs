/*
 * Serves the data for online booking: insurance plans as id and name pairs, professional agendas
 * open to online booking with their weekdays, and the free time slots of one agenda on a given
 * date. Free slots are built from the agenda's day entries for that weekday, then each slot
 * matching a booked appointment's start is removed. Online booking itself is refused, with a
 * message added to the instance's Mensagens list, which nothing here clears.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Mailing;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAgendamento
    {
        private readonly ServicoAgenda _servicoAgenda;
        private readonly ServicoConvenio _servicoConvenio;
        private readonly ServicoUsuarioMedAgenda _servicoUsuarioMedAgenda;
        private readonly IEnviaEmail _enviaEmail;
        private readonly ServicoProfissional _servicoProfissional;
        /// <summary>
        /// Grows with each refused booking for the lifetime of this instance.
        /// </summary>
        public List<Retorno> Mensagens;

        public ServicoAgendamento(ServicoAgenda servicoAgenda, ServicoConvenio servicoConvenio, ServicoUsuarioMedAgenda servicoUsuarioMedAgenda, IEnviaEmail enviaEmail, ServicoProfissional servicoProfissional)
        {
            _servicoAgenda = servicoAgenda;
            _servicoConvenio = servicoConvenio;
            _servicoUsuarioMedAgenda = servicoUsuarioMedAgenda;
            _enviaEmail = enviaEmail;
            _servicoProfissional = servicoProfissional;
            Mensagens = new List<Retorno>();
        }

        public List<Convenio> ConsultaConvenioAgendamento()
        {
            // The query runs inside a transaction. Any exception rolls it back and yields null
            // rather than an empty list, so callers must check for null.
            using (var sessao = _servicoConvenio.Repositorio.AbrirSessao())
            {
                var repConsulta = sessao.GetRepositorioConsulta<Convenio>();
                try
                {
                    sessao.IniciaTransacao();
                    // Only Id and Nome are copied into new objects.
                    var retorno = repConsulta.Consulta().Select(x => new Convenio() { Id = x.Id, Nome = x.Nome }).ToList();
                    sessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception)
                {
                    sessao.RollBackTransacao();
                    return null;
                }
            }
        }

        public List<UsuarioMedAgenda> ConsultaProfissionalAgendamento()
        {
            // Only agendas with AgendaOnline set are returned, sorted by agenda Nome. Each day
            // carries just Id and DiaSemana, without its hours.
            return _servicoUsuarioMedAgenda.Consulta(x => x.AgendaOnline).Select(x => new UsuarioMedAgenda
            {
                Id = x.Id,
                Nome = x.Nome,
                IntervaloTempo = x.IntervaloTempo,
                UsuarioMed = new UsuarioMed
                {
                    Id = x.UsuarioMed.Id,
                    Nome = x.UsuarioMed.Nome,
                },
                Dias = x.Dias.Select(y => new UsuarioMedAgendaDia
                {
                    Id = y.Id,
                    DiaSemana = y.DiaSemana,
                }).ToList()
            }).OrderBy(x => x.Nome).ToList();
        }

        public List<DateTime> ConsultaHorariosDisponiveis(long usuarioMedAgendaId, DateTime data)
        {
            var retorno = new List<DateTime>();
            // An unknown id falls through to an empty list.
            var usuarioMedAgenda = _servicoUsuarioMedAgenda.Retorna(usuarioMedAgendaId, null);
            if (usuarioMedAgenda != null)
            {

                // DayOfWeek counts Sunday as 0, so DiaSemana is compared one higher. A Wednesday
                // (3) matches day entries whose DiaSemana is 4.
                var dias = usuarioMedAgenda.Dias.Where(x => (int)x.DiaSemana == (int)data.DayOfWeek + 1).OrderBy(x => x.HoraInicial).ToList();
                if (dias.Count == 0)
                    return retorno;

                // Used as minutes by AddMinutes below.
                var intervalo = (int)usuarioMedAgenda.IntervaloTempo;
                foreach (var dia in dias)
                {
                    // HoraFinal itself is offered when it lands exactly on a step: 08:00 to 09:00
                    // every 30 minutes yields 08:00, 08:30 and 09:00. An IntervaloTempo of zero or
                    // less never moves the slot time past HoraFinal, so this loop never ends.
                    var horaAtual = dia.HoraInicial;
                    while (horaAtual <= dia.HoraFinal)
                    {
                        // The date comes from data and the clock time, seconds included, from the
                        // day entry. The removal below relies on exact equality with this value.
                        var horario = new DateTime(data.Year, data.Month, data.Day, horaAtual.Hour, horaAtual.Minute, horaAtual.Second);
                        retorno.Add(horario);
                        // This advances a local copy, so the loaded day entity keeps its start time.
                        horaAtual = horaAtual.AddMinutes(intervalo);
                    }
                }

                // Only appointments that both start and end within the requested day are counted.
                foreach (var agendamento in _servicoAgenda.Consulta(x => x.Inicio >= data.StartOfDay() && x.Fim <= data.EndOfDay() && x.UsuarioMedAgenda.Id == usuarioMedAgenda.Id).ToList())
                {
                    var itemRetorno = retorno.FirstOrDefault(x => x == agendamento.Inicio);
                    // Remove drops only the first equal slot. If overlapping day entries produced
                    // the same slot twice, one copy stays offered.
                    retorno.Remove(itemRetorno);
                }
            }
            return retorno;
        }

        /// <summary>
        /// The agenda argument is ignored. Every call adds another message and returns false.
        /// </summary>
        public bool IncluirAgendaOnline(Agenda agenda)
        {
            Mensagens.Add("Recurso indisponivel");
            return false;
        }
    }
}
