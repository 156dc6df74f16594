/*
 * Plain aggregate-root entity with no logic of its own. It holds one surgery booking: the
 * patient's identity and contact data, a first and an optional second date choice, the planned
 * start and end, references to the professional, convenio, responsible user, room and status, and
 * lists of items and notes. Nothing here ties the fields together, so consistency between them,
 * such as DataPrevistaInicio falling before DataPrevistaFim, is not enforced by this class.
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades;

using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System;
using System.Collections.Generic;

public class AgendaCirurgica : EntidadeBase, IAggregateRoot
{
    /// <summary>
    /// Sets nothing: references, Itens and Notas start null, and the non-nullable DateTime fields
    /// start at DateTime.MinValue.
    /// </summary>
    public AgendaCirurgica()
    {}

    [Obrigatorio]
    public Profissional Profissional { get; set; }

    [Obrigatorio]
    public Convenio Convenio { get; set; }

    public Cid Cid { get; set; }

    [Obrigatorio]
    public UsuarioMed Responsavel { get; set; }

    public Beneficiario Beneficiario { get; set; }

    public BeneficiarioConvenio BeneficiarioConvenio { get; set; }

    public SalaCirurgica SalaCirurgica { get; set; }

    [Obrigatorio]
    public StatusAgendaCirurgica StatusAgendaCirurgica { get; set; }

    [Obrigatorio]
    public Sexo Sexo { get; set; }

    [Obrigatorio]
    public DateTime DataCirurgiaOpcao1 { get; set; }

    public DateTime? DataCirurgiaOpcao2 { get; set; }

    [Obrigatorio]
    public DateTime DataPrevistaInicio { get; set; }

    [Obrigatorio]
    public DateTime DataPrevistaFim { get; set; }

    [Obrigatorio]
    public int TempoSala { get; set; }

    [TamanhoString(100), ExibirAuditoria]
    public string Observacao { get; set; }

    /// <summary>
    /// Patient CPF, birth date, name and phone are kept directly on the booking, whether or not
    /// Beneficiario is set.
    /// </summary>
    [Obrigatorio, TamanhoString(20)]
    public string PacienteCpf { get; set; }

    [Obrigatorio]
    public DateTime PacienteDataNascimento { get; set; }

    [Obrigatorio, TamanhoString(100)]
    public string PacienteNome { get; set; }

    [TamanhoString(50)]
    public string PacienteNumeroCartao { get; set; }

    public TipoAcomodacaoCirurgia? TipoAcomodacaoCirurgia { get; set; }

    [Obrigatorio, TamanhoString(20)]
    public string PacienteTelefone { get; set; }

    /// <summary>
    /// Itens and Notas are not created in the constructor, so code that reads them must allow for
    /// null.
    /// </summary>
    [NaoSerializarOData]
    public IList<AgendaCirurgicaItem> Itens { get; set; }

    [NaoSerializarOData]
    public IList<AgendaCirurgicaNota> Notas { get; set; }

    public bool Opme { get; set; }

    [Obrigatorio]
    public PeriodoDia PeriodoDia { get; set; }

    [Obrigatorio]
    public CaraterCirurgia CaraterCirurgia { get; set; }

    public TipoAnestesia? TipoAnestesia { get; set; }

    [Obrigatorio]
    public PorteCirurgia PorteCirurgia { get; set; }

    public MotivoCancelamentoCirurgia? MotivoCancelamentoCirurgia { get; set; }

    public TipoCirurgia? TipoCirurgia { get; set; }
}
