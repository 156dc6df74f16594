/*
 * Hospital admission request entity. The constructor fills in defaults: the request time is
 * DateTime.Now, and the probable admission date is set to that same instant. Accident indication,
 * character, regime and admission type get fixed enum values, and the procedure list and
 * StatusGuia are new objects. AddProcedimento numbers requested procedures in order and starts
 * each one with zero authorized quantity and a new StatusGlosa.
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades;

using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System;
using System.Collections.Generic;

public class GuiaInternacao : EntidadeBase, IAggregateRoot
{
    /// <summary>
    /// DataSugeridaInternacao is not set here and stays DateTime.MinValue until it is assigned.
    /// </summary>
    public GuiaInternacao()
    {
        AtendimentoRn = false;
        DataSolicitacao = DateTime.Now;
        DataProvavelAdmissao = DataSolicitacao;
        IndicacaoAcidente = IndicacaoAcidente.NaoAcidente;
        CaraterAtendimento = CaraterAtendimento.UrgenciaEmergencia;
        Procedimentos = new List<ProcedimentoSolicitadoInternacao>();
        StatusGuia = new StatusGuia();
        RegimeInternacao = RegimeInternacao.Hospitalar;
        TipoInternacao = TipoInternacao.Clinica;
    }

    /// <summary>
    /// qdeSolicitada defaults to 1 and tipoDespesa to null. The returned item is the same instance
    /// now held in Procedimentos, so callers can adjust it further. If the list was set to null it
    /// is recreated, so the first item added is numbered 1.
    /// </summary>
    public ProcedimentoSolicitadoInternacao AddProcedimento(Procedimento procedimento, decimal qdeSolicitada = 1, TipoDespesa? tipoDespesa = null)
    {
        if (Procedimentos == null)
        {
            Procedimentos = new List<ProcedimentoSolicitadoInternacao>();
        }

        // ItemSequencialGuiaInternacao is Count + 1, taken before the add, so with two items
        // already present the new one gets 3. Because the numbers come from the count, removing an
        // item from a list of three and adding another numbers the new one 3 again.
        var procedimentoGuia = new ProcedimentoSolicitadoInternacao
        {
            GuiaInternacao = this,
            Procedimento = procedimento,
            ItemSequencialGuiaInternacao = (Procedimentos.Count + 1),
            QuantidadeSolicitada = qdeSolicitada,
            StatusGlosa = new StatusGlosa(),
            QuantidadeAutorizada = decimal.Zero,
            TipoDespesa = tipoDespesa
        };

        Procedimentos.Add(procedimentoGuia);

        return procedimentoGuia;
    }

    public string NumeroGuiaReferenciada { get; set; }

    [Obrigatorio, Unico(false), TamanhoString(20), ExibirAuditoria]
    public string NumeroGuiaPrestador { get; set; }

    [Obrigatorio, TamanhoString(20)]
    public string SequencialTransacao { get; set; }

    [Obrigatorio]
    public BeneficiarioConvenio BeneficiarioConvenio { get; set; }

    public bool AtendimentoRn { get; set; }

    [Obrigatorio]
    public ContratadoConvenio ContratadoConvenioSolicitante { get; set; }

    [Obrigatorio]
    public Profissional ProfissionalSolicitante { get; set; }

    [Obrigatorio]
    public Cbo CboProfissionalSolicitante { get; set; }

    [Obrigatorio]
    public DateTime DataSugeridaInternacao { get; set; }

    [Obrigatorio]
    public CaraterAtendimento CaraterAtendimento { get; set; }

    [Obrigatorio]
    public TipoInternacao TipoInternacao { get; set; }

    [Obrigatorio]
    public RegimeInternacao RegimeInternacao { get; set; }

    [Obrigatorio]
    public int QuantidadeDiariaSolicitada { get; set; }

    [Obrigatorio]
    public IndicacaoAcidente IndicacaoAcidente { get; set; }

    public Cid CidPrincipal { get; set; }

    [Obrigatorio, TamanhoString(500), NaoSerializarOData]
    public string IndicacaoClinica { get; set; }

    [TamanhoLista(1)]
    [NaoSerializarOData]
    public IList<ProcedimentoSolicitadoInternacao> Procedimentos { get; set; }

    [Obrigatorio]
    public DateTime DataSolicitacao { get; set; }

    [TamanhoString(1000), NaoSerializarOData]
    public string Observacao { get; set; }

    [Unico(true), TamanhoString(20)]
    public string NumeroGuiaOperadora { get; set; }

    public DateTime? DataAutorizacao { get; set; }

    public DateTime? DataValidade { get; set; }

    [Obrigatorio]
    public StatusGuia StatusGuia { get; set; }

    public DateTime? DataProvavelAdmissao { get; set; }

    public int? QuantidadeDiariaAutorizada { get; set; }

    public TipoAcomodacao? TipoAcomodacaoAutorizada { get; set; }

    [Obrigatorio]
    public ContratadoConvenio HospitalConvenioSolicitado { get; set; }

    public AtendimentoClinica AtendimentoClinica { get; set; }

    [TamanhoString(500)]
    public string JustificativaCancelamento { get; set; }

    public long? GuiaInternacaoId { get; set; }
}
