/*
 * Computes a day's free appointment slots for an agenda, creates a default Monday-to-Friday agenda
 * for a professional, and lists agendas and their professional links according to the current
 * user's profile, on top of the generic CRUD operations of ServiceCrud. GetHorariosDisponiveis can
 * first switch the inherited Connection to a contract's database when given a URL token, and every
 * query then runs in a session opened from that Connection. The two listing methods first ask the
 * user service for the current profile and then pick a query by the profile's base name. Slot
 * calculation expands each day entry into fixed-interval start times and then removes the start
 * times of that day's appointments.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceUsuarioClinicAgenda : ServiceCrud<UsuarioClinicAgenda>
    {
        /// <summary>
        /// Used only to resolve a URL token into the contract whose database the slot lookup should
        /// read.
        /// </summary>
        private readonly ServiceContratoAuth _serviceContratoAuth;
        /// <summary>
        /// Supplies the current user's profile, whose base name and user id decide what
        /// GetProfissionais and GetAgendas return.
        /// </summary>
        private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;

        public ServiceUsuarioClinicAgenda(IHelperRepository helperRepository, ValidatorUsuarioClinicAgenda validator, AppSettings appSettings, ITokenProvider tokenProvider, ServiceContratoAuth serviceContratoAuth, ServiceUsuarioClinic<UsuarioClinic> serviceUsuarioClinic, ServiceAgendaProfissional serviceAgendaProfissional) 
            : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // The validator is given this service and the agenda-professional service through
            // properties, so its checks can reach both; this runs on every construction of the
            // service.
            validator.Service = this;
            validator.ServiceAgendaProfissional = serviceAgendaProfissional;
            _serviceContratoAuth = serviceContratoAuth;
            _serviceUsuarioClinic = serviceUsuarioClinic;
        }

        /// <summary>
        /// Returns the start times of the given date that fall inside the agenda's hours for that
        /// weekday and are not already booked. It returns null for an unknown token, but an empty
        /// list for a missing agenda or a weekday without hours.
        /// </summary>
        public async Task<IList<DateTime>> GetHorariosDisponiveis(long usuarioClinicAgendaId, DateTime data, string tokenUrl = null)
        {
            if (!string.IsNullOrWhiteSpace(tokenUrl))
            {
                var contrato = await _serviceContratoAuth.Get(x => x.TokenUrl == tokenUrl);
                // Returning null here lets callers tell an unknown token apart from a day with no
                // free slots.
                if (contrato == null)
                    return null;
                var token = new Token
                {
                    Context = contrato.DataBase,
                    DomainAssembly = contrato.AppAuth.AppDomainAssembly
                };

                // This must happen before the session opens, because the session below is opened
                // from Connection.
                SetConnection(token);
            }

            using (var session = HelperRepository.OpenSession(Connection))
            {
                var usuarioClinicAgenda = await session.GetQueryRepository<UsuarioClinicAgenda>().Get(usuarioClinicAgendaId);

                var horasDisponiveisMedico = new List<DateTime>();

                // A missing agenda skips all work and the empty list is returned.
                if (!TypeTools.IsNullOrDefault(usuarioClinicAgenda))
                {
                    // The weekday match compares the numeric value of DiaSemana with
                    // System.DayOfWeek, where Sunday is 0, so both enums must share numbering.
                    // Ordering by HoraInicial keeps slots ascending when a weekday has several
                    // entries.
                    var disponibilidadesDoDia = usuarioClinicAgenda.Dias.Where(x => (int)x.DiaSemana == (int)data.DayOfWeek).OrderBy(x => x.HoraInicial).ToList();

                    if (disponibilidadesDoDia.Count == 0)
                        return horasDisponiveisMedico;                    

                    // The enum's numeric value is used directly as minutes in AddMinutes below.
                    var intervalo = (int)usuarioClinicAgenda.IntervaloTempo;

                    foreach (var item in disponibilidadesDoDia)
                    {
                        // Each pass advances a local copy of HoraInicial by the interval, so the
                        // loaded day entry keeps its start. A slot is kept only while its start is
                        // before HoraFinal, so 08:00–18:00 at 30 minutes gives 20 slots, the last at 17:30.
                        var horaAtual = item.HoraInicial;
                        while (horaAtual < item.HoraFinal)
                        {
                            // The slot takes its calendar day from data and only hour, minute and
                            // second from horaAtual, so the stored date of the day entry and any
                            // milliseconds are dropped.
                            var horarioDisponivel = new DateTime(data.Year, data.Month, data.Day, horaAtual.Hour, horaAtual.Minute, horaAtual.Second);
                            horasDisponiveisMedico.Add(horarioDisponivel);

                            horaAtual = horaAtual.AddMinutes(intervalo);
                        }
                    }

                    var _agendaRepository = session.GetQueryRepository<Agenda>();
                    // Only appointments that start and end within the bounds given by StartOfDay
                    // and EndOfDay for this agenda are fetched, so one ending on a later day is
                    // not counted.
                    var agendamentosDoDia = await _agendaRepository.List(_agendaRepository.Query.Where(agenda => agenda.Inicio >= data.StartOfDay() && agenda.Fim <= data.EndOfDay() && agenda.UsuarioClinicAgenda.Id == usuarioClinicAgenda.Id));

                    foreach (var agendamento in agendamentosDoDia)
                    {
                        // Matching is exact to the tick: with a 30-minute interval an appointment
                        // at 08:15 matches no slot, FirstOrDefault yields default(DateTime), and
                        // the Remove below then removes nothing.
                        var hora = horasDisponiveisMedico.FirstOrDefault(x => x == agendamento.Inicio);

                        // Remove takes out only the first equal entry, so if overlapping day
                        // entries produced the same start twice, one appointment frees just one of
                        // them.
                        horasDisponiveisMedico.Remove(hora);
                    }
                }

                return horasDisponiveisMedico;
            }
        }

        /// <summary>
        /// Builds a default agenda with weekday hours and links it to the given professional
        /// through a single AgendaProfissional, then saves it through the base Insert and returns
        /// the same instance.
        /// </summary>
        public async Task<UsuarioClinicAgenda> SetAgendaDefault(Profissional entity)
        {
            // The day entries carry today's date only as a vehicle for the times; slot calculation
            // reads just their hour, minute and second.
            var agendaMedico = new UsuarioClinicAgenda
            {
                Descricao = "Agenda",
                IntervaloTempo = IntervaloTempo.TrintaMin,
                Dias = new List<UsuarioClinicAgendaDia>{
                            new UsuarioClinicAgendaDia{DiaSemana = DiaSemana.Segunda , HoraInicial = DateTime.Today.SetTime(8, 00, 00), HoraFinal = DateTime.Today.SetTime(18, 00, 00)},
                            new UsuarioClinicAgendaDia{DiaSemana = DiaSemana.Terca , HoraInicial = DateTime.Today.SetTime(8, 00, 00), HoraFinal = DateTime.Today.SetTime(18, 00, 00)},
                            new UsuarioClinicAgendaDia{DiaSemana = DiaSemana.Quarta , HoraInicial = DateTime.Today.SetTime(8, 00, 00), HoraFinal = DateTime.Today.SetTime(18, 00, 00)},
                            new UsuarioClinicAgendaDia{DiaSemana = DiaSemana.Quinta , HoraInicial = DateTime.Today.SetTime(8, 00, 00), HoraFinal = DateTime.Today.SetTime(18, 00, 00)},
                            new UsuarioClinicAgendaDia{DiaSemana = DiaSemana.Sexta , HoraInicial = DateTime.Today.SetTime(8, 00, 00), HoraFinal = DateTime.Today.SetTime(18, 00, 00)},
                            },
                Profissionais = new List<AgendaProfissional>
                            {
                                new AgendaProfissional
                                {
                                    Profissional = entity
                                }
                                }
            };

            await Insert(agendaMedico);

            return agendaMedico;
        }

        /// <summary>
        /// Lists the professional links of one agenda that the current user may see, skipping
        /// disabled agendas. Each result is a projection holding only Id, dates and the
        /// professional's Id and Nome, with every other property left at its default.
        /// </summary>
        public async Task<List<AgendaProfissional>> GetProfissionais(long usuarioClinicAgendaId)
        {
            var usuarioPerfilAuth = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();
            var result = new List<AgendaProfissional>();

            using (var session = HelperRepository.OpenSession(Connection))
            {
                var _agendaProfissionalRepo = session.GetQueryRepository<AgendaProfissional>();

                // A profile base name outside these cases falls to default and returns an empty
                // list.
                switch (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase())
                {
                    case "Prestador":
                    case "Profissional":

                        // A professional or provider sees only their own link on this agenda,
                        // found by matching the professional's UsuarioId to the logged-in user.
                        var queryItensProfissional = _agendaProfissionalRepo.Query.Where(x => x.UsuarioClinicAgenda.Id == usuarioClinicAgendaId && x.Profissional.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id && !x.UsuarioClinicAgenda.Desativada).OrderBy(x => x.Profissional.Nome)
                            .Select(x => new AgendaProfissional { Id = x.Id, DataAlteracao = x.DataAlteracao, DataInclusao = x.DataInclusao, Profissional = new Profissional { Id = x.Profissional.Id, Nome = x.Profissional.Nome } });

                        var listItensProfissional = await _agendaProfissionalRepo.List(queryItensProfissional);

                        result = listItensProfissional.ToList();

                        break;
                    case "Secretaria":

                        // Ids of the professionals hired by the current secretary; the query is
                        // executed through the AgendaProfissional repository's List below.
                        var contratados = session.GetQueryRepository<ContratadoSecretaria>().Query.Where(x => x.Secretaria.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id).Select(x => x.Contratado.Id);

                        // One query runs per hired professional and the results are appended in
                        // that order, so sorting by name holds within each professional's block,
                        // not across the whole list.
                        foreach (var contratadoId in await _agendaProfissionalRepo.List<long>(contratados))
                        {
                            var queryItensProfissionalContratado = _agendaProfissionalRepo.Query.Where(x => x.UsuarioClinicAgenda.Id == usuarioClinicAgendaId && x.Profissional.Id == contratadoId && !x.UsuarioClinicAgenda.Desativada).OrderBy(x => x.Profissional.Nome)
                            .Select(x => new AgendaProfissional { Id = x.Id, DataInclusao = x.DataInclusao, DataAlteracao = x.DataAlteracao, Profissional = new Profissional { Id = x.Profissional.Id, Nome = x.Profissional.Nome } });

                            var getAllItensProfissionalAdmin = await _agendaProfissionalRepo.List(queryItensProfissionalContratado);

                            result.AddRange(getAllItensProfissionalAdmin.ToList());
                        }

                        break;

                    case "Administrador":

                        // An administrator sees every professional linked to the agenda.
                        var queryItensProfissionalAdmin = _agendaProfissionalRepo.Query.Where(x => x.UsuarioClinicAgenda.Id == usuarioClinicAgendaId && !x.UsuarioClinicAgenda.Desativada).OrderBy(x => x.Profissional.Nome)
                            .Select(x => new AgendaProfissional { Id = x.Id, DataAlteracao = x.DataAlteracao, DataInclusao = x.DataInclusao, Profissional = new Profissional { Id = x.Profissional.Id, Nome = x.Profissional.Nome } });

                        var listItensProfissionalDefault = await _agendaProfissionalRepo.List(queryItensProfissionalAdmin);

                        result = listItensProfissionalDefault.ToList();

                        break;

                    default:
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Lists the agendas visible to the current user, each a projection holding only Id, dates,
        /// Descricao and Sinonimo. Unlike GetProfissionais, disabled agendas are not filtered out.
        /// </summary>
        public async Task<List<UsuarioClinicAgenda>> GetAgendas()
        {

            var usuarioPerfilAuth = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();

            var listAgendas = new List<UsuarioClinicAgenda>();

            using (var session = HelperRepository.OpenSession(Connection))
            {
                var _agendaProfissionalRepo = session.GetQueryRepository<AgendaProfissional>();

                switch (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase())
                {
                    case "Prestador":
                    case "Profissional":
                        // The query walks AgendaProfissional links, so it yields one agenda row
                        // per link belonging to the user, ordered by the agenda's DataAlteracao.
                        var queryItensProfissional = _agendaProfissionalRepo.Query.Where(x => x.Profissional.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id).OrderBy(x => x.UsuarioClinicAgenda.DataAlteracao)
                            .Select(x => new UsuarioClinicAgenda { Id = x.UsuarioClinicAgenda.Id, DataInclusao = x.UsuarioClinicAgenda.DataInclusao, DataAlteracao = x.UsuarioClinicAgenda.DataAlteracao, Descricao = x.UsuarioClinicAgenda.Descricao, Sinonimo = x.UsuarioClinicAgenda.Sinonimo });

                        var listItensProfissional = await _agendaProfissionalRepo.List(queryItensProfissional);

                        listAgendas = listItensProfissional.ToList();

                        break;
                    case "Secretaria":

                        var contratados = session.GetQueryRepository<ContratadoSecretaria>()
                            .Query
                            .Where(x => x.Secretaria.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id)
                            .Select(x => x.Contratado.Id);

                        // As in GetProfissionais, one query per hired professional, appended in
                        // order, so the overall list is not sorted as a whole.
                        foreach (var contratadoId in await _agendaProfissionalRepo.List<long>(contratados))
                        {
                            var queryItensProfissionalContratado = _agendaProfissionalRepo.Query.Where(x => x.Profissional.Id == contratadoId).OrderBy(x => x.UsuarioClinicAgenda.DataAlteracao)
                                .Select(x => new UsuarioClinicAgenda { Id = x.UsuarioClinicAgenda.Id, DataInclusao = x.UsuarioClinicAgenda.DataInclusao, DataAlteracao = x.UsuarioClinicAgenda.DataAlteracao, Descricao = x.UsuarioClinicAgenda.Descricao, Sinonimo = x.UsuarioClinicAgenda.Sinonimo });

                            var getAllItensProfissionalAdmin = await _agendaProfissionalRepo.List(queryItensProfissionalContratado);

                            var all = getAllItensProfissionalAdmin.ToList();

                            listAgendas.AddRange(all);
                        }

                        break;

                    case "Administrador":

                        // For an administrator every link in the repository is read, giving one
                        // row per agenda-professional pair.
                        var queryItensProfissionalAdmin = _agendaProfissionalRepo.Query.OrderBy(x => x.UsuarioClinicAgenda.DataAlteracao)
                            .Select(x => new UsuarioClinicAgenda { Id = x.UsuarioClinicAgenda.Id, DataInclusao = x.UsuarioClinicAgenda.DataInclusao, DataAlteracao = x.UsuarioClinicAgenda.DataAlteracao, Descricao = x.UsuarioClinicAgenda.Descricao, Sinonimo = x.UsuarioClinicAgenda.Sinonimo });

                        var getAllItensProfissionalDefault = await _agendaProfissionalRepo.List(queryItensProfissionalAdmin);

                        listAgendas = getAllItensProfissionalDefault.ToList();

                        break;

                    default:
                        break;
                }

                // An agenda linked to several professionals appears once per link before this
                // step; Distinct merges those rows only as far as UsuarioClinicAgenda's equality
                // treats the separate projected copies as equal.
                return listAgendas.Distinct().ToList();
            }
        }
    }
}
