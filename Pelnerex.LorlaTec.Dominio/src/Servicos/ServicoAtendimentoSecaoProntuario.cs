/*
 * CRUD service for the record sections of a clinical attendance. Exclui replaces the base deletion
 * with one that runs in a single session transaction. That transaction detaches the section from
 * its attendance, writes an exclusion log and deletes the row. RetornaSecoesUsuarioMed copies a
 * UsuarioMed's template sections and questions into new, unsaved AtendimentoSecaoProntuario
 * objects. Results and errors go through the shared Mensagens collection inherited from
 * ServicoCrud.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAtendimentoSecaoProntuario : ServicoCrud<AtendimentoSecaoProntuario>
    {
        #region DataMembers...

        /// <summary>
        /// Source of the per-UsuarioMed template sections copied by RetornaSecoesUsuarioMed.
        /// </summary>
        private readonly ServicoUsuarioMedSecaoProntuario _servicoUsuarioMedSecaoProntuario;

        #endregion

        #region Construtores...

        public ServicoAtendimentoSecaoProntuario(IRepositorioHelper repositorioHelper, ServicoUsuarioMedSecaoProntuario servicoUsuarioMedSecaoProntuario)
            : base(repositorioHelper)
        {
            _servicoUsuarioMedSecaoProntuario = servicoUsuarioMedSecaoProntuario;
        }

        #endregion

        #region Metodos...

        /// <summary>
        /// Returns the deleted entity, or null when it is missing or the transaction fails; in both
        /// failure cases the reason is left in Mensagens.
        /// </summary>
        public override AtendimentoSecaoProntuario Exclui(long id, string loginUsuario)
        {
            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<AtendimentoSecaoProntuario>();
                // The log repository comes from the same session, so the log row commits or rolls
                // back together with the deletion.
                var logRepository = sessao.GetRepositorio<Fenbetec.Dominio.Entidades.LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();
                    var entidade = repositorio.Retorna(id);

                    // A missing id still commits the open transaction before returning null with a
                    // NotFound message.
                    if (entidade == null)
                    {
                        Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                        sessao.CommitaTransacao();

                        return null;
                    }

                    // Detaches the section from its parent's collection first, so the in-session
                    // AtendimentoClinica no longer holds the deleted section.
                    entidade.AtendimentoClinica.SecoesProntuario.Remove(entidade);

                    // GeraLog may return null, and in that case the deletion proceeds without a
                    // log row.
                    var log = GeraLog(entidade, loginUsuario, Fenbetec.Dominio.ObjetosValor.TipoLog.Exclusao);
                    if (log != null)
                    {
                        logRepository.Inclui(log);
                    }

                    repositorio.Exclui(entidade);
                    sessao.CommitaTransacao();

                    return entidade;
                }
                catch (Exception e)
                {
                    // Every exception rolls back, so neither the log nor the deletion persists.
                    sessao.RollBackTransacao();
                    if (e.InnerException != null)
                    {
                        // An inner message containing "FK" in any letter case becomes the generic
                        // "in use" message; any other inner exception is passed on as is, both
                        // with status 422.
                        Mensagens.Add(e.InnerException.Message.ToUpper().Contains("FK") ? new Exception("menu.mensagem.registro.sendo.usado") : e.InnerException, (HttpStatusCode)422);
                    }
                    else
                    {
                        // Without an inner exception the outer exception itself is recorded as
                        // status 500.
                        Mensagens.Add(e, HttpStatusCode.InternalServerError);
                    }

                    return null;
                }
            }
        }


        /// <summary>
        /// Builds transient copies of every template section of the given UsuarioMed; no Id or
        /// AtendimentoClinica is set, and an empty list is returned when the user has no sections.
        /// </summary>
        public List<AtendimentoSecaoProntuario> RetornaSecoesUsuarioMed(long usuarioMedId)
        {
            List<AtendimentoSecaoProntuario> listaRetorno = new List<AtendimentoSecaoProntuario>();

            foreach (var secao in _servicoUsuarioMedSecaoProntuario.Consulta(x => x.UsuarioMed.Id == usuarioMedId))
            {
                // Only Descricao and Ordenacao are copied from the template section.
                AtendimentoSecaoProntuario modelo = new AtendimentoSecaoProntuario()
                {
                    Descricao = secao.Descricao,
                    Ordenacao = secao.Ordenacao
                };

                foreach (UsuarioMedSecaoProntuarioPergunta item in secao.Perguntas)
                {
                    // Each copied question points back to the new section rather than to the
                    // template, so the section owns its copies.
                    modelo.Perguntas.Add(new AtendimentoSecaoPergunta()
                    {
                        AtendimentoSecaoProntuario = modelo,
                        Descricao = item.Descricao,
                        TipoRespostaProntuario = item.TipoRespostaProntuario,
                        TipoRespostaProntuarioConfiguracao = item.TipoRespostaProntuarioConfiguracao,
                        Ordenacao = item.Ordenacao
                    });
                }

                listaRetorno.Add(modelo);
            }

            return listaRetorno;
        }

        #endregion
    }
}
