/*
 * Nests a patient's record history in three levels: dates, the appointments on each date, and the
 * record sections filled in each appointment.
 */
using System;
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class HistoricoProntuarioDto
    {
        /// <summary>
        /// Every list starts empty rather than null, so callers can add to or loop over any level
        /// without null checks.
        /// </summary>
        public List<HistoricoProntuarioDataDto> Datas { get; set; } = new List<HistoricoProntuarioDataDto>();
    }
    
    public class HistoricoProntuarioDataDto
    {
        public DateTime DataSecao { get; set; }

        public List<HistoricoProntuarioAtendimentoDto> Atendimentos { get; set; } = new List<HistoricoProntuarioAtendimentoDto>();
    }
    
    public class HistoricoProntuarioAtendimentoDto
    {
        public long AtendimentoId { get; set; }
        public List<HistoricoProntuarioSecoesDto> Secoes { get; set; } = new List<HistoricoProntuarioSecoesDto>();
    }
    
    public class HistoricoProntuarioSecoesDto
    {
        /// <summary>
        /// Holds the full section entity rather than copied fields, so its data is whatever the
        /// loaded entity contains.
        /// </summary>
        public AtendimentoSecaoProntuario AtendimentoSecaoProntuario { get; set; }
    }
}
