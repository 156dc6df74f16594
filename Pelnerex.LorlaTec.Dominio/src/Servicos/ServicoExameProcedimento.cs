/*
 * Checks whether any ExameProcedimento record links a given Convenio to a given Procedimento, by
 * filtering the inherited Consulta query on both ids.
 */
namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    using System.Linq;
    using Pelnerex.LorlaTec.Dominio.Entidades;
    using Fenbetec.Dominio.Repositorios;
    using Fenbetec.Dominio.Servicos;

    public class ServicoExameProcedimento : ServicoConsulta<ExameProcedimento>
    {
        public ServicoExameProcedimento(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }

        public bool ExisteProcedimentoParaConvenio(long convenioId, long procedimentoId)
        {
            // Both ids must match on the same record; with no such record, Any returns false.
            return Consulta(x => x.Convenio.Id == convenioId && x.Procedimento.Id == procedimentoId).Any();
        }
    }
}
