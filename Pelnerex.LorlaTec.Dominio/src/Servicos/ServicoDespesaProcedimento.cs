/*
 * Read-only queries over procedure expenses, used to tell whether a plan has an expense entry for
 * a given procedure.
 */
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoDespesaProcedimento : ServicoConsulta<DespesaProcedimento>
    {
        public ServicoDespesaProcedimento(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        { }

        /// <summary>
        /// True when at least one row links both the plan id and the procedure id.
        /// </summary>
        public bool ExisteProcedimentoParaConvenio(long convenioId, long procedimentoId)
        {
            return Consulta(x => x.Convenio.Id == convenioId && x.Procedimento.Id == procedimentoId)
                .Any();
        }

       

    }
}
