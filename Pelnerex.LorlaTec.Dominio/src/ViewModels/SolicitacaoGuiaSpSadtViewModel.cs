/*
 * A request to open an SP/SADT guide for a clinic visit. It refers to the requesting professional
 * and CBO by id and carries the clinical header fields and the requested procedures. Unlike
 * ExecucaoSpSadtViewModel it holds ids instead of entities, and its list is not created in
 * advance.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class SolicitacaoGuiaSpSadtViewModel
    {
        public long AtendimentoClinicaId { get; set; }
        public long ProfissionalSolicitanteId { get; set; }
        public long CboProfissionalSolicitanteId { get; set; }
        public CaraterAtendimento CaraterAtendimento { get; set; }
        public TipoAtendimento TipoAtendimento { get; set; }
        public IndicacaoAcidente IndicacaoAcidente { get; set; }
        public string IndicacaoClinica { get; set; }
        public bool AtendimentoRn { get; set; }
        public List<ProcedimentoSolicitado> Procedimentos { get; set; }
    }
}
