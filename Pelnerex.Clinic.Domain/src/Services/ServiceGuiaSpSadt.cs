/*
 * Offers CRUD for SP/SADT guides and renders one guide as a PDF. The constructor hands the
 * attendance, contracted-convenio and sequence services to the validator. GerarGuiaSpSadtPdf loads
 * the guide, fetches the beneficiary convenio's image when there is one, and passes both to the
 * PDF service.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System.Diagnostics.CodeAnalysis;
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.Clinic.Domain.Pdf;

namespace Pelnerex.Clinic.Domain.Services;

[ExcludeFromCodeCoverage]
public class ServiceGuiaSpSadt : ServiceCrud<GuiaSpSadt>
{
    private readonly IServicePdf _servicePdf;
    private readonly ServiceConvenio _serviceConvenio;
    
    public ServiceGuiaSpSadt(ServiceAtendimento serviceAtendimento, ServiceSequence serviceSequence, ServiceContratadoConvenio serviceContratadoConvenio, ServiceConvenio serviceConvenio, IServicePdf servicePdf, IHelperRepository helperRepository, ValidatorGuiaSpSadt validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
    {
        validator.Service = this;
        validator.ServiceAtendimento = serviceAtendimento;
        validator.ServiceContratadoConvenio = serviceContratadoConvenio;
        // The sequence service goes only to the validator; this class keeps only the PDF and
        // convenio services.
        validator.ServiceSequence = serviceSequence;
        _servicePdf = servicePdf;
        _serviceConvenio = serviceConvenio;
    }

    public async Task<byte[]> GerarGuiaSpSadtPdf(long guiaId)
    {
        var guiaSpSadt = await Get(guiaId);
        
        // A missing guide is reported as a ValidatorException, not as a null result.
        if(guiaSpSadt == null)
            throw new ValidatorException("Guia não encontrada!");
        
        // An empty image is passed on when there is no convenio or it has no image.
        byte[] imagem = new byte[0];
        if (guiaSpSadt.BeneficiarioConvenio?.Convenio != null)
        {
            imagem = await _serviceConvenio.GetImagemById(guiaSpSadt.BeneficiarioConvenio.Convenio.Id) ?? new byte[0];
        }
        
        // The second argument is passed as null, and the out value is discarded.
        return _servicePdf.GerarGuiaSpSadtPdf(guiaSpSadt, null, imagem, out _);
    }
}
