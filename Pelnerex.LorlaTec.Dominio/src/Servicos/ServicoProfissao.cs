/*
 * Extends the generic CRUD service with a duplicate check for profession descriptions, recording a
 * validation message keyed by the camel-cased Descricao property name when another record already
 * uses the same text.
 */
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoProfissao : ServicoCrud<Entidades.Profissao>
    {
        public ServicoProfissao(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }

        public override bool Valida(Entidades.Profissao entidade)
        {
            bool bOk = true;
            // Excluding the entity's own Id lets an update keep its unchanged description without
            // being flagged as a duplicate of itself.
            if (this.Consulta(x=>x.Descricao == entidade.Descricao && x.Id != entidade.Id).Count > 0)
            {
                this.Mensagens.Add(entidade.GetPropertyName(x => x.Descricao).FromPascalToCamelCase(), "Descrição da Profissão já cadastrada!", null);
                bOk = false;
            }
            return bOk;
        }
    }
}
