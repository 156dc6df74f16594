/*
 * Keeps the occupation codes (CBO) with a rule that no two records share a description. It also
 * finds a record by its numeric code.
 */
using System.Linq;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoCbo : ServicoCrud<Cbo>
    {
        public ServicoCbo(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper) { }

        public override bool Valida(Cbo entidade)
        {
            var retorno = true;

            // Other records with the same description are counted. The entity itself is excluded
            // by id, so saving an edit with an unchanged description still passes.
            if (Consulta(x => x.Descricao == entidade.Descricao
                              && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(ValidacoesTools.GetPropertyName(entidade, x => x.Descricao)
                    .FromPascalToCamelCase(), "Descrição do CBO já cadastrado!");
                retorno = false;
            }
            return retorno;
        }

        /// <summary>
        /// Returns the first record with this code, or null when there is none.
        /// </summary>
        public Cbo Retorna(int codigoCbo)
        {
            return Consulta(x => x.Codigo == codigoCbo).FirstOrDefault();
        }
    }
}
