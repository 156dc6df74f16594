/*
 * Catalogue entry for a procedure, belonging to a TabelaProcedimento and a GrupoProcedimento, with
 * a code, description, synonym, optional TipoDespesa and a required TempoExecucao. Assigning
 * Sinonimo also recomputes SinonimoMetaphone, which keeps the phonetic form in step with the
 * synonym.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Procedimento : EntidadeBase, IAggregateRoot
    {
        public Procedimento()
        {
            // New procedures start active.
            Ativo = true;
        }

        [Obrigatorio]
        public TabelaProcedimento TabelaProcedimento { get; set; }

        [Obrigatorio, TamanhoString(10)]
        public string Codigo { get; set; }

        [Obrigatorio, TamanhoString(500), ExibirAuditoria]
        public string Descricao { get; set; }


        private string _sinonimo;

        [Obrigatorio, TamanhoString(500)]
        public string Sinonimo
        {
            get { return _sinonimo; }
            set
            {
                _sinonimo = value;
                // SinonimoMetaphone has a private setter and in this class is written only here,
                // so the way to change it is to assign Sinonimo.
                SinonimoMetaphone = Fenbetec.Dominio.Servicos.ServicoMetaphone.Fonetizar(_sinonimo);
            }
        }

        public string SinonimoMetaphone { get; private set; }

        public bool Ativo { get; set; }

        /// <summary>
        /// This is an optional link to another Procedimento of the same type.
        /// </summary>
        public Procedimento ProcedimentoTuss { get; set; }

        public TipoDespesa? TipoDespesa { get; set; }

        [Obrigatorio]
        public int TempoExecucao { get; set; }

        [Obrigatorio]
        public GrupoProcedimento GrupoProcedimento { get; set; }
    }
}
