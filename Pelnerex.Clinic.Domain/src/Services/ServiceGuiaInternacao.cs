/*
 * Creates hospitalization request guides and renders them as PDFs. SolicitacaoGuiaInternacao asks
 * the validator to check the request and resolve its related attendance, professional, CBO, CID
 * and contracted convenio, then builds the guide from those entities and the DTO. It draws guide
 * and transaction numbers from the sequence service, adds the requested procedures and saves the
 * guide with the inherited Insert. GerarGuiaInternacaoPdf refuses guides that are missing or
 * cancelled and adds the convenio's image when one exists.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.Clinic.Domain.Pdf;
using System.Diagnostics.CodeAnalysis;

namespace Pelnerex.Clinic.Domain.Services;

[ExcludeFromCodeCoverage]
public class ServiceGuiaInternacao : ServiceCrud<GuiaInternacao>
{
    private readonly ServiceSequence _serviceSequence;
    private readonly IServicePdf _servicePdf;
    private readonly ServiceConvenio _serviceConvenio;
    
    /// <summary>
    /// Returns null if the base Validator is not a ValidatorGuiaInternacao; the constructor passes
    /// one to the base, and callers use the result without a null check.
    /// </summary>
    private ValidatorGuiaInternacao? GetValidator()
    {
        return Validator as ValidatorGuiaInternacao;
    }
    
    /// <summary>
    /// The professional, attendance, CBO, CID and contracted-convenio services are handed only to
    /// the validator; this service does not keep them.
    /// </summary>
    public ServiceGuiaInternacao(ServiceProfissional serviceProfissional, ServiceAtendimento serviceAtendimento, ServiceCbo serviceCbo, ServiceCid serviceCid, ServiceContratadoConvenio serviceContratadoConvenio, ServiceSequence serviceSequence, ServiceConvenio serviceConvenio, IServicePdf servicePdf, IHelperRepository helperRepository, ValidatorGuiaInternacao validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
    {
        validator.Service = this;
        validator.ServiceAtendimento = serviceAtendimento;
        validator.ServiceCbo = serviceCbo;
        validator.ServiceCid = serviceCid;
        validator.ServiceContratadoConvenio = serviceContratadoConvenio;
        validator.ServiceProfissional = serviceProfissional;
        _serviceSequence = serviceSequence;
        _servicePdf = servicePdf;
        _serviceConvenio = serviceConvenio;
    }

    public async Task<GuiaInternacao> SolicitacaoGuiaInternacao(SolicitacaoInternacaoDto guiaInternacaoDto)
    {
        // Item1 holds the validation result and Items 2 to 6 hold the resolved entities, which are
        // used only after the result is valid.
        var resultValidacoes = await GetValidator().InsertValidations(guiaInternacaoDto);
        ValidatorResult result = resultValidacoes.Item1;
        Atendimento? atendimento = resultValidacoes.Item2;
        Profissional? profissional = resultValidacoes.Item3;
        Cbo? cbo = resultValidacoes.Item4;
        Cid? cid = resultValidacoes.Item5;
        ContratadoConvenio? contratadoConvenio = resultValidacoes.Item6;

        if (!result.IsValid)
        {
            throw new ValidatorException(result.Errors);
        }
       
        // The same contracted convenio fills both the requesting party and the requested hospital,
        // and the beneficiary comes from the attendance.
        var guiaInternacao = new GuiaInternacao
        {
            Atendimento = atendimento,
            ProfissionalSolicitante = profissional,
            CboProfissionalSolicitante = cbo,
            CidPrincipal = cid,
            CaraterAtendimento = guiaInternacaoDto.CaraterAtendimento,
            TipoInternacao = guiaInternacaoDto.TipoInternacao,
            RegimeInternacao = guiaInternacaoDto.RegimeInternacao,
            IndicacaoClinica = guiaInternacaoDto.IndicacaoClinica,
            QuantidadeDiariaSolicitada = guiaInternacaoDto.QuantidadeDiariaSolicitada,
            IndicacaoAcidente = guiaInternacaoDto.IndicacaoAcidente,
            AtendimentoRn = guiaInternacaoDto.AtendimentoRn,
            ContratadoConvenioSolicitante = contratadoConvenio,
            HospitalConvenioSolicitado = contratadoConvenio,
            BeneficiarioConvenio = atendimento.BeneficiarioConvenio,
            NumeroGuiaPrestador = await _serviceSequence.GetNextNumeroGuiaPrestador(),
            SequencialTransacao = await _serviceSequence.GetNextSequencialTransacao(),
            DataSugeridaInternacao = DateTime.Now,
            DataSolicitacao = DateTime.Now,
            StatusGuia = new StatusGuia()
        };

        // Each requested procedure is added with its requested quantity through the guide's
        // AddProcedimento.
        foreach (ProcedimentoSolicitadoInternacao procedimentoSolicitado in guiaInternacaoDto.Procedimentos)
        {
            guiaInternacao.AddProcedimento(
                procedimentoSolicitado.Procedimento,
                procedimentoSolicitado.QuantidadeSolicitada
            );
        }

        // The instance passed to Insert is the one returned to the caller.
        await Insert(guiaInternacao);

        return guiaInternacao;
    }

    public async Task<byte[]> GerarGuiaInternacaoPdf(long guiaInternacaoId)
    {
        var guiaInternacao = await Get(guiaInternacaoId);

        if (guiaInternacao == null)
            throw new ValidatorException("Guia de Internação não encontrada!");

        // Cancelled guides are refused, so they cannot be printed again.
        if (guiaInternacao.StatusGuia.StatusCancelamento == StatusCancelamento.Cancelado)
            throw new ValidatorException("Guia de Internação está cancelada!");

        // Stays an empty array when the beneficiary has no convenio or no image is returned.
        byte[] imagem = new byte[0];
        if (guiaInternacao.BeneficiarioConvenio?.Convenio != null)
        {
            imagem = await _serviceConvenio.GetImagemById(guiaInternacao.BeneficiarioConvenio.Convenio.Id) ?? new byte[0];
        }
        
        // The out value from the PDF service is discarded.
        return _servicePdf.GerarSolicitacaoInternacaoPdf(guiaInternacao, imagem, out _);
    }
}
