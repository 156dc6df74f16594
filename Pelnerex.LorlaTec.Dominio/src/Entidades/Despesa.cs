/*
 * Describes an expense item that can be linked to procedures per convenio through
 * DespesaProcedimento entries. It also carries a synonym whose phonetic key ServicoMetaphone
 * recomputes on every assignment. AddProcedimento builds each link with a back reference to this
 * instance. The two lookup methods return the first entry for a given convenio Id.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Validacoes;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Despesa : EntidadeBase, IAggregateRoot
    {
        private string _sinonimo;
        public Despesa()
        {
            Procedimentos = new List<DespesaProcedimento>();
        }

        #region Métodos

        /// <summary>
        /// Returns the first entry whose Convenio Id matches, or null. Procedimentos must not be
        /// null here, because only AddProcedimento recreates a missing list. GetDespesaProcedimento
        /// behaves identically.
        /// </summary>
        public DespesaProcedimento RetornaProcedimentodoConvenio(long convenioId)
        {
            return Procedimentos.FirstOrDefault(x => x.Convenio.Id == convenioId);
        }

        /// <summary>
        /// There is no duplicate check: a second entry for the same convenio is kept alongside the
        /// first, and the lookups keep returning the earlier one.
        /// </summary>
        public DespesaProcedimento AddProcedimento(Procedimento procedimento, Convenio convenio)
        {
            if (Procedimentos == null)
                Procedimentos = new List<DespesaProcedimento>();

            DespesaProcedimento _procedimento = new DespesaProcedimento
            {
                Despesa = this,
                Convenio = convenio,
                Procedimento = procedimento
            };

            Procedimentos.Add(_procedimento);

            return _procedimento;
        }

        public void GeraSinonimo()
        {
            // Joins Codigo and Descricao with a space and truncates to the 100 characters allowed
            // for Sinonimo. For example, "A10" and "Gaze" give "A10 Gaze".
            Sinonimo = (Codigo + " " + Descricao).Truncate(100);
        }

        public DespesaProcedimento GetDespesaProcedimento(long convenioId)
        {
            return Procedimentos.FirstOrDefault(x => x.Convenio.Id == convenioId);
        }
        #endregion

        #region Propriedades
        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(20)]
        [ExibirAuditoria]
        public string Codigo { get; set; }
        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }

        [NaoSerializarOData]
        public IList<DespesaProcedimento> Procedimentos { get; set; }

        [TamanhoString(100)]
        public string Sinonimo
        {
            get { return _sinonimo; }
            // SinonimoMetaphone has a private setter and is set only here, so the synonym and its
            // phonetic key always change together.
            set
            {
                _sinonimo = value;
                SinonimoMetaphone = ServicoMetaphone.Fonetizar(_sinonimo);
            }
        }

        public string SinonimoMetaphone { get; private set; }

        [Obrigatorio]
        public TipoDespesa TipoDespesa { get; set; }

        [Obrigatorio]
        public UnidadeMedida UnidadeMedida { get; set; }

        [NaoSerializarOData]
        public IList<EstoqueDespesa> Estoques { get; set; }

        [Obrigatorio]
        public decimal ValorUnitarioUltimaCompra { get; set; }
        #endregion
    }
}
