/*
 * Exam catalogue entity that links each convenio to an ExameProcedimento and keeps a searchable
 * synonym with a phonetic key. The constructor starts with an empty link list and a 24-hour
 * delivery time. Both lookups return the first link whose Convenio.Id matches, or null. Setting
 * Sinonimo, directly or through GeraSinonimo, refreshes SinonimoMetaphone.
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades;

using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Validacoes;
using System.Collections.Generic;
using System.Linq;

public class Exame : EntidadeBase, IAggregateRoot
{
    public Exame()
    {
        Procedimentos = new List<ExameProcedimento>();
        TempoEntregaHoras = 24;
    }

    public ExameProcedimento RetornaProcedimentodoConvenio(long convenioId)
    {
        return Procedimentos?.FirstOrDefault(x => x.Convenio.Id == convenioId);
    }

    /// <summary>
    /// There is no duplicate check: adding a second link for the same convenio keeps both, and the
    /// lookups then return the earlier one.
    /// </summary>
    public ExameProcedimento AddProcedimento(Procedimento procedimento, Convenio convenio)
    {
        if (Procedimentos == null)
        {
            Procedimentos = new List<ExameProcedimento>();
        }

        var exameProcedimento = new ExameProcedimento
        {
            Exame = this,
            Convenio = convenio,
            Procedimento = procedimento
        };

        Procedimentos.Add(exameProcedimento);

        return exameProcedimento;
    }

    /// <summary>
    /// Codigo "HMG" and Descricao "Hemograma" give "HMG Hemograma". Because this assigns through
    /// the property, SinonimoMetaphone is recomputed as well.
    /// </summary>
    public void GeraSinonimo()
    {
        Sinonimo = (Codigo + " " + Descricao).Truncate(100);
    }

    /// <summary>
    /// Same lookup without the null guard, so a null Procedimentos makes FirstOrDefault throw
    /// ArgumentNullException.
    /// </summary>
    public ExameProcedimento GetExameProcedimento(long convenioId)
    {
        return Procedimentos.FirstOrDefault(x => x.Convenio.Id == convenioId);
    }

    [Obrigatorio, Unico(false), TamanhoString(20), ExibirAuditoria]
    public string Codigo { get; set; }

    [Obrigatorio, TamanhoString(100)]
    public string Descricao { get; set; }

    [Obrigatorio]
    public int TempoEntregaHoras { get; set; }

    [NaoSerializarOData]
    public IList<ExameProcedimento> Procedimentos { get; set; }

    private string _sinonimo;
    [TamanhoString(100)]
    public string Sinonimo
    {
        get { return _sinonimo; }
        set
        {
            _sinonimo = value;
            SinonimoMetaphone= ServicoMetaphone.Fonetizar(_sinonimo);

        }
    }

    public string SinonimoMetaphone { get; private set; }

    public bool Consulta { get; set; }
}
