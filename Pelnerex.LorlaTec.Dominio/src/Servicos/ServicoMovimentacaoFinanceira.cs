/*
 * Handles payable and receivable financial entries on top of the generic CRUD service. It
 * validates their dates, creates them with optional installments, edits and cancels them while
 * keeping the linked account balance in step, and builds PDF reports and receipts. Inclui and
 * Merge share one flow: reject dates outside a window of 31 days back from now, compute ValorFinal
 * and run Validacoes. Then, inside one transaction, they adjust the account balance for a paid
 * entry and recompute the running Saldo of the account's recent paid entries before storing and
 * logging. CancelarMovimentacaoFinanceira reverses those balance changes for an entry and its
 * later installments, and the PDF methods only gather data and hand it to IServicoPdf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Most failures in this class add a text to Mensagens and return false or null instead of
    /// throwing, so callers must check the result.
    /// </summary>
    public class ServicoMovimentacaoFinanceira : ServicoCrud<MovimentacaoFinanceira>
    {
        /// <summary>
        /// Resolves the login passed to Inclui and CancelarMovimentacaoFinanceira into the user
        /// stored as responsible.
        /// </summary>
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        private readonly IServicoPdf _servicoPdf;
        /// <summary>
        /// The billing-lot and SP/SADT guide services are used only to collect guides for receipts
        /// and beneficiary payment lists.
        /// </summary>
        private readonly ServicoFaturamentoLote _servicoFaturamentoLote;
        private readonly ServicoGuiaSpSadt _servicoGuiaSpSadt;
        private readonly ServicoAtendimentoClinica _servicoAtendimentoClinica;

        /// <summary>
        /// All collaborators are injected; the repository helper goes to the base class, which
        /// provides Repositorio, Retorna and Consulta.
        /// </summary>
        public ServicoMovimentacaoFinanceira(IRepositorioHelper repositorioHelper, ServicoUsuarioMed servicoUsuarioMed, IServicoPdf servicoPdf, ServicoFaturamentoLote servicoFaturamentoLote, ServicoGuiaSpSadt servicoGuiaSpSadt, ServicoAtendimentoClinica servicoAtendimentoClinica)
            : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoPdf = servicoPdf;
            _servicoFaturamentoLote = servicoFaturamentoLote;
            _servicoGuiaSpSadt = servicoGuiaSpSadt;
            _servicoAtendimentoClinica = servicoAtendimentoClinica;
        }

        /// <summary>
        /// Each date must be later than 1900-01-01, so a default DateTime fails. The checks stop at
        /// the first failure, leaving one message.
        /// </summary>
        public override bool Valida(MovimentacaoFinanceira entidade)
        {
            if (entidade.DataMovimentacao <= new DateTime(1900, 01, 01))
            {
                Mensagens.Add("Data de Movimentação inválida");
                return false;
            }
            if (entidade.DataVencimento <= new DateTime(1900, 01, 01))
            {
                Mensagens.Add("Data de Vencimento inválida");
                return false;
            }
            // DataPagamento is nullable; a lifted comparison with null is false, so an unpaid
            // entry passes this check.
            if (entidade.DataPagamento <= new DateTime(1900, 01, 01))
            {
                Mensagens.Add("Data de Pagamento inválida");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates an entry and, when NumeroParcela is above one, its cloned installments, all in
        /// one transaction. For an entry that is already paid, the account balance is updated and
        /// the running Saldo chain is recomputed.
        /// </summary>
        public override bool Inclui(MovimentacaoFinanceira entidade, string loginUsuario)
        {
            // The `as` cast turns a result of any other type into null, which is then reported as
            // an empty request with NoContent.
            entidade = entidade.VincularColecoes() as MovimentacaoFinanceira;

            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.requisicao.vazia"), HttpStatusCode.NoContent);
                return false;
            }

            // A receivable is always stamped as moved now. For other types the supplied dates get
            // the current hour, minute and second added, so a date-only value at midnight takes
            // the current time of day.
            if (entidade.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Receber)
            {
                entidade.DataMovimentacao = DateTime.Now;
                entidade.DataVencimento = entidade.DataVencimento.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute).AddSeconds(DateTime.Now.Second);
            }
            else
            {
                entidade.DataMovimentacao = entidade.DataMovimentacao.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute).AddSeconds(DateTime.Now.Second);
                entidade.DataVencimento = entidade.DataVencimento.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute).AddSeconds(DateTime.Now.Second);
            }

            // The window starts exactly 31 days before the current instant, at the same time of
            // day; the movement and payment dates must fall between it and now.
            var dataInicial = DateTime.Now.AddDays(-31);

            if (entidade.DataMovimentacao < dataInicial)
            {
                Mensagens.Add("Somente possível acrescentar data de movimentação no período de 30 dias!");
                return false;
            }
            if (entidade.DataMovimentacao > DateTime.Now)
            {
                Mensagens.Add("Não é possível acrescentar data de movimentação maior que o dia atual!");
                return false;
            }

            // The due date has only a lower bound, so future due dates are allowed.
            if (entidade.DataVencimento < dataInicial)
            {
                Mensagens.Add("Somente possível acrescentar data de vencimento no período de 30 dias!");
                return false;
            }

            if (entidade.DataPagamento != null)
            {
                // Checked only when a payment date was sent; an unpaid entry skips both payment
                // checks.
                if (entidade.DataPagamento < dataInicial)
                {
                    Mensagens.Add("Somente possível acrescentar data de pagamento no período de 30 dias!");
                    return false;
                }
                if (entidade.DataPagamento > DateTime.Now)
                {
                    Mensagens.Add("Não é possível acrescentar data de pagamento maior que o dia atual!");
                    return false;
                }
            }
            
            //Pega o usuário logado
            var usuario = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);

            if (usuario is null)
            {
                Mensagens.Add("Usuário não encontrado");
                return false;
            }
            // ValorFinal, set just below, is the per-installment amount: original 300, discount
            // 30, surcharge 0 and 3 installments give (300 − 30 + 0) / 3 = 90.
            entidade.ResponsavelMovimentacao = usuario;

            //Calcula o valor total sendo descontado ou acrescentado na conta
            entidade.ValorFinal = (entidade.ValorOriginal - entidade.Desconto + entidade.Acrescimo) / entidade.NumeroParcela;

            // ValorFinal is already computed at this point, so any rule checked by Validacoes sees
            // the final value.
            if (!Validacoes(entidade))
                return false;

            // An existing creation time is kept; only a missing one is filled with now.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            // The account update, all installments and the log share this session, so a failure in
            // any step rolls back every one of them.
            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<MovimentacaoFinanceira>();
                var repositorioLog = sessao.GetRepositorio<LogEntidade>();
                var repositorioConta = sessao.GetRepositorio<Conta>();
                try
                {
                    sessao.IniciaTransacao();
                    
                    //Caso já venha com data de pagamento indo para a conta o valor ou subtraindo ou acrescentando da conta, além de atualizar todos os saldos da conta
                    if (entidade.DataPagamento != null)
                    {
                        // The current time of day is added to the payment date here, after the
                        // window checks, which compared the value as it was sent.
                        entidade.DataPagamento = entidade.DataPagamento?.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute).AddSeconds(DateTime.Now.Second);

                        // The account is loaded inside the transaction so the balance change
                        // commits or rolls back with the entry.
                        var conta = repositorioConta.Consulta(x => x.Id == entidade.Conta.Id).FirstOrDefault();
                        if (conta != null)
                        {
                            // Saldo on an entry holds the account balance before that entry is
                            // applied. The account then moves by ValorFinal: down for Pagar, up
                            // otherwise.
                            entidade.Saldo = conta.Saldo;
                            if (entidade.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar)
                                conta.Saldo -= entidade.ValorFinal;
                            else
                                conta.Saldo += entidade.ValorFinal;
                            
                            repositorioConta.Merge(conta);
                            
                            // Loads the account's paid entries with a payment after the window
                            // start, oldest first. The new entry is not stored yet, so it cannot
                            // appear here.
                            var lista = repositorio.Consulta(x =>
                                x.Conta.Id == entidade.Conta.Id &&
                                x.DataPagamento != null &&
                                x.DataPagamento > dataInicial).OrderBy(x => x.DataPagamento).ToList();
                            if (lista.Count() >= 1)
                            {
                                // If the new payment is older than every listed one, it takes over
                                // the earliest entry's starting balance, because it now heads the
                                // chain.
                                if (entidade.DataPagamento < lista[0].DataPagamento)
                                    entidade.Saldo = lista[0].Saldo;
                                lista.Add(entidade);
                                lista = lista.OrderBy(x => x.DataPagamento).ToList();
                                // Rebuilds the chain forward from the first item, each Saldo being
                                // the previous Saldo adjusted by the previous ValorFinal. Example:
                                // A has Saldo 1000 and pays 200, and B is a receivable dated after
                                // A, so B.Saldo = 800.
                                for (int i = 1; i < lista.Count(); i++)
                                {
                                    if (lista[i - 1].TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar)
                                        lista[i].Saldo = lista[i - 1].Saldo - lista[i - 1].ValorFinal;
                                    else
                                        lista[i].Saldo = lista[i - 1].Saldo + lista[i - 1].ValorFinal;
                                }
                            }
                        }
                    }
                    
                    //Verifica quantas vezes esse lançamento se repetir, e adiciona na lista as quantidades de vez que foi clonado o principal
                    for (int i = 0; i < entidade.NumeroParcela; i++)
                    {
                        // Index 0 is the entry itself, which becomes the principal. Only when
                        // there are several installments is it numbered 1; a single entry keeps
                        // its Parcela as sent.
                        if (i == 0)
                        {
                            if (entidade.NumeroParcela > 1)
                                entidade.Parcela = 1;
                            repositorio.Inclui(entidade);
                        }
                        else
                        {
                            // Each clone is installment i + 1 and is due i months after the first.
                            // AddMonths clamps to the month's last day, so a due date on the 31st
                            // moves to day 30 or earlier in shorter months.
                            var movimentacaoFinanceira = entidade.Clone();
                            movimentacaoFinanceira.Parcela = i+1;
                            movimentacaoFinanceira.DataVencimento = movimentacaoFinanceira.DataVencimento.AddMonths(i);
                            // Only the first installment can be paid on creation. Clones start
                            // unpaid and point back to the principal, which
                            // CancelarMovimentacaoFinanceira uses to find them.
                            movimentacaoFinanceira.DataPagamento = null;
                            movimentacaoFinanceira.MovimentacaoFinanceiraPrincipal = entidade;
                            repositorio.Inclui(movimentacaoFinanceira);
                        }
                    }

                    // A single inclusion log is written for the principal; clones get no log of
                    // their own.
                    var log = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);
                    if (log != null)
                        repositorioLog.Inclui(log);

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    // Every change made in the session is undone, and the database error is passed
                    // to TryTranslateErrorDataBase before false is returned.
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, e);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Updates an entry and returns the merged instance, or null on failure. A payment date in
        /// the request moves the account balance and rebuilds the Saldo chain, as in Inclui.
        /// </summary>
        public override MovimentacaoFinanceira Merge(MovimentacaoFinanceira entidade, string loginUsuario)
        {
            entidade = entidade.VincularColecoes() as MovimentacaoFinanceira;

            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            // The stored record, not the incoming one, decides the status rule below, so a request
            // cannot alter a paid or cancelled entry by changing its status.
            var registroBase = Retorna(entidade.Id);

            if (registroBase == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            //Não pode alterar contas já pagas
            if (registroBase.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Pago ||
                registroBase.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Cancelado)
            {
                Mensagens.Add("Não é permitido alterar dados de uma conta já paga ou cancelada");
                return null;
            }

            var dataInicial = DateTime.Now.AddDays(-31);

            // A single check covers both bounds: the payment must lie between 31 days ago and now.
            if (entidade.DataPagamento != null && (entidade.DataPagamento < dataInicial || entidade.DataPagamento > DateTime.Now))
            {
                Mensagens.Add("Somente possível acrescentar data de pagamento no período de 30 dias ou na data atual!");
                return null;
            }

            //Verifica se é a movimentação principal, se sim, atualiza a movimentação principal com o valor do parcelamento
            if (entidade.Parcela == null)
                entidade.ValorFinal = entidade.ValorOriginal - entidade.Desconto + entidade.Acrescimo;

            // Just above, an entry without Parcela is recalculated with no division, e.g. 300 − 30
            // + 0 = 270. Installments keep the ValorFinal they were created with.
            if (!Validacoes(entidade))
                return null;

            entidade.UltimaAlteracao = DateTime.Now;
            
            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<MovimentacaoFinanceira>();
                var repositorioLog = sessao.GetRepositorio<LogEntidade>();
                var repositorioConta = sessao.GetRepositorio<Conta>();
                try
                {
                    sessao.IniciaTransacao();
                    
                    //Caso contenha data de pagamento movimenta o saldo da conta e caso atualize o lançamento, também atualiza o saldo da conta e na lista todos os outros lançamentos
                    if (entidade.DataPagamento != null)
                    {
                        // Only the payment date gets the current time added here; the movement and
                        // due dates are stored as sent.
                        entidade.DataPagamento = entidade.DataPagamento?.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute).AddSeconds(DateTime.Now.Second);
                        var conta = repositorioConta.Consulta(x => x.Id == entidade.Conta.Id).FirstOrDefault();
                        if (conta != null)
                        {
                            // Same balance rule as in Inclui: Saldo records the balance before the
                            // change, then the account moves by ValorFinal.
                            entidade.Saldo = conta.Saldo;
                            if (entidade.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar)
                                conta.Saldo -= entidade.ValorFinal;
                            else
                                conta.Saldo += entidade.ValorFinal;
                            repositorioConta.Merge(conta);
                        }
                        // The window start is taken again at this point, a moment later than the
                        // one used for validation.
                        dataInicial = DateTime.Now.AddDays(-31);
                        var lista = repositorio.Consulta(x =>
                            x.Conta.Id == entidade.Conta.Id &&
                            x.DataPagamento != null &&
                            x.DataPagamento > dataInicial).OrderBy(x => x.DataPagamento).ToList();
                        // Here the chain is rebuilt when at least one paid entry already exists
                        // in the window.
                        if (lista.Count() >= 1)
                        {
                            // Unlike Inclui, the chain is rebuilt even when the account was not
                            // found, because this block sits outside the account check.
                            if (entidade.DataPagamento < lista[0].DataPagamento)
                                entidade.Saldo = lista[0].Saldo;
                            lista.Add(entidade);
                            lista = lista.OrderBy(x => x.DataPagamento).ToList();
                            for (int i = 1; i < lista.Count(); i++)
                            {
                                if (lista[i-1].TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar)
                                    lista[i].Saldo = lista[i-1].Saldo - lista[i-1].ValorFinal;
                                else
                                    lista[i].Saldo = lista[i-1].Saldo + lista[i-1].ValorFinal;
                            }
                        }
                    }
                    // The instance returned by the repository replaces the local one, so the log
                    // and the method's result use the merged object.
                    entidade = repositorio.Merge(entidade);
                    var log = GeraLog(entidade, loginUsuario, TipoLog.Alteracao);
                    if (log != null)
                        repositorioLog.Inclui(log);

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
        
        //Cancela uma movimentação financeira, faz estorno do saldo na conta, marca movimentação financeira e todas as suas parcelas como cancelado e grava a justificativa do cancelamento
        public bool CancelarMovimentacaoFinanceira(long movimentacaoFinanceiraId, string motivo, string loginUsuario)
        {
            // Collects every entry to cancel: either an installment and the installments after it,
            // or a principal and all its installments.
            var movimentacoes = new List<MovimentacaoFinanceira>();
            
            // Loaded through the service before the transaction opens, together with the
            // installment queries below.
            var movimentacaoFinanceira = Retorna(movimentacaoFinanceiraId);
            
            if (movimentacaoFinanceira is null)
            {
                Mensagens.Add("Registro não encontrado");
                return false;
            }

            var usuario = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);
            
            if (usuario is null)
            {
                Mensagens.Add("Usuário não encontrado");
                return false;
            }

            // An installment has a principal, so its siblings from its own number upward are
            // cancelled. Cancelling installment 2 of 4 cancels 2, 3 and 4 and leaves the principal
            // and installment 1 untouched.
            if (movimentacaoFinanceira.MovimentacaoFinanceiraPrincipal != null)
            {
                var consulta = Consulta(x => x.MovimentacaoFinanceiraPrincipal.Id ==
                                             movimentacaoFinanceira.MovimentacaoFinanceiraPrincipal.Id &&
                                             x.Parcela >= movimentacaoFinanceira.Parcela).OrderBy(x=> x.Parcela);
                movimentacoes.AddRange(consulta);
            }
            else
            {
                // A principal, including one numbered 1, is cancelled together with every
                // installment linked to it, in installment order.
                movimentacoes.Add(movimentacaoFinanceira);
                var consulta = Consulta(x => x.MovimentacaoFinanceiraPrincipal.Id == movimentacaoFinanceira.Id).OrderBy(x=> x.Parcela);
                movimentacoes.AddRange(consulta);
            }

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<MovimentacaoFinanceira>();
                var repositorioLog = sessao.GetRepositorio<LogEntidade>();
                var repositorioConta = sessao.GetRepositorio<Conta>();
                var repositorioJustificativa = sessao.GetRepositorio<JustificativaCancelamento>();
                try
                {
                    sessao.IniciaTransacao();

                    // Each entry is reversed and logged inside the same transaction, so a failure
                    // on any of them leaves all of them unchanged.
                    foreach (var movimentacao in movimentacoes)
                    {
                        //Caso já esteja pago faz o estorno do valor na conta
                        if (movimentacao.DataPagamento != null)
                        {
                            var conta = repositorioConta.Consulta(x => x.Id == movimentacao.Conta.Id).FirstOrDefault();
                            if (conta != null)
                            {
                                // This is the inverse of Inclui and Merge: a paid Pagar amount is
                                // added back and a paid receivable is subtracted.
                                if (movimentacao.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar)
                                    conta.Saldo += movimentacao.ValorFinal;
                                else
                                    conta.Saldo -= movimentacao.ValorFinal;
                                repositorioConta.Merge(conta);
                            }
                        }

                        //Indica que a movimentação está cancelada e gera um log de cancelamento
                        movimentacao.Cancelado = true;
                        // The payment date is cleared so the entry no longer counts as paid or as
                        // part of any Saldo chain.
                        movimentacao.DataPagamento = null;
                        movimentacao.UltimaAlteracao = DateTime.Now;
                        repositorio.Merge(movimentacao);

                        var log = GeraLog(movimentacao, loginUsuario, TipoLog.Alteracao);
                        
                        if (log != null)
                            repositorioLog.Inclui(log);
                    }

                    // One justification covers the whole batch and is linked to the first
                    // collected entry, which is either the principal or the installment the cancel
                    // was requested for.
                    repositorioJustificativa.Inclui(new JustificativaCancelamento
                    {
                        CriadoEm = DateTime.Now,
                        UltimaAlteracao = DateTime.Now,
                        Motivo = motivo,
                        Responsavel = usuario,
                        MovimentacaoFinanceira = movimentacoes.FirstOrDefault()
                    });

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(movimentacaoFinanceira, e);
                    return false;
                }
            }

            return true;
        }
        
        //Retorna pdf das movimentações financeiras passando o range de data e o tipo de movimentação
        public byte[] GerarMovimentacaoFinanceiraPdf(string dataInicial, string dataFinal, int tipoMovimentacao, string tipoFiltro)
        {
            // Zero means payables; any other number means receivables.
            var tipoMovimentacaoFinanceira = tipoMovimentacao == 0
                ? TipoMovimentacaoFinanceira.Pagar
                : TipoMovimentacaoFinanceira.Receber;

            var description = tipoMovimentacao == 0 ? "CONTAS À PAGAR" : "CONTAS À RECEBER";

            // Convert.ToDateTime parses with the current culture, so the date strings must match
            // its format.
            var inicio = Convert.ToDateTime(dataInicial);
            var fim = Convert.ToDateTime(dataFinal);

            // The end is pushed to 23:59:59 of the same day so entries made during the final day
            // are included.
            fim = new DateTime(fim.Year, fim.Month, fim.Day, 23, 59, 59);

            var movimentacoesFinanceiras = new List<MovimentacaoFinanceira>();

            // Chooses which date the range filters and sorts by. An unknown filter leaves the list
            // empty, and a PDF is still produced from it.
            switch (tipoFiltro)
            {
                case "dataMovimentacao":
                    movimentacoesFinanceiras = Consulta(x =>
                            x.DataMovimentacao >= inicio && x.DataMovimentacao <= fim &&
                            x.TipoMovimentacaoFinanceira == tipoMovimentacaoFinanceira)
                        .OrderBy(x => x.DataMovimentacao).ToList();
                    break;

                case "dataVencimento":
                    movimentacoesFinanceiras = Consulta(x =>
                            x.DataVencimento >= inicio && x.DataVencimento <= fim &&
                            x.TipoMovimentacaoFinanceira == tipoMovimentacaoFinanceira)
                        .OrderBy(x => x.DataVencimento).ToList();
                    break;

                case "dataPagamento":
                    movimentacoesFinanceiras = Consulta(x =>
                            x.DataPagamento >= inicio && x.DataPagamento <= fim &&
                            x.TipoMovimentacaoFinanceira == tipoMovimentacaoFinanceira)
                        .OrderBy(x => x.DataPagamento).ToList();
                    break;

            }

            return _servicoPdf.GerarMovimentacaoFinanceiraPdf(movimentacoesFinanceiras, inicio, fim, description);
        }

        //Retorna pdf para imprimir recibo de uma movimentação financeira caso já esteja paga
        public byte[] GerarReciboMovimentacaoFinanceiraPdf(long? movimentacaoFinanceiraId, long? atendimentoClinicaId)
        {
            MovimentacaoFinanceira movimentacaoFinanceira;

            // When a movement id is given, it is used directly and its paid status is not checked.
            if (!movimentacaoFinanceiraId.IsNullOrDefault())
            {
                movimentacaoFinanceira = Retorna(movimentacaoFinanceiraId.Value);
                if (movimentacaoFinanceira is null)
                {
                    Mensagens.Add("Movimentação não encontrada");
                    return null;
                }
            }
            else
            {
                // Otherwise the attendance id must have a value, since Nullable.Value throws
                // InvalidOperationException on null.
                var atendimentoClinica = _servicoAtendimentoClinica.Retorna(atendimentoClinicaId.Value);
                if (atendimentoClinica is null)
                {
                    Mensagens.Add("Atendimento não encontrado");
                    return null;
                }
                
                // The movement is found through the billing record of the attendance, and on this
                // path only a paid movement produces a receipt.
                movimentacaoFinanceira = Consulta(x => x.Faturamento.Id == atendimentoClinica.Faturamento.Id).FirstOrDefault();
                if (movimentacaoFinanceira is null)
                {
                    Mensagens.Add("Movimentação não encontrada");
                    return null;
                }

                if (movimentacaoFinanceira.StatusMovimentacaoFinanceira !=
                    StatusMovimentacaoFinanceira.Pago)
                {
                    Mensagens.Add("Movimentação não está paga");
                    return null;
                }
            }
            
            var guiaSpSadts = new List<GuiaSpSadt>();

            // A movement with a billing record gets the SP/SADT guides of every billing lot under
            // that record; otherwise the receipt is built with an empty guide list.
            if (movimentacaoFinanceira.Faturamento != null)
            {
                foreach (var faturamentoLote in _servicoFaturamentoLote.Consulta(x =>
                    x.Faturamento.Id == movimentacaoFinanceira.Faturamento.Id))
                {
                    var guias = _servicoGuiaSpSadt.Consulta(x => x.FaturamentoLote.Id == faturamentoLote.Id).ToList();
                    guiaSpSadts.AddRange(guias);
                }
            }

            return _servicoPdf.GerarReciboMovimentacaoFinanceiraPdf(movimentacaoFinanceira, guiaSpSadts);
        }

        //Retorna lista de movimentações financeiras das guias de faturamento de um beneficiário
        public List<MovimentacaoFinanceira> RetornaPagamentosBeneficiario(long beneficiarioId)
        {
            var movimentacaoFinanceiras = new List<MovimentacaoFinanceira>();
            
            // Takes only billing-type guides of the beneficiary that have no BeneficiarioConvenio
            // set.
            var guiaSpSadts = _servicoGuiaSpSadt.Consulta(x =>
                x.Beneficiario.Id == beneficiarioId && x.BeneficiarioConvenio == null &&
                x.TipoGuia == TipoGuia.Faturamento).ToList();

            foreach (var guia in guiaSpSadts)
            {
                // The movements of each guide's billing record are projected into new objects
                // carrying only the listed fields, so other fields of the results are left unset.
                var faturamentos = Consulta(x => x.Faturamento.Id == guia.FaturamentoLote.Faturamento.Id).Select(y=> new MovimentacaoFinanceira
                {
                    Id = y.Id,
                    Descricao = y.Descricao,
                    ValorFinal = y.ValorFinal,
                    DataPagamento = y.DataPagamento,
                    DataVencimento = y.DataVencimento,
                    Cancelado = y.Cancelado,
                    StatusMovimentacaoFinanceira = y.StatusMovimentacaoFinanceira
                });
                
                movimentacaoFinanceiras.AddRange(faturamentos);
            }

            // Several guides can share one billing record and return the same movement, so
            // duplicates are collapsed by Id and the highest Id comes first.
            return movimentacaoFinanceiras.GroupBy(x => x.Id).Select(g => g.First()).OrderByDescending(x => x.Id).ToList();
        }
    }
}
