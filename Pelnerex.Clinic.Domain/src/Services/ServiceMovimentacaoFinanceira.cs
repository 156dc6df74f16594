/*
 * Records, changes, cancels, lists and prints financial movements, and keeps the linked account
 * balance (Conta.Saldo) in step with them. Insert and Update each work in one repository session
 * transaction: they set the balance, recompute the running Saldo of recent movements on the same
 * account, validate, save and write an entity log. On Insert a movement may also be split into
 * monthly installments, each pointing back to the first one, and a linked Atendimento gets a
 * back-link to it. Cancelar follows those installment links, reverses the balance of paid ones and
 * records one cancellation justification. The validator gets a back-reference to this service when
 * the service is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Pdf;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services
{
    /// <summary>
    /// Representa um serviço para gerenciar transações de ordem de serviço.
    /// </summary>
    public class ServiceMovimentacaoFinanceira : ServiceCrud<MovimentacaoFinanceira>
    {
        /// <summary>
        /// Used only by Cancelar, to find the user whose Login matches the current token.
        /// </summary>
        private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;
        /// <summary>
        /// Used by Insert to load the linked Atendimento, and by GerarPdfRecibo to find the
        /// Atendimento pointing at a movement.
        /// </summary>
        private readonly ServiceAtendimento _serviceAtendimento;
        /// <summary>
        /// Supplies the unit passed as the issuer of the receipt PDF.
        /// </summary>
        private readonly ServiceUnidadeAtendimento _serviceUnidadeAtendimento;
        /// <summary>
        /// Used by Insert to match the responsible person by NomeFantasia, or to create one.
        /// </summary>
        private readonly ServicePessoa _servicePessoa;
        private readonly IServicePdf _servicePdf;

        /// <summary>
        /// The as-cast gives the typed validator that Insert needs; it yields null if the base
        /// Validator is not a ValidatorMovimentacaoFinanceira.
        /// </summary>
        public ValidatorMovimentacaoFinanceira GetValidator()
        {
            return Validator as ValidatorMovimentacaoFinanceira;
        }

        public ServiceMovimentacaoFinanceira(ServiceUsuarioClinic<UsuarioClinic> serviceUsuarioClinic,
                                  ServicePessoa servicePessoa,
                                  ServiceAtendimento serviceAtendimento,
                                  ServiceUnidadeAtendimento serviceUnidadeAtendimento,
                                  IServicePdf servicePdf,
                                  IHelperRepository helperRepository,
                                  ValidatorMovimentacaoFinanceira validator,
                                  AppSettings appSettings,
                                  ITokenProvider tokenProvider) :
            base(helperRepository, validator, appSettings, tokenProvider)
        {
            // Gives the validator a reference back to this service before any validation can run.
            validator.Service = this;
            _serviceUsuarioClinic = serviceUsuarioClinic;
            _servicePessoa = servicePessoa;
            _serviceAtendimento = serviceAtendimento;
            _servicePdf = servicePdf;
            _serviceUnidadeAtendimento = serviceUnidadeAtendimento;
        }


        /// <summary>
        /// Insere um transação de ordem de serviço.
        /// </summary>
        /// <param name="entity">Entidade de domínio.</param>
        /// <returns>Task</returns>
        public override async Task Insert(MovimentacaoFinanceira entity)
        {
            entity.AddInverseReferences();

            // Matches NomeFantasia ignoring case through ToUpper on both sides, so
            // entity.Responsavel and its NomeFantasia must not be null.
            var responsavel = await _servicePessoa.Get(x => x.NomeFantasia.ToUpper() == entity.Responsavel.NomeFantasia.ToUpper());
            if (responsavel.IsNullOrDefault())
            {

                // A new person gets RazaoSocial copied from NomeFantasia; this insert runs before
                // the session below is opened, so it is not part of that transaction's rollback.
                entity.Responsavel.RazaoSocial = entity.Responsavel.NomeFantasia;
                await _servicePessoa.Insert(entity.Responsavel);
            }
            else
            {
                // Reuses the stored person so that a second person with the same name is not
                // created.
                entity.Responsavel = responsavel;
            }

            // IsNullOrDefault treats a missing or zero AtendimentoId as no attendance, and then no
            // lookup is made.
            var atendimento = !entity.AtendimentoId.IsNullOrDefault() ? await _serviceAtendimento.Get(entity.AtendimentoId.Value) : null;
            if (atendimento is not null)
            {
                // A non-zero ValorFinal from the caller is kept; zero means take the attendance
                // total.
                entity.ValorFinal = (entity.ValorFinal == 0) ? atendimento.ReturnValorTotal() : entity.ValorFinal;
                entity.DescricaoForRecibo(entity);
            }
            else
            {
                // Without an attendance the value is always derived: ValorOriginal 100, Desconto
                // 10, Acrescimo 5 gives 95, and any ValorFinal sent by the caller is replaced.
                entity.ValorFinal = (entity.ValorOriginal - entity.Desconto) + entity.Acrescimo;
            }

            // Every write below uses repositories from this one session, so a single commit or
            // rollback covers them all.
            using (var session = HelperRepository.OpenSession(Connection))
            {
                var repo = session.GetRepository<MovimentacaoFinanceira>();
                var repoConta = session.GetRepository<Conta>();
                var repoAtendimento = session.GetRepository<Atendimento>();
                var repoLog = session.GetRepository<LogEntidade>();

                try
                {
                    session.StartTransaction();
                    var dataAtual = DateTime.Now;
                    // Zero installments is treated as one, so the loop below always inserts the
                    // entity itself.
                    entity.NumeroParcela = (entity.NumeroParcela == 0) ? 1 : entity.NumeroParcela;
                    entity.DataInclusao = dataAtual;
                    entity.DataMovimentacao = dataAtual;
                    // A movement that already has a payment date is saved as settled; otherwise it
                    // stays open.
                    entity.StatusMovimentacaoFinanceira = (entity.DataPagamento is null) ? StatusMovimentacaoFinanceira.AberturaMovimentacao : StatusMovimentacaoFinanceira.Quitado;




                    // Only paid movements touch the account balance or the running Saldo chain.
                    if (entity.DataPagamento is not null)
                    {
                        var conta = await repoConta.Get(entity.Conta.Id);

                        if (conta is not null)
                        {
                            // entity.Saldo keeps the balance before this movement. Example: Saldo
                            // 500 and a Saida of 95 leave the account at 405, while entity.Saldo
                            // stays 500.
                            entity.Saldo = conta.Saldo;
                            conta.Saldo = (entity.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Saida) ? (conta.Saldo - entity.ValorFinal) : (conta.Saldo + entity.ValorFinal);
                            await repoConta.Update(conta);

                            //Busca movimentação de até 31 dias atrás e soma o valor do saldo, plicado a regra do tipo da movimentação que ira chegar
                            var movimentacoes = (await repo.GetAll(x => x.Conta.Id == entity.Conta.Id && x.DataPagamento > (DateTime.Now.AddDays(-31))))
                                .OrderBy(x => x.DataPagamento).ThenBy(x => x.Id)
                                .ToList();

                            // Rebuilds the running Saldo over the account's payments from the last
                            // 31 days with the new entity added. If the entity is paid earlier
                            // than all of them, it takes over the earliest one's Saldo as its
                            // start.
                            if (movimentacoes.Any())
                            {
                                // Both sides are nullable dates, so this is true only when both
                                // have values.
                                if (entity.DataPagamento < movimentacoes[0].DataPagamento)
                                {
                                    entity.Saldo = movimentacoes[0].Saldo;
                                }

                                movimentacoes.Add(entity);
                                // Re-sorts only by DataPagamento; OrderBy is stable, so items with
                                // the same date keep their earlier order, and the appended entity
                                // comes last among them.
                                movimentacoes = movimentacoes.OrderBy(x => x.DataPagamento).ToList();

                                // Index 0 is the anchor and keeps its Saldo. Each later item is
                                // its predecessor's Saldo minus the predecessor's ValorFinal for a
                                // Saida, or plus it otherwise. Example: an anchor of 1000 that is
                                // an Entrada of 200 gives the next item 1200; if that one is a
                                // Saida of 50, the third gets 1150.
                                for (int i = 1; i < movimentacoes.Count(); i++)
                                {
                                    if (movimentacoes[i - 1].TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Saida)
                                    {
                                        movimentacoes[i].Saldo = movimentacoes[i - 1].Saldo - movimentacoes[i - 1].ValorFinal;
                                    }
                                    else
                                    {
                                        movimentacoes[i].Saldo = movimentacoes[i - 1].Saldo + movimentacoes[i - 1].ValorFinal;
                                    }
                                }
                            }
                        }
                    }

                    // Validation runs after the account update inside the transaction; a failure
                    // throws into the catch below, which rolls that update back.
                    var validate = await GetValidator().Validate(entity, ValidationTypes.Insert);
                    if (!validate.IsValid)
                        throw new ValidatorException(validate.Errors);

                    for (int i = 0; i < entity.NumeroParcela; i++)
                    {
                        if (i == 0)
                        {
                            // Parcela is forced to 1 only when the movement is split; a single
                            // movement keeps whatever Parcela it came with.
                            if (entity.NumeroParcela > 1)
                            {
                                entity.Parcela = 1;
                            }

                            await repo.Insert(entity);

                        }
                        else
                        {
                            // Each later installment is due i months after the first one's
                            // DataVencimento, is unpaid and open, and references the first as its
                            // principal. Example: NumeroParcela 3 with a due date on the 15th
                            // produces copies due on the 15th of the next two months.
                            var movimentacao = entity.Clone<MovimentacaoFinanceira>();
                            movimentacao.Parcela = i + 1;
                            movimentacao.DataVencimento = movimentacao.DataVencimento.AddMonths(i);
                            movimentacao.DataPagamento = null;
                            movimentacao.StatusMovimentacaoFinanceira = StatusMovimentacaoFinanceira.AberturaMovimentacao;
                            movimentacao.MovimentacaoFinanceiraPrincipal = entity;
                            await repo.Insert(movimentacao);
                        }
                    }

                    // Saves the entity again after all its installments have been inserted.
                    await repo.Update(entity);

                    // GeraLog may return null, and a log row is written only when it returns one;
                    // Token?.Login lets a missing token pass a null login.
                    var log = GeraLog(entity, Token?.Login, TipoLog.Create);
                    if (log is not null)
                    {
                        await repoLog.Insert(log);
                    }

                    if (atendimento is not null)
                    {
                        // Uses entity.Id only after the entity has been inserted, giving the
                        // attendance its link back to this movement.
                        atendimento.MovimentacaoFinanceiraId = entity.Id;
                        await repoAtendimento.Update(atendimento);
                    }

                    session.CommitTransaction();
                }
                catch (Exception)
                {
                    // Any failure undoes every write in the session; throw; rethrows the original
                    // exception with its stack trace.
                    session.RollBackTransaction();
                    throw;
                }
            }
        }



        /// <summary>
        /// Atualiza uma transação de ordem de serviço.
        /// </summary>
        /// <param name="entity">Entidade de domínio.</param>
        /// <returns>Task</returns>
        public override async Task Update(MovimentacaoFinanceira entity)
        {


            // These values are computed before validation and before the session opens, so
            // entity.Conta must be loaded. Example: ValorOriginal 200 with no discount or
            // surcharge and Conta.Saldo 300 sets Saldo, and the in-memory Conta.Saldo, to 500. For
            // a paid movement Saldo is set again further down.
            entity.DataAlteracao = DateTime.Now;
            entity.ValorFinal = (entity.ValorOriginal - entity.Desconto) + entity.Acrescimo;
            entity.Saldo = entity.Conta.Saldo + entity.ValorFinal;
            entity.Conta.Saldo = entity.Saldo;
            entity.StatusMovimentacaoFinanceira = (entity.DataPagamento is null) ? StatusMovimentacaoFinanceira.AberturaMovimentacao : StatusMovimentacaoFinanceira.Quitado;

            // Validation fails before any session is opened, so an invalid entity leaves nothing
            // written.
            var validateUpdate = await Validator.Validate(entity, ValidationTypes.Update);
            if (!validateUpdate.IsValid)
                throw new ValidatorException(validateUpdate.Errors);

            using (var session = HelperRepository.OpenSession(Connection))
            {
                var repoLog = session.GetRepository<LogEntidade>();
                var repoConta = session.GetRepository<Conta>();
                var repoMovimentacaoFinanceira = session.GetRepository<MovimentacaoFinanceira>();
                try
                {
                    session.StartTransaction();

                    if (entity.DataPagamento is not null)
                    {
                        // Keeps the payment date and adds the current hour, minute and second.
                        // Example: a date at midnight, saved at 14:30:05, becomes that date at
                        // 14:30:05.
                        entity.DataPagamento = entity.DataPagamento.GetValueOrDefault().AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute).AddSeconds(DateTime.Now.Second);
                        // FirstOrDefault yields null for an unknown account, and then the balance
                        // is left unchanged.
                        var conta = (await repoConta.GetAll(x => x.Id == entity.Conta.Id))
                            .FirstOrDefault();

                        if (conta is not null)
                        {
                            // Same rule as in Insert: entity.Saldo takes the balance before the
                            // movement, and the account moves by ValorFinal according to the type.
                            entity.Saldo = conta.Saldo;
                            conta.Saldo = (entity.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Saida) ? (conta.Saldo - entity.ValorFinal) : (conta.Saldo + entity.ValorFinal);
                            await repoConta.Update(conta);
                        }

                        //Busca movimentação de até 31 dias atrás e soma o valor do saldo, plicado a regra do tipo da movimentação que ira chegar
                        var dataInicial = DateTime.Now.AddDays(-31);
                        // Unlike Insert, this excludes rows with no payment date and sorts only by
                        // DataPagamento.
                        var movimentacoes = (await repoMovimentacaoFinanceira.GetAll(x => x.Conta.Id == entity.Conta.Id && x.DataPagamento != null && x.DataPagamento > dataInicial))
                            .OrderBy(x => x.DataPagamento)
                            .ToList();
                        // The Saldo chain is rebuilt only with two or more recent paid movements;
                        // otherwise entity.Saldo keeps the value set above.
                        if (movimentacoes.Count() > 1)
                        {
                            if (entity.DataPagamento < movimentacoes[0].DataPagamento)
                            {
                                entity.Saldo = movimentacoes[0].Saldo;
                            }

                            movimentacoes.Add(entity);
                            movimentacoes = movimentacoes.OrderBy(x => x.DataPagamento).ToList();

                            for (int i = 1; i < movimentacoes.Count(); i++)
                            {
                                if (movimentacoes[i - 1].TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Saida)
                                {
                                    movimentacoes[i].Saldo = movimentacoes[i - 1].Saldo - movimentacoes[i - 1].ValorFinal;
                                }
                                else
                                {
                                    movimentacoes[i].Saldo = movimentacoes[i - 1].Saldo + movimentacoes[i - 1].ValorFinal;
                                }
                            }
                        }
                    }


                    // The updated entity is saved inside the same transaction as the account
                    // change.
                    await repoMovimentacaoFinanceira.Update(entity);
                    var log = GeraLog(entity, Token?.Login, TipoLog.Update);
                    if (log is not null)
                    {
                        await repoLog.Insert(log);
                    }

                    session.CommitTransaction();
                }
                catch (ValidatorException)
                {
                    session.RollBackTransaction();
                    throw;
                }
                catch (Exception)
                {
                    session.RollBackTransaction();
                    throw;
                }
            }
        }

        /// <summary>
        /// Cancela uma transação de ordem de serviço.
        /// </summary>
        /// <param name="movimentacaoFinanceiraId">Id da entidade.</param>
        /// <param name="motivo">Motivo do cancelamento.</param>
        /// <returns>Task</returns>
        public async Task Cancelar(long movimentacaoFinanceiraId, string motivo)
        {
            // Collects every movement to cancel: the requested one plus its dependent
            // installments.
            var movimentacoes = new List<MovimentacaoFinanceira>();

            // An unknown id raises a ValidatorException before anything is written.
            var movimentacaoFinanceira = await Get(movimentacaoFinanceiraId);
            if (movimentacaoFinanceira is null)
                throw new ValidatorException("Registro não encontrado.");

            // Token must be set here, since Token.Login is read with no null check; the matched
            // user is recorded as responsible for the cancellation.
            IList<UsuarioClinic> resultUsuario = await _serviceUsuarioClinic.GetAll(x => x.Login == Token.Login);
            var responsavel = resultUsuario.FirstOrDefault();
            if (responsavel is null)
                throw new ValidatorException("Usuário não encontrado.");

            // For an installment, cancels it and the later installments of the same principal,
            // ordered by Parcela. Example: cancelling installment 2 of 4 selects 2, 3 and 4.
            if (movimentacaoFinanceira.MovimentacaoFinanceiraPrincipal is not null)
            {
                var movimentacao = (await GetAll(
                    x => x.MovimentacaoFinanceiraPrincipal.Id == movimentacaoFinanceira.MovimentacaoFinanceiraPrincipal.Id
                    && x.Parcela >= movimentacaoFinanceira.Parcela))
                    .OrderBy(x => x.Parcela);

                movimentacoes.AddRange(movimentacao);
            }
            else
            {
                // For a principal, cancels it together with all installments that reference it.
                movimentacoes.Add(movimentacaoFinanceira);
                var parcela = (await GetAll(x => x.MovimentacaoFinanceiraPrincipal.Id == movimentacaoFinanceira.Id))
                    .OrderBy(x => x.Parcela);

                movimentacoes.AddRange(parcela);
            }

            using (var sessao = HelperRepository.OpenSession(Connection))
            {
                var repo = sessao.GetRepository<MovimentacaoFinanceira>();
                var repoLog = sessao.GetRepository<LogEntidade>();
                var repoConta = sessao.GetRepository<Conta>();
                var repoJustificativaCancelamento = sessao.GetRepository<JustificativaCancelamento>();
                try
                {
                    sessao.StartTransaction();

                    // Reverses the account effect of each paid movement: a Saida adds its
                    // ValorFinal back and any other type subtracts it. Example: a paid Saida of 95
                    // on an account at 405 brings it back to 500.
                    foreach (var movimentacao in movimentacoes)
                    {
                        if (movimentacao.DataPagamento is not null)
                        {
                            var conta = (await repoConta.GetAll(x => x.Id == movimentacao.Conta.Id)).FirstOrDefault();
                            if (conta is not null)
                            {
                                if (movimentacao.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Saida)
                                {
                                    conta.Saldo += movimentacao.ValorFinal;
                                }
                                else
                                {
                                    conta.Saldo -= movimentacao.ValorFinal;
                                }

                                await repoConta.Update(conta);
                            }

                        }

                        // Clearing DataPagamento makes the cancelled row count as unpaid in later
                        // balance queries.
                        movimentacao.Cancelado = true;
                        movimentacao.DataPagamento = null;
                        movimentacao.DataAlteracao = DateTime.Now;
                        movimentacao.StatusMovimentacaoFinanceira = StatusMovimentacaoFinanceira.Cancelamento;
                        await repo.Update(movimentacao);

                        var log = GeraLog(movimentacao, Token?.Login, TipoLog.Update);
                        if (log is not null)
                        {
                            await repoLog.Insert(log);
                        }
                    }

                    // One justification covers the whole batch and is linked to the first
                    // collected movement, which is the requested one when it was found, or null if
                    // the list is empty.
                    var justificativaCancelamento = new JustificativaCancelamento()
                    {
                        DataInclusao = DateTime.Now,
                        DataAlteracao = DateTime.Now,
                        Motivo = motivo,
                        Responsavel = responsavel,
                        MovimentacaoFinanceira = movimentacoes.FirstOrDefault()
                    };

                    await repoJustificativaCancelamento.Insert(justificativaCancelamento);
                    sessao.CommitTransaction();
                }
                catch (Exception)
                {
                    // A failure undoes balance reversals, cancellations, logs and the
                    // justification together.
                    sessao.RollBackTransaction();
                    throw;
                }
            }
        }

        /// <summary>
        /// Pesquisa uma movimentação pelo número do atendimento vinculado.
        /// </summary>
        /// <param name="atendimentoId">Número do atendimento.</param>
        /// <returns>Task</returns>
        public async Task<MovimentacaoFinanceira> GetByAtendimento(long atendimentoId)
        {
            // Returns the single movement whose AtendimentoId equals the given id.
            return (await Get(x => x.AtendimentoId == atendimentoId));
        }

        /// <summary>
        /// Builds the receipt from the attendance whose MovimentacaoFinanceiraId points at this
        /// movement, as set by Insert, and the first unit with a positive Id. Each of these may be
        /// null and is passed on as is.
        /// </summary>
        public async Task<byte[]> GerarPdfRecibo(long movimentacaoFinanceiraId)
        {
            var atendimentos = await _serviceAtendimento.GetAll(x => x.MovimentacaoFinanceiraId == movimentacaoFinanceiraId);
            var atendimento = atendimentos.FirstOrDefault();
            var transacao = await Get(movimentacaoFinanceiraId);
            var responsavel = (await _serviceUnidadeAtendimento.GetAll(x => x.Id > 0)).FirstOrDefault();

            return _servicePdf.GerarReciboMovimentacaoFinanceiraPdf(responsavel, atendimento, transacao);
        }

        public async Task<byte[]> GerarPdfMovimentacaoFinanceira(DateTime inicio, DateTime fim, TipoMovimentacaoFinanceira tipoMovimentacao)
        {
            // Widens the range to whole days: inicio at 00:00:00 and fim at 23:59:59, so movements
            // due on fim are included.
            inicio = inicio.SetTime(0, 0, 0);
            fim = fim.SetTime(23, 59, 59);

            // Selects by due date and type and leaves out cancelled movements; the enums are
            // compared as int.
            var movimentacao = (await GetAll(x => x.DataVencimento >= inicio && x.DataVencimento <= fim
            && (int)x.TipoMovimentacaoFinanceira == (int)tipoMovimentacao
            && (int)x.StatusMovimentacaoFinanceira != (int)StatusMovimentacaoFinanceira.Cancelamento))
                .ToList();

            return _servicePdf.GerarRelatorioMovimentacaoFinanceira(movimentacao, inicio, fim, tipoMovimentacao);

        }

        /// <summary>
        /// Lists movements due between dataInicio and dataFim as given, with no whole-day widening.
        /// Each result is a light copy holding only the projected fields and partial Conta and
        /// Responsavel objects.
        /// </summary>
        public async Task<IList<MovimentacaoFinanceira>> GetMovimentacoes(DateTime dataInicio, DateTime dataFim, TipoMovimentacaoFinanceira tipoMovimentacaoFinanceira, string filtro, StatusMovimentacaoFinanceira? statusMovimentacaoFinanceira)
        {
            using (var session = HelperRepository.OpenSession(Connection))
            {
                var repo = session.GetQueryRepository<MovimentacaoFinanceira>();
                var query = repo.Query.OrderBy(x => x.DataVencimento).Select(x => new MovimentacaoFinanceira
                {
                    Id = x.Id,
                    Conta = new Conta { Id = x.Conta.Id, Nome = x.Conta.Nome },
                    Responsavel = new Pessoa { Id = x.Responsavel.Id, NomeFantasia = x.Responsavel.NomeFantasia, CpfCnpj = x.Responsavel.CpfCnpj },
                    DataVencimento = x.DataVencimento,
                    DataPagamento = x.DataPagamento,
                    Descricao = x.Descricao,
                    ValorFinal = x.ValorFinal,
                    StatusMovimentacaoFinanceira = x.StatusMovimentacaoFinanceira,
                    TipoMovimentacaoFinanceira = x.TipoMovimentacaoFinanceira
                })
                    .Where(x => (x.DataVencimento >= dataInicio && x.DataVencimento <= dataFim) && (int)x.TipoMovimentacaoFinanceira == (int)tipoMovimentacaoFinanceira);

                // Status filtering applies only when a status is given.
                if (statusMovimentacaoFinanceira.HasValue)
                    query = query.Where(x => (int?)x.StatusMovimentacaoFinanceira == (int?)statusMovimentacaoFinanceira);

                // Filter text is matched ignoring case against the responsible person's
                // NomeFantasia or the Descricao. Either match is enough, and it is combined with
                // the other conditions by AND.
                if (!string.IsNullOrWhiteSpace(filtro))
                {
                    var predicate = PredicateBuilderExtension.InitOr<MovimentacaoFinanceira>();
                    predicate = PredicateBuilderExtension.Or(predicate, x => x.Responsavel.NomeFantasia.ToLower().Contains(filtro.ToLower()));
                    predicate = PredicateBuilderExtension.Or(predicate, x => x.Descricao.ToLower().Contains(filtro.ToLower()));
                    query = query.Where(predicate);
                }

                // The query runs inside the using block, before the session is disposed.
                return await repo.List(query);
            }
        }
    }
}
