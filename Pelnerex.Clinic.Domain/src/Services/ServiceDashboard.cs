/*
 * Builds dashboard figures from the agenda: totals by status over a period, today's appointment
 * count, per-month chart series and the patients whose birthday is today. Each public method reads
 * the logged-in user's profile through the helper repository, using the token captured at
 * construction. When the profile code is "56" or the user is not an administrator, the method
 * keeps only agenda rows whose contratado ids come from GetContratadosByProfileLogado. Filtering,
 * grouping and counting then run over the set returned by ServiceAgenda.GetAll. GetAniversariantes
 * also changes the shared connection before it queries.
 */
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.ValueObjects;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public partial class ServiceDashboard
    {
        private readonly ServiceAgenda _serviceAgenda;
        private readonly ServiceConvenio _serviceConvenio;
        private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;
        private readonly ServiceContratadoSecretaria _serviceContratadoSecretaria;
        private readonly IHelperRepository _helperRepository;
        /// <summary>
        /// The token and connection are resolved once per instance and reused by every method, so
        /// all results belong to the user who held the token when the instance was created.
        /// </summary>
        private readonly Token _token;
        private readonly Connection _connection;
        public ServiceDashboard(ServiceAgenda serviceAgenda, ServiceConvenio serviceConvenio, ServiceContratadoSecretaria serviceContratadoSecretaria,
                                ServiceUsuarioClinic<UsuarioClinic> serviceUsuarioClinic, IHelperRepository helperHepository, ITokenProvider tokenProvider)
        {
            _serviceAgenda = serviceAgenda;
            _serviceConvenio = serviceConvenio;
            _serviceUsuarioClinic = serviceUsuarioClinic;
            _serviceContratadoSecretaria = serviceContratadoSecretaria;
            _helperRepository = helperHepository;

            // GetToken is waited on synchronously because a constructor cannot await; the
            // connection is then derived from that token.
            _token = tokenProvider.GetToken().Result;
            _connection = tokenProvider.GetConnection(_token);
        }

        /// <summary>
        /// Returns one entry per status present in the period; a status with no appointments in the
        /// range produces no entry rather than a zero.
        /// </summary>
        public async Task<List<TotalAgendamentoDto>> GetTotalAgendamentoGroupByStatus(DateTime periodoInicio, DateTime periodoFim)
        {
            var usuarioPerfilAuth = await _helperRepository.GetUsuarioPerfilDtoFromApi(_token.SiglaSistema, _token.User);
            // Only the Date part is compared, so both ends of the period count as whole, inclusive
            // days.
            var query = (await _serviceAgenda.GetAll())
                .Where(x => x.Inicio.Date >= periodoInicio.Date && x.Inicio.Date <= periodoFim.Date);

            // If usuarioPerfilAuth or its User is null, both comparisons are false and no
            // contratado restriction is applied.
            if (usuarioPerfilAuth?.Profile?.Code == "56" || usuarioPerfilAuth?.User?.Administrator == false)
            {
                // Rows whose ContratadoId is not in the list are dropped, so an empty list gives
                // an empty result.
                IList<long> contratadosIds = await this.GetContratadosByProfileLogado(usuarioPerfilAuth);
                query = query.Where(x => contratadosIds.Contains(x.ContratadoId));
            }
            query = query.Where(x => x.Inicio.Date >= periodoInicio.Date && x.Inicio.Date <= periodoFim.Date);
            // Example: rows with statuses A, A, B give two entries with totals 2 and 1; Status
            // holds the enum's description text and StatusInt its numeric value.
            return query.GroupBy(x => x.Status)
                .Select(x => new TotalAgendamentoDto
                {
                    Status = x.Key.GetDescriptionEnum(),
                    StatusInt = (int)x.Key,
                    Total = x.Count()
                }).ToList();
        }

        /// <summary>
        /// Today is taken from the local clock of the machine running this code.
        /// </summary>
        public async Task<int> GetAgendadosHoje()
        {
            var usuarioPerfilAuth = await _helperRepository.GetUsuarioPerfilDtoFromApi(_token.SiglaSistema, _token.User);
            var query = (await _serviceAgenda.GetAll())
                .Where(x => x.Inicio.Date == DateTime.Now.Date);

            if (usuarioPerfilAuth?.Profile?.Code == "56" || usuarioPerfilAuth?.User?.Administrator == false)
            {
                IList<long> contratadosIds = await this.GetContratadosByProfileLogado(usuarioPerfilAuth);
                query = query.Where(x => contratadosIds.Contains(x.ContratadoId));
            }
            query = query.Where(x => x.Inicio.Date == DateTime.Now.Date);
            // Grouping by AgendaId and keeping one row per group counts distinct AgendaId values:
            // rows with AgendaId 7, 7 and 9 count as 2.
            return query.GroupBy(x => x.AgendaId).Select(x => x.FirstOrDefault()).Count();
        }

        /// <summary>
        /// Returns one "Total de Agendamentos" series with a count for each calendar month the
        /// range touches, and one label per month in Categorias.
        /// </summary>
        public async Task<ChartCategoriesDto> GetAgendamentosByConvenioPorMes(DateTime inicio, DateTime fim)
        {
            var usuarioPerfilAuth = await _helperRepository.GetUsuarioPerfilDtoFromApi(_token.SiglaSistema, _token.User);

            var query = (await _serviceAgenda.GetAll())
                                .Where(x => x.Inicio.Date >= inicio.Date && x.Inicio.Date <= fim.Date);
            

            var chartDto = new ChartCategoriesDto();
            var chartDtoTotal = new ChartDto();
            var countTotal = 0;

            if (usuarioPerfilAuth?.Profile?.Code == "56" || usuarioPerfilAuth?.User?.Administrator == false)
            {
                IList<long> contratadosIds = await this.GetContratadosByProfileLogado(usuarioPerfilAuth);
                query = query.Where(x => contratadosIds.Contains(x.ContratadoId));
            }

            chartDtoTotal.Nome = "Total de Agendamentos";
            // The loop starts on the first day of inicio's month and steps one month at a time
            // while it is still on or before fim. Example: inicio on 15 March and fim on 10 May
            // give March, April and May, with labels "3/year", "4/year" and "5/year". March counts
            // only from the 15th and May only up to the 10th, because the query was already cut to
            // the range.
            for (var startDate = new DateTime(inicio.Year, inicio.Month, 1); startDate <= fim; startDate = startDate.AddMonths(1))
            {
                var convenioTotal = query.Where(x => x.Inicio.Year == startDate.Year && x.Inicio.Month == startDate.Month)
                                                      .Select(x => x.Inicio.Month);
                // Projecting to Month does not change the count; it is the number of appointments
                // in that month.
                var countTotalConvenio = convenioTotal.Count();

                countTotal += countTotalConvenio;
                chartDtoTotal.Data.Add(countTotalConvenio);

                chartDto.Categorias.Add($"{startDate.Month}/{startDate.Year}");

            }
            // Data receives one value per month in the range, matching Categorias.
            chartDto.Series.Add(chartDtoTotal);
            return chartDto;
        }

        /// <summary>
        /// Uses the same monthly layout as GetAgendamentosByConvenioPorMes and adds a second series
        /// for appointments whose convenio type is Particular; both series line up with Categorias
        /// index by index.
        /// </summary>
        public async Task<ChartCategoriesDto> GetParticularByConvenio(DateTime inicio, DateTime fim)
        {
            var usuarioPerfilAuth = await _helperRepository.GetUsuarioPerfilDtoFromApi(_token.SiglaSistema, _token.User);

            var query = (await _serviceAgenda.GetAll())
                                .Where(x => x.Inicio.Date >= inicio.Date && x.Inicio.Date <= fim.Date);

            var chartDto = new ChartCategoriesDto();
            var chartDtoTotal = new ChartDto();
            var chartDtoParticular = new ChartDto();
            var countTotal = 0;
            var countParticular = 0;

            if (usuarioPerfilAuth?.Profile?.Code == "56" || usuarioPerfilAuth?.User?.Administrator == false)
            {
                IList<long> contratadosIds = await this.GetContratadosByProfileLogado(usuarioPerfilAuth);
                query = query.Where(x => contratadosIds.Contains(x.ContratadoId));
            }

            chartDtoTotal.Nome = "Total de Agendamentos";

            chartDtoParticular.Nome = "Agendamentos Particular";
            for (var startDate = new DateTime(inicio.Year, inicio.Month, 1); startDate <= fim; startDate = startDate.AddMonths(1))
            {
                var convenioTotal = query.Where(x => x.Inicio.Year == startDate.Year && x.Inicio.Month == startDate.Month)
                                                      .Select(x => x.Inicio.Month);
                var countTotalConvenio = convenioTotal.Count();

                // This filter adds one condition to the month filter above, so each Particular
                // value is at most the matching total.
                var convenioParticular = query.Where(x => x.Inicio.Year == startDate.Year && x.Inicio.Month == startDate.Month && x.Convenio.TipoConvenio == TipoConvenio.Particular)
                                                        .Select(x => x.Inicio.Month);
                var countParticularConvenio = convenioParticular.Count();

                countTotal += countTotalConvenio;
                countParticular += countParticularConvenio;
                chartDtoTotal.Data.Add(countTotalConvenio);
                chartDtoParticular.Data.Add(countParticularConvenio);

                chartDto.Categorias.Add($"{startDate.Month}/{startDate.Year}");

            }
            // Each series holds one value per month, matching the labels in Categorias.
            chartDto.Series.Add(chartDtoTotal);
            chartDto.Series.Add(chartDtoParticular);

            return chartDto;
        }



        /// <summary>
        /// Unlike the other methods, this one applies the contratado restriction for every profile,
        /// not only for code "56" or non-administrators.
        /// </summary>
        public async Task<IList<Beneficiario>> GetAniversariantes()
        {
            var usuarioPerfilAuth = await _helperRepository.GetUsuarioPerfilDtoFromApi(_token.SiglaSistema, _token.User);
            IList<long> contratadosIds = await this.GetContratadosByProfileLogado(usuarioPerfilAuth);

            // Each positive id overwrites Database, so after the loop the connection points at the
            // last positive id in the list. Ids of zero or less leave it unchanged. An empty list
            // leaves both Database and Transactional as they were.
            foreach (var contratadoId in contratadosIds)
            {
                _connection.Database = contratadoId > 0 ? contratadoId.ToString() : _connection.Database;
                _connection.Transactional = false;
            }

           // Agenda rows for the user's contratados are joined to beneficiaries by PacienteId and
           // kept when the birth month and day equal today's.
           var aniversariantes = from o in _serviceAgenda.Queryable()
                    where contratadosIds.Contains( o.ContratadoId)
                    join d in _serviceAgenda.DbContext.Set<Beneficiario>() on o.PacienteId equals d.BeneficiarioId
                    where (d.DataNascimento.Value.Month == DateTime.Now.Month
                             && d.DataNascimento.Value.Day == DateTime.Now.Day)
                    select d;

            // The join yields one beneficiary row per matching appointment, so grouping by
            // BeneficiarioId keeps each patient once.
            return aniversariantes.GroupBy(x => x.BeneficiarioId).Select(x => x.FirstOrDefault()).ToList();
        }

        /// <summary>
        /// For profile code "56" the links come from ServiceContratadoSecretaria records; for any
        /// other profile they come from ServiceUsuarioClinic records. In both cases rows are
        /// matched on UsuarioId and only ContratadoId is kept, so a contratado linked twice appears
        /// twice. The argument's UsuarioId is read for each row, so a null argument cannot be used
        /// when rows exist.
        /// </summary>
        private async Task<List<long>> GetContratadosByProfileLogado(UsuarioPerfilAuth usuarioPerfilAuth)
        {
            List<long> contratadosIds;

            if (usuarioPerfilAuth?.Profile?.Code == "56")
            {
                contratadosIds = (await _serviceContratadoSecretaria.GetAll())
                                .Where(x => x.UsuarioId == usuarioPerfilAuth.UsuarioId)
                                .Select(x => x.ContratadoId).ToList();
            }
            else
            {
                contratadosIds = (await _serviceUsuarioClinic.GetAll())
                                               .Where(x => x.UsuarioId == usuarioPerfilAuth.UsuarioId)
                                               .Select(x => x.ContratadoId).ToList();
            }

            return contratadosIds;
        }

    }
}
