/*
 * Keeps the register of states (Uf), rejecting a save whose code, abbreviation or name is already
 * used by another record. It also finds a state by abbreviation without regard to case.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoUf : ServicoCrud<Uf>
    {
        public ServicoUf(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }

        public override bool Valida(Uf entidade)
        {
            // Every check runs even after one fails, so each clashing field gets its own message
            // in a single pass.
            bool sucesso = true;

            // Id != entidade.Id leaves out the record itself, so saving an unchanged state again
            // passes.
            if (Consulta(x => x.Codigo == entidade.Codigo && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Codigo).FromPascalToCamelCase(), $"Código da UF já cadastrado!");
                sucesso = false;
            }

            if (Consulta(x => x.Sigla == entidade.Sigla && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Sigla).FromPascalToCamelCase(), $"Sigla da UF já cadastrado!");
                sucesso = false;
            }

            if (Consulta(x => x.Nome == entidade.Nome && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Nome).FromPascalToCamelCase(), $"Nome da UF já cadastrado!");
                sucesso = false;
            }

            return sucesso;
        }

        public Uf Retorna(string sigla)
        {
            // Null or blank input returns null without running a query.
            if (string.IsNullOrWhiteSpace(sigla))
                return null;

            return Consulta(x => x.Sigla.ToUpper() == sigla.ToUpper()).FirstOrDefault();
        }
    }
}
