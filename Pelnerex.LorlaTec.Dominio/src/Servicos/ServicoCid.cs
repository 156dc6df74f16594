/*
 * Prepares and checks a Cid before saving, filling a blank synonym from code and description and
 * rejecting a code held by another record.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoCid : ServicoCrud<Cid>
    {
        public ServicoCid(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }

        public override bool Valida(Cid entidade)
        {
            bool valido = true;
            // A blank synonym becomes code, a space and the description, passed through
            // Truncate(110); code A00 and description Descricao give "A00 Descricao".
            if (string.IsNullOrWhiteSpace(entidade.Sinonimo))
            {
                entidade.Sinonimo = (entidade.Codigo + " " + entidade.Descricao).Truncate(110);
            }

            // The entity's own Id is excluded so an update can keep its code; a clash adds a
            // message keyed by the camel-cased property name.
            if (Consulta(x => x.Codigo == entidade.Codigo && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Codigo).FromPascalToCamelCase(), "Código já cadastrado!!");
                valido = false;
            }

            return valido;
        }
    }
}
