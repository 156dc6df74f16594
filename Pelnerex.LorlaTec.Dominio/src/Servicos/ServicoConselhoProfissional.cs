/*
 * Keeps professional councils unique by code, acronym and name, and looks a council up by acronym
 * without regard to case.
 */
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoConselhoProfissional : ServicoCrud<ConselhoProfissional>
    {
        public ServicoConselhoProfissional(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }

        /// <summary>
        /// All three checks run instead of stopping at the first, so a single call reports every
        /// clash in Mensagens. Leaving out the entity's own Id lets an unchanged record be saved
        /// again.
        /// </summary>
        public override bool Valida(ConselhoProfissional entidade)
        {
            var valido = true;

            //Consiste se já existe algum registro de conselho profissional com o código informado para outros conselhos
            if (Consulta(x => x.Codigo == entidade.Codigo && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Codigo).FromPascalToCamelCase(), "Código do Conselho Profissional já cadastrado!");

                valido = false;
            }
            //Consiste se já existe algum registro de conselho profissional com a sigla informada para outros conselhos
            if (Consulta(x => x.Sigla == entidade.Sigla && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Sigla).FromPascalToCamelCase(), "Sigla do Conselho Profissional já cadastrado!");

                valido = false;
            }

            if (Consulta(x => x.Nome == entidade.Nome && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Nome).FromPascalToCamelCase(), "Nome do Conselho Profissional já cadastrado!");

                valido = false;
            }

            return valido;
        }

        /// <summary>
        /// Both sides are upper-cased, so "abc" and "ABC" match. When several rows match,
        /// FirstOrDefault takes the first one the query returns; with no match it returns null.
        /// </summary>
        public ConselhoProfissional Retorna(string sigla)
        {
            return Consulta(x => x.Sigla.ToUpper() == sigla.ToUpper())
                .FirstOrDefault();
        }
    }
}
