using System.Collections;
using System.Linq;
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Dominio.Extensoes
{
    public static class RelacoesTools
    {
        /// <summary>
        /// In every child list (IList of an EntidadeBase subclass) points each child's property
        /// typed as the parent back at the parent, then does the same for the child's own lists.
        /// Returns the parent.
        /// </summary>
        public static EntidadeBase VincularColecoes(this EntidadeBase entidade)
        {
            foreach (var propriedade in entidade.GetType().GetProperties().Where(p => p.PropertyType.IsGenericListOfSubclass(typeof(EntidadeBase))))
            {
                var filhos = propriedade.GetValue(entidade, null) as IList;
                if (filhos == null)
                {
                    continue;
                }
                foreach (EntidadeBase filho in filhos)
                {
                    foreach (var pai in filho.GetType().GetProperties().Where(p => p.PropertyType == entidade.GetType() && p.CanWrite))
                    {
                        pai.SetValue(filho, entidade, null);
                    }
                    filho.VincularColecoes();
                }
            }
            return entidade;
        }
    }
}
