/*
 * Maintains translation records and keeps the shared list ServicoParametro.Traducao in step with
 * the database as an in-memory cache. Inserts and updates replace the cached entry with the same
 * Mensagem once the base operation has recorded no error in Mensagens, and deletes drop the cached
 * entry with that Id. Traduzir reads the cache first, falls back to a query and caches what it
 * finds, then lets the entity pick the text for the language and fills {{name}} placeholders. The
 * shared list must already be loaded, as the ServicoParametro constructor does, before any of
 * these methods run.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;

namespace Fenbetec.Dominio.Servicos
{
    public class ServicoTraducao : ServicoCrud<Traducao>
    {
        public ServicoTraducao(IRepositorioHelper repositorio) : base(repositorio)
        {
        }

        public override Traducao Merge(Traducao entidade, string loginUsuario)
        {
            var mergeTraducao = base.Merge(entidade, loginUsuario);
            if (!Mensagens.HasErro())
            {
                AtualizarTraducoes(entidade);
            }
            return mergeTraducao;
        }

        public override bool Inclui(Traducao entidade, string loginUsuario)
        {
            var inclui = base.Inclui(entidade, loginUsuario);
            if (!Mensagens.HasErro())
            {
                AtualizarTraducoes(entidade);
            }
            return inclui;
        }

        public override Traducao Exclui(long id, string loginUsuario)
        {
            var exclusao = base.Exclui(id, loginUsuario);
            if (Mensagens.HasErro()) return exclusao;
            // The cache is only touched once the base delete has recorded no error.
            var traducaoExistente = ServicoParametro.Traducao.FirstOrDefault(x => x.Id == id);
            if (traducaoExistente != null) ServicoParametro.Traducao.Remove(traducaoExistente);
            return exclusao;
        }

        /// <param name="mensagem"></param>
        /// <param name="linguagem"></param>
        /// <param name="valoresReplace">
        /// Deve conter no texto de tradução os simbolos "{{}}" na frente/atras do nome da chave do
        /// valoresReplace ex user => Usuario "{{user}} não encontrado" ira retornar "Usuario não encontrado"
        /// </param>
        /// <returns></returns>
        public string Traduzir(string mensagem, Linguagem linguagem = Linguagem.PtBr, dynamic valoresReplace = null)
        {
            // Lookup is by exact, case-sensitive Mensagem, the same key AtualizarTraducoes uses.
            var traducaoCache = ServicoParametro.Traducao.FirstOrDefault(x => x.Mensagem == mensagem);

            if (traducaoCache == null)
            {
                var traducao = Consulta(x => x.Mensagem == mensagem)?.FirstOrDefault();

                if (traducao == null)
                {
                    // A message with no record is returned untranslated and is not cached, so each
                    // later call queries the repository again.
                    return mensagem; //usa o texto puro na falta de tradução
                }

                ServicoParametro.Traducao.Add(traducao);
                traducaoCache = traducao;
            }

            var traduzido = traducaoCache.Traduzir(linguagem);

            if (valoresReplace != null)
            {
                traduzido = TraduzirTags(traduzido, valoresReplace);
            }

            return traduzido;
        }

        public static string TraduzirTags(string traduzido, dynamic valoresReplace)
        {
            var sb = new StringBuilder(traduzido);

            // Each property of valoresReplace names a placeholder; e.g. new { qtd = 3 } turns
            // "{{qtd}} itens" into "3 itens". Names must match case exactly.
            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(valoresReplace))
            {
                var val = prop.GetValue(valoresReplace);
                // A null value passes null to StringBuilder.Replace, which removes the
                // placeholder.
                sb.Replace("{{" + prop.Name + "}}", val != null ? val.ToString() : null);
            }

            return sb.ToString();
        }

        private void AtualizarTraducoes(Traducao traducao)
        {
            // Removing the entry with the same Mensagem first keeps one cached record per message.
            var valorExistente = ServicoParametro.Traducao.FirstOrDefault(x => x.Mensagem == traducao.Mensagem);
            if (valorExistente != null) ServicoParametro.Traducao.Remove(valorExistente);
            ServicoParametro.Traducao.Add(traducao);
        }
    }
}
