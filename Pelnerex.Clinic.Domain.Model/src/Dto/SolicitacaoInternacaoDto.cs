/*
 * Mutable property bag holding ids, related entity objects, enum choices and a list of requested
 * procedures for an admission request. It has no logic, so nothing keeps each id in step with its
 * matching object.
 */
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Model.Dto;

public class SolicitacaoInternacaoDto
{
    public long AtendimentoId { get; set; }
    public UsuarioClinic? Contratado { get; set; }
    public ContratadoConvenio? ContratadoConvenioSolicitante { get; set; }
    /// <summary>
    /// Set independently of Profissional: assigning one does not update the other, and an
    /// unassigned id stays 0.
    /// </summary>
    public long ProfissionalSolicitanteId { get; set; }
    public Profissional? Profissional { get; set; }
    public long CboProfissionalSolicitanteId { get; set; }
    public Cbo? Cbo { get; set; }
    public Convenio? Convenio { get; set; }
    public Procedimento? Procedimento { get; set; }
    public long CidPrincipalId { get; set; }
    public Cid? CidPrincipal { get; set; }
    public int QuantidadeDiariaSolicitada { get; set; }
    /// <summary>
    /// An unassigned value is 0, which names no CaraterAtendimento member because that enum starts
    /// at 1.
    /// </summary>
    public CaraterAtendimento CaraterAtendimento { get; set; }
    public TipoInternacao TipoInternacao { get; set; }
    public RegimeInternacao RegimeInternacao { get; set; }
    public IndicacaoAcidente IndicacaoAcidente { get; set; }
    public bool AtendimentoRn { get; set; }
    public Beneficiario? Beneficiario { get; set; }
    public BeneficiarioConvenio? BeneficiarioConvenio { get; set; }
    public string? IndicacaoClinica { get; set; }
    public IList<ProcedimentoSolicitadoInternacao> Procedimentos { get; set; }
    public UsuarioClinic? HospitalSolicitado { get; set; }
    public ContratadoConvenio? HospitalConvenioSolicitado { get; set; }
}
