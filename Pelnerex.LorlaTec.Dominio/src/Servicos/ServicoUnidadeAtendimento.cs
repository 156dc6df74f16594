/*
 * Manages UnidadeAtendimento records on the ServicoCrud base. Valida keeps descriptions unique
 * within a Convenio. Two lookups pick either a default unit or the one described for site contact;
 * the second falls back to the first.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System;
using System.Linq;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Entidades;
using System.Linq.Expressions;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoUnidadeAtendimento : ServicoCrud<UnidadeAtendimento>
    {
        public ServicoUnidadeAtendimento(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }

        public override bool Valida(UnidadeAtendimento entidade)
        {
            var ok = true;

            // Uniqueness is per Convenio, so the same Descricao under a different Convenio passes,
            // and the entity's own Id is excluded so an edit does not clash with itself.
            if (this.Consulta(x => x.Convenio.Id == entidade.Convenio.Id && x.Descricao == entidade.Descricao && x.Id != entidade.Id).Count > 0)
            {
                this.Mensagens.Add(entidade.GetPropertyName(x => x.Descricao).FromPascalToCamelCase(), "Descrição já cadastrada!");
                ok = false;
            }

            return ok;
        }

        public UnidadeAtendimento RetornaUnidadeAtendimentoPadrao()
        {
            // Takes whatever record Consulta yields first, with no ordering applied here; returns
            // null when no unit exists.
            return this.Consulta().FirstOrDefault();
        }

        public UnidadeAtendimento RetornaUnidadeAtendimentoFaleConosco()
        {
            // Lowering Descricao makes the match case-insensitive, e.g. "Fale Conosco Site SP"
            // matches; without a match the default unit is returned, so the result is null only
            // when no unit exists.
            return this.Consulta(x => x.Descricao.ToLower().Contains("fale conosco site")).FirstOrDefault() ?? RetornaUnidadeAtendimentoPadrao();
        }
    }
}
