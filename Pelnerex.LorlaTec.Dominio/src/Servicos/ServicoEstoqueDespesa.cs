/*
 * EstoqueDespesa records link an Estoque to a Despesa and carry a stock status and balance. Exclui
 * deletes one record in a single transaction after logging the exclusion and removing it from its
 * Despesa's Estoques collection. ConsultaSituacaoEstoque opens its own session and reports whether
 * any record is flagged as low stock.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoEstoqueDespesa : ServicoCrud<EstoqueDespesa>
    {
        #region Construtores
        public ServicoEstoqueDespesa(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }
        #endregion
        public override EstoqueDespesa Exclui(long id, string loginUsuario)
        {
            using (var ctx = Repositorio.AbrirSessao())
            {
                var rep = ctx.GetRepositorio<EstoqueDespesa>();
                var repLog = ctx.GetRepositorio<Fenbetec.Dominio.Entidades.LogEntidade>();
                try
                {
                    ctx.IniciaTransacao();
                    var entidade = rep.Retorna(id);

                    if (entidade == null)
                    {
                        // A missing id is not treated as an exception: the empty transaction is
                        // committed and null is returned with a NotFound message.
                        Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                        ctx.CommitaTransacao();
                        return null;
                    }

                    var log = GeraLog(entidade, loginUsuario, Fenbetec.Dominio.ObjetosValor.TipoLog.Exclusao);
                    if (log != null) repLog.Inclui(log);
                    // Despesa is dereferenced without a null check; a record with no Despesa
                    // throws here and ends in the catch block with status 500.
                    entidade.Despesa.Estoques.Remove(entidade);
                    rep.Exclui(entidade);
                    ctx.CommitaTransacao();
                    return entidade;
                }
                catch (Exception ex)
                {
                    ctx.RollBackTransacao();
                    // An inner message containing 'FK' is reported as the record being in use with
                    // 422, and exceptions without an inner one get 500.
                    if (ex.InnerException != null)
                        Mensagens.Add(ex.InnerException.Message.ToUpper().Contains("FK") ? new Exception("menu.mensagem.registro.sendo.usado") : ex.InnerException, (HttpStatusCode)422);
                    else
                        Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }

        /// <summary>
        /// Verifica se existe algum estoque atrelado a despesas com situação de estoque baixo.
        /// </summary>        
        public bool ConsultaSituacaoEstoque()
        {
            bool alerta = false;
            using (var ctx = Repositorio.AbrirSessao())
            {
                // True as soon as at least one record has StatusEstoque EstoqueBaixo; an empty
                // table gives false.
                var estoquesDespesa = ctx.GetRepositorioConsulta<EstoqueDespesa>().Consulta()
                    .Where(x => x.StatusEstoque == StatusEstoque.EstoqueBaixo).ToList();               

                if (estoquesDespesa.Count > 0)
                {
                    alerta = true;
                }
            }
            return alerta;
        }
    }
}
