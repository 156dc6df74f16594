/*
 * Stock movements of a Despesa in an Estoque are recorded here, and the matching EstoqueDespesa
 * balance is kept in step. Inclui validates the movement, computes its total and, in one
 * transaction, adds or subtracts the quantity from the EstoqueDespesa, creating that row on a
 * first entry. Entries also update the Despesa's last unit price and mark a linked PedidoCompra as
 * delivered. Exclui reverses those effects before deleting the movement. Both methods log through
 * GeraLog, open their own session and transaction, and report problems through Mensagens instead
 * of throwing.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoMovimentacaoDespesa : ServicoCrud<MovimentacaoDespesa>
    {
        #region Construtores
        public ServicoMovimentacaoDespesa(IRepositorioHelper repositorioHelper)
        : base(repositorioHelper)
        {
        }
        #endregion
        public override bool Inclui(MovimentacaoDespesa entidade, string loginUsuario)
        {
            // If VincularColecoes returns null or an object that is not a MovimentacaoDespesa, the
            // as cast gives null and the request is rejected as empty with NoContent.
            entidade = entidade.VincularColecoes() as MovimentacaoDespesa;
            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.requisicao.vazia"), HttpStatusCode.NoContent);
                return false;
            }

            // Validacoes runs before the computed fields below are set, so it sees ValorTotal and
            // the dates as sent by the caller.
            if (!Validacoes(entidade)) return false;
            // Quantidade 4 and ValorUnitario 2.50 give ValorTotal 10.00.
            entidade.ValorTotal = entidade.Quantidade * entidade.ValorUnitario;

            // An existing creation date is kept and only a missing one is stamped with now;
            // UltimaAlteracao is reset on every insert.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            using (var ctx = Repositorio.AbrirSessao())
            {
                var rep = ctx.GetRepositorio<MovimentacaoDespesa>();
                var repLog = ctx.GetRepositorio<Fenbetec.Dominio.Entidades.LogEntidade>();
                var repEstoque = ctx.GetRepositorio<EstoqueDespesa>();
                var repDespesa = ctx.GetRepositorio<Despesa>();
                var repPedidoCompra = ctx.GetRepositorio<PedidoCompra>();
                try
                {
                    ctx.IniciaTransacao();

                    // Looks up the balance row for this Estoque and Despesa pair; both must be set
                    // on the movement since their Ids are read here.
                    var entity = repEstoque
                        .Consulta(x => x.Estoque.Id == entidade.Estoque.Id
                                    && x.Despesa.Id == entidade.Despesa.Id)
                        .FirstOrDefault();

                    if (entity != null)
                    {
                        if (entidade.TipoMovimentacao == TipoMovimentacao.Entrada)
                        {
                            // An entry sets the Despesa's last purchase unit price to this
                            // movement's unit price.
                            var entidadeDespesa = repDespesa.Consulta(x => x.Id == entidade.Despesa.Id).FirstOrDefault();
                            if (entidadeDespesa != null)
                            {
                                entidadeDespesa.ValorUnitarioUltimaCompra = entidade.ValorUnitario;
                                repDespesa.Merge(entidadeDespesa);
                            }
                            // A linked PedidoCompra is stamped as delivered now and pointed at
                            // this movement.
                            if (entidade.PedidoCompra != null)
                            {
                                var entidadePedidoCompra = repPedidoCompra.Consulta(x => x.Id == entidade.PedidoCompra.Id).FirstOrDefault();
                                if (entidadePedidoCompra != null)
                                {
                                    entidadePedidoCompra.DataEntrega = DateTime.Now;
                                    entidadePedidoCompra.MovimentacaoDespesa = entidade;
                                    repPedidoCompra.Merge(entidadePedidoCompra);
                                }
                            }

                            // A balance of 10 plus an entry of 5 gives 15.
                            entity.QuantidadeAtual += entidade.Quantidade;
                        }
                        else
                        {
                            // An exit is subtracted first and then checked: a balance of 3 minus 5
                            // gives -2, so false is returned with a message before the Merge and
                            // the commit are reached.
                            entity.QuantidadeAtual -= entidade.Quantidade;
                            if (entity.QuantidadeAtual < 0)
                            {
                                Mensagens.Add("Quantidade insulficiente em estoque");
                                return false;
                            }
                        }

                        repEstoque.Merge(entity);
                    }
                    else
                    {
                        // With no balance row yet, only an entry is accepted; it repeats the price
                        // and order updates above and creates the row with the entry quantity as
                        // its starting balance.
                        if (entidade.TipoMovimentacao == TipoMovimentacao.Entrada)
                        {
                            var entidadeDespesa = repDespesa.Consulta(x => x.Id == entidade.Despesa.Id).FirstOrDefault();
                            if (entidadeDespesa != null)
                            {
                                entidadeDespesa.ValorUnitarioUltimaCompra = entidade.ValorUnitario;
                                repDespesa.Merge(entidadeDespesa);
                            }
                            if (entidade.PedidoCompra != null)
                            {
                                var entidadePedidoCompra = repPedidoCompra.Consulta(x => x.Id == entidade.PedidoCompra.Id).FirstOrDefault();
                                if (entidadePedidoCompra != null)
                                {
                                    entidadePedidoCompra.DataEntrega = DateTime.Now;
                                    entidadePedidoCompra.MovimentacaoDespesa = entidade;
                                    repPedidoCompra.Merge(entidadePedidoCompra);
                                }
                            }
                            entity = new EstoqueDespesa()
                            {
                                Estoque = entidade.Estoque,
                                Despesa = entidade.Despesa,
                                QuantidadeAtual = entidade.Quantidade,
                            };
                            repEstoque.Inclui(entity);
                        }
                        else
                        {
                            // An exit with no balance row is refused because there is nothing to
                            // subtract from.
                            Mensagens.Add("Estoque/Despesa não encontrado");
                            return false;
                        }
                    }

                    // The movement is linked to the balance row, existing or newly created, before
                    // it is stored.
                    entidade.EstoqueDespesa = entity;

                    // The movement is inserted before its log is generated, and both are committed
                    // together.
                    rep.Inclui(entidade);
                    var log = GeraLog(entidade, loginUsuario, Fenbetec.Dominio.ObjetosValor.TipoLog.Inclusao);
                    if (log != null) repLog.Inclui(log);
                    ctx.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    ctx.RollBackTransacao();
                    // TryTranslateErrorDataBase turns the exception into messages for the caller;
                    // the method returns false rather than rethrowing.
                    TryTranslateErrorDataBase(entidade, ex);
                    return false;
                }
            }
            return true;
        }

        public override MovimentacaoDespesa Exclui(long id, string loginUsuario)
        {
            using (var ctx = Repositorio.AbrirSessao())
            {
                var rep = ctx.GetRepositorio<MovimentacaoDespesa>();
                var repLog = ctx.GetRepositorio<Fenbetec.Dominio.Entidades.LogEntidade>();
                var repEstoque = ctx.GetRepositorio<EstoqueDespesa>();
                var repPedidoCompra = ctx.GetRepositorio<PedidoCompra>();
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

                    // Deleting an entry undoes it: a balance of 15 after an entry of 5 goes back
                    // to 10, and a linked PedidoCompra loses its delivery date and movement link.
                    if(entidade.TipoMovimentacao == TipoMovimentacao.Entrada)
                    {
                        // The balance row is reloaded by the Id stored on the movement; if it no
                        // longer exists the quantity step is skipped.
                        var entity = repEstoque.Consulta(x => x.Id == entidade.EstoqueDespesa.Id).FirstOrDefault();

                        if(entity != null)
                        {
                            entity.QuantidadeAtual -= entidade.Quantidade;
                            repEstoque.Merge(entity);
                        }

                        if (entidade.PedidoCompra != null)
                        {
                            var entidadePedidoCompra = repPedidoCompra.Consulta(x => x.Id == entidade.PedidoCompra.Id).FirstOrDefault();
                            if (entidadePedidoCompra != null)
                            {
                                entidadePedidoCompra.DataEntrega = null;
                                entidadePedidoCompra.MovimentacaoDespesa = null;
                                repPedidoCompra.Merge(entidadePedidoCompra);
                            }
                        }
                    }
                    else
                    {
                        // Deleting an exit gives its quantity back to the balance; a balance of 7
                        // after an exit of 3 returns to 10.
                        var entity = repEstoque.Consulta(x => x.Id == entidade.EstoqueDespesa.Id).FirstOrDefault();

                        if (entity != null)
                        {
                            entity.QuantidadeAtual += entidade.Quantidade;
                            repEstoque.Merge(entity);
                        }
                    }

                    // GeraLog runs while the movement still exists, and its log is committed in
                    // the same transaction as the delete.
                    var log = GeraLog(entidade, loginUsuario, Fenbetec.Dominio.ObjetosValor.TipoLog.Exclusao);
                    if (log != null) repLog.Inclui(log);
                    rep.Exclui(entidade);
                    ctx.CommitaTransacao();
                    return entidade;
                }
                catch (Exception ex)
                {
                    ctx.RollBackTransacao();
                    // An inner message containing 'FK' is reported as the record being in use with
                    // 422, other inner exceptions pass on with 422, and errors without an inner
                    // exception get 500.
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
