/*
 * Updates Atendimento records through the generic CRUD base and keeps the linked GuiaSpSadt
 * records in step with them. SalvaReceituario changes one field of a stored record. Merge links
 * collections, checks that the record exists and passes validation, and stamps the change time. It
 * then, in one session transaction, merges the record, writes a change log and copies three
 * clinical fields onto every guide with that AtendimentoId. Any exception there rolls everything
 * back and returns null.
 */
using System;
using System.Net;
using Pelnerex.LorlaTec.Dominio.Entidades;

using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAtendimento : ServicoCrud<Atendimento>
    {
        public ServicoAtendimento(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {

        }

        /// <summary>
        /// Loads the stored record by id, replaces only Receituario and returns whatever Altera
        /// reports for the change made under the given login.
        /// </summary>
        public bool SalvaReceituario(long entidadeId, string receituario, string loginUsuario)
        {
            Atendimento atendimento = Retorna(entidadeId);
            atendimento.Receituario = receituario;
            return Altera(atendimento, loginUsuario);
        }

        public override Atendimento Merge(Atendimento entidade, string loginUsuario)
        {
            // The as-cast gives null if VincularColecoes returns something other than an
            // Atendimento, and the check below then reports it as not found.
            entidade = RelacoesTools.VincularColecoes(entidade) as Atendimento;

            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            // Merge goes on only when a stored record with this Id is found, so an unknown Id ends
            // with a NotFound message and null.
            if (Retorna(entidade.Id) == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            // Returns null here without adding a message of its own.
            if (!Validacoes(entidade))
            {
                return null;
            }

            // The time is set before the session opens, so it is part of the merged state and of
            // the log built from it.
            entidade.UltimaAlteracao = DateTime.Now;

            using (var sessao = Repositorio.AbrirSessao())
            {
                IRepositorio<Atendimento> repositorio = sessao.GetRepositorio<Atendimento>();
                IRepositorio<LogEntidade> repositorioLogEntidade = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    // The merge, the log and the guide updates share this transaction, so a
                    // failure in any of them undoes all three.
                    sessao.IniciaTransacao();

                    // Reassigned to the merged instance so the log and the guide query below use
                    // it.
                    entidade = repositorio.Merge(entidade);
                    var logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Alteracao);
                    if (logEntidade != null) repositorioLogEntidade.Inclui(logEntidade);

                    // Atualiza as guias quando alterar o atendimento
                    var repositorioGuiaSpSadt = sessao.GetRepositorio<GuiaSpSadt>();
                    // Every guide tied to this Atendimento gets IndicacaoClinica,
                    // CaraterAtendimento and TipoAtendimento copied from the merged record.
                    var listaGuia = repositorioGuiaSpSadt.Consulta(x => x.AtendimentoId == entidade.Id);
                    foreach (var guiaSpSadt in listaGuia)
                    {
                        guiaSpSadt.IndicacaoClinica = entidade.IndicacaoClinica;
                        guiaSpSadt.CaraterAtendimento = entidade.CaraterAtendimento;
                        guiaSpSadt.TipoAtendimento = entidade.TipoAtendimento;
                        repositorioGuiaSpSadt.Altera(guiaSpSadt);
                    }

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    // By this point entidade may already be the merged instance; the error is
                    // translated against it and the caller gets null.
                    TryTranslateErrorDataBase(entidade, e);
                    return null;
                }
            }

            return entidade;
        }
    }
}
