/*
 * Manages Procedimento records on top of ServicoCrud. Valida fills in a missing synonym and
 * rejects a code already used in the same procedure table. The lookups find procedures by table
 * code plus procedure code, either one at a time or over an inclusive range of codes.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoProcedimento : ServicoCrud<Procedimento>
    {
        public ServicoProcedimento(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }

        /// <summary>
        /// The synonym default is applied even when validation then fails. The duplicate message is
        /// keyed by the camel-case name of Codigo.
        /// </summary>
        public override bool Valida(Procedimento entidade)
        {
            var ret = true;

            if (string.IsNullOrWhiteSpace(entidade.Sinonimo))
                entidade.Sinonimo = (entidade.Codigo + " " + entidade.Descricao).Truncate(110);

            // Excluding the entity's own Id lets an update keep its existing code without matching
            // itself.
            if (Consulta(x => x.Codigo == entidade.Codigo
                && x.TabelaProcedimento.Id == entidade.TabelaProcedimento.Id
                && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Codigo).FromPascalToCamelCase(), "Código do Procedimento já cadastrado!!");
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Returns the first match, or null when no procedure has this code in the table with this
        /// code.
        /// </summary>
        public Procedimento Retorna(int codTabela, string codProcedimento)
        {
            return Consulta(x => x.TabelaProcedimento.Codigo == codTabela
            && x.Codigo == codProcedimento).FirstOrDefault();
        }
        public IList<Procedimento> ConsultaFaixa(int codigoTabela, string codigoProcedimentoInicio, string codigoProcedimentoFim)
        {
            object[] parms = { codigoTabela, codigoProcedimentoInicio, codigoProcedimentoFim };
            // The three ? placeholders bind in order to the table code, the range start and the
            // range end, both ends inclusive. The SQL returns only ids, and each id is reloaded
            // through Retorna(id), one lookup per row.
            return ExecutaFunctionList<Procedimento>("select pro.id as \"Id\" from procedimento pro join tabelaprocedimento tab on pro.tabelaprocedimentoid = tab.id where tab.codigo = ? and pro.codigo >= ? and pro.codigo <= ? ", parms)
            .Select(x => Retorna(x.Id)).ToList();
        }
        public Procedimento Retorna(long codTabela, string codProcedimento)
        {
            return Consulta(x => x.Codigo == codProcedimento
            && x.TabelaProcedimento.Codigo == codTabela).FirstOrDefault();
        }
    }
}
