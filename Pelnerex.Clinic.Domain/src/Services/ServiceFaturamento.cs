/*
 * Records what is owed to a professional for a set of attendances and builds a production report
 * PDF for a billing. InsertRepasse prices each exam of each attendance, validates the billing, the
 * payee Pessoa and the payable MovimentacaoFinanceira, and only then opens a session. In one
 * transaction it writes the billing, links the attendances, creates the payee if it is new, debits
 * the account and inserts the payable, logging each write. GerarProducaoAtendimentoPdf reads back
 * the production rows tied to a billing's first lot.
 */
using Pelnerex.Clinic.Domain.Model.Dto;
using System.Diagnostics.CodeAnalysis;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using System.Linq.Expressions;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services.View;
using Pelnerex.Clinic.Domain.Pdf;

namespace Pelnerex.Clinic.Domain.Services;

[ExcludeFromCodeCoverage]
public class ServiceFaturamento : ServiceCrud<Faturamento>
{
    private readonly ServiceSequence _serviceSequence;
    private readonly ServicePessoa _servicePessoa;
    private readonly ServiceMovimentacaoFinanceira _serviceMovimentacaoFinanceira;
    private readonly ServiceAtendimento _serviceAtendimento;
    private readonly ServiceRepasse _serviceRepasse;
    private readonly ServiceProducaoAtendimentoView _serviceProducaoAtendimento;
    private readonly IServicePdf _servicePdf;
    
    public ServiceFaturamento(ServiceSequence serviceSequence, ServicePessoa servicePessoa, ServiceMovimentacaoFinanceira serviceMovimentacaoFinanceira, ServiceAtendimento serviceAtendimento, ServiceRepasse serviceRepasse, ServiceProducaoAtendimentoView serviceProducaoAtendimento, IServicePdf servicePdf, IHelperRepository helperRepository, ValidatorFaturamento validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
    {
        // Hands the validator a reference back to this service before any validation runs.
        validator.Service = this;
        _serviceSequence = serviceSequence;
        _servicePessoa = servicePessoa;
        _serviceMovimentacaoFinanceira = serviceMovimentacaoFinanceira;
        _serviceAtendimento = serviceAtendimento;
        _serviceRepasse = serviceRepasse;
        _serviceProducaoAtendimento = serviceProducaoAtendimento;
        _servicePdf = servicePdf;
    }
    
    /// <summary>
    /// All lookups and validations finish before the session opens, so a validation error leaves
    /// nothing written; errors from every attendance are gathered and thrown together.
    /// </summary>
    public async Task InsertRepasse(FaturamentoDto dto)
    {
        List<Atendimento> atendimentos = new List<Atendimento>();
        List<ValidatorError> errors = new List<ValidatorError>();
        
        foreach (var id in dto.AtendimentoIds)
        {
            Atendimento atendimento = await _serviceAtendimento.Get(id);
            
            foreach (AtendimentoExame atendimentoExame in atendimento.Exames)
            {
                // The procedure is chosen by the attendance's convenio, so the same exam can be
                // priced differently under different convenios.
                ExameProcedimento exameProcedimento = atendimentoExame.ReturnExameProcedimentoByConvenioId(atendimento.Convenio.Id);
                if (!TypeTools.IsNullOrDefault(exameProcedimento))
                {
                    // A Repasse for this professional and procedure takes priority over the
                    // procedure's own default value; for example ValorRepasse 30 with
                    // QuantidadeExecutada 2 gives ValorTotalRepasse 60.
                    Repasse valoresProfissional = await _serviceRepasse.Get(x => x.Profissional.Id == dto.Profissional.Id && x.ExameProcedimento.Id == exameProcedimento.Id);
                    
                    if(!TypeTools.IsNullOrDefault(valoresProfissional))
                    {
                        atendimentoExame.ValorRepasse = valoresProfissional.ValorRepasse;
                        atendimentoExame.ValorTotalRepasse = valoresProfissional.ValorRepasse * atendimentoExame.QuantidadeExecutada;
                    }
                    else if (!TypeTools.IsNullOrDefault(exameProcedimento.ValorRepasse))
                    {
                        atendimentoExame.ValorRepasse = exameProcedimento.ValorRepasse;
                        atendimentoExame.ValorTotalRepasse = exameProcedimento.ValorRepasse * atendimentoExame.QuantidadeExecutada;
                    }
                    else
                    {
                        // The error is added to the list instead of thrown, so the loop goes on
                        // and reports every exam that has no value.
                        ValidatorError error = new ValidatorError("Valor de repasse não encontrado para o exame " + atendimentoExame.Exame.Sinonimo);
                        errors.Add(error);
                    }
                }
                else
                {
                    ValidatorError error = new ValidatorError("Valor de repasse não encontrado para o exame " + atendimentoExame.Exame.Sinonimo);
                    errors.Add(error);
                }
            }
                        
            // Runs even when errors were recorded; in that case the exception below is thrown
            // before the total is used.
            atendimento.ValorTotalRepasse = atendimento.Exames.Sum(x => x.ValorTotalRepasse);
            atendimentos.Add(atendimento);
        }
        
        // Thrown before the Faturamento is built, so no lot number is drawn from the sequence when
        // pricing fails.
        if (errors.Count>0)
        {
            throw new ValidatorException(errors);
        }
        
        // The billing total is the sum of the attendance totals, and it has exactly one lot; that
        // lot later becomes each attendance's Repasse.
        Faturamento faturamento = new Faturamento
        {
            Contratado = dto.Profissional,
            Convenio = dto.Convenio,
            PeriodoInicial = dto.PeriodoInicial,
            PeriodoFinal = dto.PeriodoFinal,
            TipoFaturamento = Model.ValueObjects.TipoFaturamento.Recebimento,
            ValorTotal = atendimentos.Sum(x => x.ValorTotalRepasse),
            Lotes = new List<FaturamentoLote>
            {
                new()
                {
                    NumeroLote = await _serviceSequence.GetNextNumeroLote()
                }
            }
        };

        ValidatorResult result = await Validator.Validate(faturamento, ValidationTypes.Insert);
        if (!result.IsValid)
        {
            throw new ValidatorException(result.Errors);
        }
        
        // The payee is matched by RazaoSocial against the professional's name, ignoring case, not
        // by CPF.
        var pessoa = await _servicePessoa.Get(x => x.RazaoSocial.ToUpper() == faturamento.Contratado.Nome.ToUpper());
        
        if (TypeTools.IsNullOrDefault(pessoa))
        {
            // The new Pessoa is only validated here; it is inserted inside the transaction below,
            // where its default Id marks it as new.
            pessoa = new()
            {
                CpfCnpj = dto.Profissional.Cpf,
                NomeFantasia = dto.Profissional.Nome,
                RazaoSocial = dto.Profissional.Nome,
                TipoPessoa = TipoPessoa.Fisica
            };
            
            ValidatorResult validatorResult = await _servicePessoa.Validator.Validate(pessoa, ValidationTypes.Insert);
            if (!validatorResult.IsValid)
            {
                throw new ValidatorException(validatorResult.Errors);
            }
        }
        
        // A payable for the billing total; its status is Pago when a payment date was supplied and
        // Aberto otherwise.
        MovimentacaoFinanceira movimentacaoFinanceira = new MovimentacaoFinanceira
        {
            Responsavel = pessoa,
            TipoMovimentacaoFinanceira = Model.ValueObjects.TipoMovimentacaoFinanceira.Pagar,
            Conta = dto.Conta,
            Descricao = dto.Descricao,
            DataMovimentacao = DateTime.Now,
            DataVencimento = dto.DataVencimento,
            DataPagamento = dto.DataPagamento,
            FormaPagamento = dto.FormaPagamento,
            StatusMovimentacaoFinanceira = dto.DataPagamento != null ? Model.ValueObjects.StatusMovimentacaoFinanceira.Pago : Model.ValueObjects.StatusMovimentacaoFinanceira.Aberto,
            ValorOriginal = faturamento.ValorTotal,
            ValorFinal = faturamento.ValorTotal,
            
        };
        
        ValidatorResult resultMovimentacao = await _serviceMovimentacaoFinanceira.Validator.Validate(movimentacaoFinanceira, ValidationTypes.Insert);
        if (!resultMovimentacao.IsValid)
        {
            throw new ValidatorException(resultMovimentacao.Errors);
        }
        
        // The finally block disposes the session whether the transaction commits or fails.
        ISessionRepository session = HelperRepository.OpenSession(Connection);
        try
        {
            var repoConta = session.GetRepository<Conta>();
            var repoPessoa = session.GetRepository<Pessoa>();
            var repoFaturamento = session.GetRepository<Faturamento>();
            var repoAtendimento = session.GetRepository<Atendimento>();
            var repoMovimentacaoFinanceira = session.GetRepository<MovimentacaoFinanceira>();
            var repoLog = session.GetRepository<LogEntidade>();

            try
            {
                // The billing is inserted first because the attendances and the payable reference
                // it or its lot.
                session.StartTransaction();
                
                await repoFaturamento.Insert(faturamento);
                // GeraLog may return null, and then no log row is written; the same pattern
                // follows each write.
                LogEntidade? log = GeraLog(faturamento, Token?.Login, TipoLog.Insert);
                if (log != null)
                    await repoLog.Insert(log);

                foreach (Atendimento atendimento in atendimentos)
                {
                    // Every attendance points to the same single lot created above.
                    atendimento.Repasse = faturamento.Lotes.FirstOrDefault();
                    await repoAtendimento.Update(atendimento);
                    log = GeraLog(atendimento, Token?.Login, TipoLog.Update);
                    if (log != null)
                        await repoLog.Insert(log);
                }

                // A Pessoa found by the earlier lookup already has an Id and is not inserted
                // again.
                if (TypeTools.IsNullOrDefault(movimentacaoFinanceira.Responsavel.Id))
                {
                    await repoPessoa.Insert(movimentacaoFinanceira.Responsavel);
                    log = GeraLog(movimentacaoFinanceira.Responsavel, Token?.Login,TipoLog.Insert);
                    if (log != null)
                        await repoLog.Insert(log);
                }

                // The account is read inside the session; Saldo keeps the balance before the
                // debit, so a balance of 1000 and a ValorFinal of 250 store 1000 on the payable
                // and leave the account at 750.
                Conta conta = await repoConta.Get(movimentacaoFinanceira.Conta.Id);
                movimentacaoFinanceira.Saldo = conta.Saldo;
                conta.Saldo -= movimentacaoFinanceira.ValorFinal;
                await repoConta.Update(conta);
                log = GeraLog(conta, Token?.Login, TipoLog.Update);
                if (log != null)
                    await repoLog.Insert(log);
                
                movimentacaoFinanceira.Faturamento = faturamento;
                await repoMovimentacaoFinanceira.Insert(movimentacaoFinanceira);
                log = GeraLog(movimentacaoFinanceira, Token?.Login, TipoLog.Insert);
                if (log != null)
                    await repoLog.Insert(log);
                
                session.CommitTransaction();
            }
            catch (Exception ex)
            {
                // Any failure undoes every write in the transaction and is rethrown as a
                // ValidatorException that carries only the message.
                session.RollBackTransaction();
                throw new ValidatorException(ex.Message);
            }
        }
        finally
        {
            session?.Dispose();
        }
    }
    
    /// <summary>
    /// Loads the billing, takes the production rows whose Repasse is its first lot, and renders
    /// them with the billing's period.
    /// </summary>
    public async Task<byte[]> GerarProducaoAtendimentoPdf(long faturamentoId)
    {
        Faturamento faturamento = await Get(faturamentoId);
        var producao = await _serviceProducaoAtendimento.GetAll(x => x.Repasse.Id == faturamento.Lotes.FirstOrDefault().Id);
        return _servicePdf.GerarProducaoAtendimentoPdf(faturamento.PeriodoInicial, faturamento.PeriodoFinal, producao, false);
    }
}
