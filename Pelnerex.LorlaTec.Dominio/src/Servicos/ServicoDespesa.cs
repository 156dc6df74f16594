/*
 * Validates and persists Despesa entities through the ServicoCrud base. Valida rejects an entity
 * whose Procedimentos list repeats a procedure code with the same Convenio, then defers to the
 * base rules. Inclui and Merge both run Validacoes first. Then, in one session transaction, they
 * insert a not-yet-saved UnidadeMedida, write the Despesa and add an audit LogEntidade, so a
 * failure rolls all of it back and returns false or null.
 */
using System;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ObjetosValor;
using System.Net;
using Fenbetec.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoDespesa : ServicoCrud<Despesa>
    {
        public ServicoDespesa(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }

        public override bool Valida(Despesa entidade)
        {
            // Runs before the duplicate check, so it takes effect even when validation then fails.
            entidade.GeraSinonimo();

            // A null list gives null > 0, which is false, so null and empty lists both skip the
            // check.
            if (entidade.Procedimentos?.Count > 0)
            {
                // Groups by procedure code plus Convenio; e.g. two entries with code 10101 and the
                // same Convenio form one group of two and yield one key.
                var listaRepetida = entidade.Procedimentos.GroupBy(x => new { x.Procedimento.Codigo, x.Convenio })
                    .Where(g => g.Count() > 1).Select(g => g.Key).ToList();
                if (listaRepetida.Count > 0)
                {
                    // Builds a comma-separated text; keys (A, C1) and (B, C2) give "A vinculado
                    // com " + C1.Nome + ", B vinculado com " + C2.Nome.
                    string mensagem = null;
                    foreach (var add in listaRepetida)
                    {
                        if (mensagem == null)
                        {
                            mensagem = add.Codigo + " vinculado com " + add.Convenio.Nome;
                        }
                        else
                        {
                            mensagem += ", " + add.Codigo + " vinculado com " + add.Convenio.Nome;
                        }
                    }

                    // The message is keyed by the Procedimentos property name passed through
                    // FromPascalToCamelCase, and the method returns without reaching base.Valida.
                    Mensagens.Add(
                        ValidacoesTools.GetPropertyName<Despesa>(entidade,
                                x => x.Procedimentos)
                            .FromPascalToCamelCase(), "Procedimentos " + mensagem + " duplicados!"
                    );
                    return false;
                }
            }
            return base.Valida(entidade);
        }

        public Despesa Retorna(string codigo)
        {
            return Consulta(x => x.Codigo == codigo).FirstOrDefault();
        }

        public override bool Inclui(Despesa entidade, string loginUsuario)
        {
            // The as cast yields null both when VincularColecoes returns null and when it returns
            // something that is not a Despesa.
            entidade = entidade.VincularColecoes() as Despesa;
            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.requisicao.vazia"), HttpStatusCode.NoContent);
                return false;
            }

            if (!Validacoes(entidade))
            {
                return false;
            }

            // Keeps a creation time already set and fills it only when missing, while the
            // last-change time is refreshed on every insert.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;
            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<Despesa>();
                var repositorioLog = sessao.GetRepositorio<LogEntidade>();
                var repositorioUnidadeMedida = sessao.GetRepositorio<UnidadeMedida>();
                try
                {
                    sessao.IniciaTransacao();
                    // An Id of 0 marks a unit not yet stored; it is inserted first in the same
                    // transaction so the Despesa can reference it.
                    if (entidade.UnidadeMedida.Id == 0)
                    {
                        repositorioUnidadeMedida.Inclui(entidade.UnidadeMedida);
                    }

                    // The log is written only when GeraLog returns one, and inside the
                    // transaction, so it commits or rolls back together with the expense.
                    repositorio.Inclui(entidade); var log = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);
                    if (log != null)
                    {
                        repositorioLog.Inclui(log);
                    }

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    // The exception is handed to TryTranslateErrorDataBase rather than rethrown;
                    // callers see only false.
                    TryTranslateErrorDataBase(entidade, e);
                    return false;
                }
            }
            return true;
        }
        public override Despesa Merge(Despesa entidade, string loginUsuario)
        {
            entidade = entidade.VincularColecoes() as Despesa;
            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }
            // A missing stored record returns null without adding any message, unlike the
            // null-entity case above.
            if (Retorna(entidade.Id) == null)
                return null;
            if (!Validacoes(entidade))
            {
                return null;
            }
            entidade.UltimaAlteracao = DateTime.Now;
            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<Despesa>();
                var repositorioLog = sessao.GetRepositorio<LogEntidade>();
                var repositorioUnidadeMedida = sessao.GetRepositorio<UnidadeMedida>();
                try
                {
                    sessao.IniciaTransacao();
                    if (entidade.UnidadeMedida.Id == 0)
                    {
                        repositorioUnidadeMedida.Inclui(entidade.UnidadeMedida);
                    }
                    // The entity returned by the repository merge replaces the local one, so the
                    // log and the return value use it.
                    entidade = repositorio.Merge(entidade);
                    var log = GeraLog(entidade, loginUsuario, TipoLog.Alteracao);
                    if (log != null)
                    {
                        repositorioLog.Inclui(log);
                    }

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, e);
                    return null;
                }
            }
            return entidade;
        }
    }
}
