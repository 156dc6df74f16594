/*
 * Gathers the fields needed to request an SP/SADT guide for one appointment: requesting
 * professional and occupation code, care character, attendance type, accident indication, clinical
 * indication, newborn flag and requested procedures.
 */
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class SolicitacaoGuiaSpSadtDto
    {
        public long AtendimentoId { get; set; }
        public long ProfissionalSolicitanteId { get; set; }
        public long CboProfissionalSolicitanteId { get; set; }
        public CaraterAtendimento CaraterAtendimento { get; set; }
        public TipoAtendimentoTiss TipoAtendimento { get; set; }
        public IndicacaoAcidente IndicacaoAcidente { get; set; }
        public string IndicacaoClinica { get; set; }
        public bool AtendimentoRn { get; set; }
        /// <summary>
        /// Not initialized, so it is null until a caller assigns a list.
        /// </summary>
        public List<ProcedimentoSolicitado> Procedimentos { get; set; }
    }
}
