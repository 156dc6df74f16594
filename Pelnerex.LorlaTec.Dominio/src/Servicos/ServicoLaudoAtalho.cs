/*
 * LaudoAtalho validation rejects a Descricao already used by another record, compared with plain
 * equality rather than upper-cased.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoLaudoAtalho : ServicoCrud<LaudoAtalho>
    {
        #region Construtores
        public ServicoLaudoAtalho(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
        #endregion

        public override bool Valida(LaudoAtalho entidade)
        {
            bool retorno = true;

            // Leaving out the record's own Id lets an existing shortcut be saved again; a clash
            // adds a message keyed to the camel-case Descricao name.
            if (Consulta(x => x.Descricao == entidade.Descricao && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(ValidacoesTools.GetPropertyName<LaudoAtalho>(entidade, x => x.Descricao).FromPascalToCamelCase(), "Descrição do atalho já cadastrada!");
                retorno = false;
            }

            return retorno;
        }
    }
}
