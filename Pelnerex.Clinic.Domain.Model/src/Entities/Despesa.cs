/*
 * Represents an expense item with code, description, type, unit and last purchase price. It maps
 * the item to procedures per insurance plan through DespesaProcedimento links. AddProcedimento
 * builds those links with their back-reference set, and both lookup methods fetch the link for a
 * plan id. GeraSinonimo derives Sinonimo from code and description.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Despesa : EntityBase, IAggregateRoot
    {

        [Obrigatorio]
        [TamanhoString(20)]
        public string Codigo { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }

        public IList<DespesaProcedimento> Procedimentos { get; set; }

        [TamanhoString(100)]
        public string Sinonimo { get; set; }

        [Obrigatorio]
        public TipoDespesa TipoDespesa { get; set; }

        [Obrigatorio]
        public UnidadeMedida UnidadeMedida { get; set; }

        public IList<EstoqueDespesa> Estoques { get; set; }

        [Obrigatorio]
        public decimal ValorUnitarioUltimaCompra { get; set; }

        public Despesa()
        {
            // Only Procedimentos is initialised here; Estoques starts null.
            Procedimentos = new List<DespesaProcedimento>();
        }

        public DespesaProcedimento RetornaProcedimentodoConvenio(long convenioId)
        {
            // Returns the first link whose plan Id matches, or null when none does;
            // GetDespesaProcedimento below does the same lookup.
            return Procedimentos.FirstOrDefault(x => x.Convenio.Id == convenioId);
        }

        public DespesaProcedimento AddProcedimento(Procedimento procedimento, Convenio convenio)
        {
            // Re-creates the list if it was set to null after construction.
            if (this.Procedimentos == null)
            {
                this.Procedimentos = new List<DespesaProcedimento>();
            }

            var despesaProcedimento = new DespesaProcedimento
            {
                Despesa = this,
                Convenio = convenio,
                Procedimento = procedimento,
            };

            this.Procedimentos.Add(despesaProcedimento);

            return despesaProcedimento;
        }

        public void GeraSinonimo()
        {
            // Joins code and description with a space and passes the result to Truncate(100), the
            // same limit as Sinonimo's length attribute.
            this.Sinonimo = (Codigo + " " + Descricao).Truncate(100);
        }

        public DespesaProcedimento GetDespesaProcedimento(long convenioId)
        {
            return this.Procedimentos.FirstOrDefault(x => x.Convenio.Id == convenioId);
        }
    }
}
