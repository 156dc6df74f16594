/*
 * GrupoProcedimento validation rebuilds the Sinonimo field from the Tuss group's description and
 * the record's Descricao, then rejects duplicates.
 */
using System;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoGrupoProcedimento : ServicoCrud<GrupoProcedimento>
    {
        #region Construtores
        public ServicoGrupoProcedimento(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }
        #endregion

        public override bool Valida(GrupoProcedimento entidade)
        {
            // Runs on every validation so Sinonimo follows edits: group description 'X' with
            // Descricao 'Y' gives 'X - Y', passed through Truncate(100).
            entidade.Sinonimo = (entidade.GrupoProcedimentoTuss.GetDescription() + " - " + entidade.Descricao).Truncate(100);

            // Duplicates match on upper-cased Descricao within the same GrupoProcedimentoTuss,
            // leaving out the record itself.
            if (Consulta(x => x.Id != entidade.Id &&
                              x.Descricao.ToUpper() == entidade.Descricao.ToUpper() &&
                              x.GrupoProcedimentoTuss == entidade.GrupoProcedimentoTuss).Count > 0)
            {
                // The message is keyed by the camel-case name of the Descricao property.
                Mensagens.Add(Fenbetec.Dominio.Extensoes.StringTools.FromPascalToCamelCase(ValidacoesTools.GetPropertyName<GrupoProcedimento>(entidade, x => x.Descricao)),
                        "Esse grupo de procedimento já está cadastrado");
                return false;
            }
            return true;
        }        
    }
}
