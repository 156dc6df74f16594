/*
 * Estoque records can be created, changed and deleted here, except the record with Id 1, and
 * duplicate descriptions are refused. Valida reports a failed rule through Mensagens and returns
 * false. Exclui works in one session and transaction, logging, detaching and deleting the record
 * and mapping failures to HTTP status codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoEstoque : ServicoCrud<Estoque>
    {
        #region Construtores
        public ServicoEstoque(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }
        #endregion
        /// <summary>
        /// The record's own Id is left out of the duplicate search, so saving an existing record
        /// unchanged still passes.
        /// </summary>
        public override bool Valida(Estoque entidade)
        {
            if (entidade.Id == 1)
            {
                Mensagens.Add("Não é permitido alterar o estoque principal");
                return false;
            }

            if (entidade.Prestador != null)
            {
                // Descriptions may repeat across providers: 'A' under Prestador 3 and 'A' under
                // Prestador 5 both pass, but a second 'A' under 3 fails.
                if (Consulta(x => x.Descricao == entidade.Descricao && x.Prestador.Id == entidade.Prestador.Id && x.Id != entidade.Id).Count() > 0)
                {
                    Mensagens.Add("Estoque já cadastrado");
                    return false;
                }
            }
            else
            {
                // Without a Prestador, duplicates are searched only among records that also have
                // none.
                if (Consulta(x => x.Descricao == entidade.Descricao && x.Prestador == null && x.Id != entidade.Id).Count() > 0)
                {
                    Mensagens.Add("Estoque já cadastrado");
                    return false;
                }
            }

            return true;
        }

        public override Estoque Exclui(long id, string loginUsuario)
        {
            if (id == 1)
            {
                Mensagens.Add("Não é permitido excluir o estoque principal");
                return null;
            }

            using (var ctx = Repositorio.AbrirSessao())
            {
                var rep = ctx.GetRepositorio<Estoque>();
                var repLog = ctx.GetRepositorio<Fenbetec.Dominio.Entidades.LogEntidade>();
                try
                {
                    ctx.IniciaTransacao();
                    var entidade = rep.Retorna(id);

                    if (entidade == null)
                    {
                        Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                        ctx.CommitaTransacao();
                        return null;
                    }
                    
                    var log = GeraLog(entidade, loginUsuario, Fenbetec.Dominio.ObjetosValor.TipoLog.Exclusao);
                    if (log != null) repLog.Inclui(log);
                    // The null-conditional skips the collection removal when the record has no
                    // Prestador.
                    entidade.Prestador?.Estoques.Remove(entidade);
                    rep.Exclui(entidade);
                    ctx.CommitaTransacao();
                    return entidade;
                }
                catch (Exception ex)
                {
                    ctx.RollBackTransacao();
                    // An inner message containing 'FK' becomes a record-in-use message with 422,
                    // other inner exceptions pass on with 422, and an exception with no inner one
                    // gets 500.
                    if (ex.InnerException != null)
                        Mensagens.Add(ex.InnerException.Message.ToUpper().Contains("FK") ? new Exception("menu.mensagem.registro.sendo.usado") : ex.InnerException, (HttpStatusCode)422);
                    else
                        Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }
    }
}
