/*
 * Document service built on the generic CRUD base that adds two things: a listing of the documents
 * for one attendance, and PDF rendering of a stored document. The listing opens its own session
 * and query repository from HelperRepository with the current Connection, and disposes both when
 * done. Printing loads the entity through the inherited Get and passes it, with the sheet format
 * string, to the injected IServicePdf.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Pdf;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceDocumento : ServiceCrud<Documento>
    {
        /// <summary>
        /// PDF generator, used only by GetImpressao.
        /// </summary>
        private readonly IServicePdf _servicePdf;

        public ServiceDocumento(IServicePdf servicePdf, IHelperRepository helperRepository, ValidatorDocumento validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
            _servicePdf = servicePdf;
        }

        /// <summary>
        /// Returns the attendance's documents with the highest Id first. Each result is a new
        /// Documento that carries only Id, the two dates, Descricao, Html and TipoDocumento, so
        /// Atendimento and all other fields stay unset.
        /// </summary>
        public async Task<IList<Documento>> GetDocumentosPorAtendimento(long atendimentoId, TipoDocumentoAtendimento? tipoDocumento)
        {
            using(var session = HelperRepository.OpenSession(Connection))
            {
                using(var repository = session.GetQueryRepository<Documento>())
                {
                    // A null tipoDocumento means no type filter; otherwise only that type is kept.
                    // For example, atendimentoId 7 with a given type lists just that type's
                    // documents for attendance 7.
                    if (tipoDocumento.HasValue)
                    return await repository.List(repository.Query.
                        Where(x=> x.Atendimento.Id == atendimentoId && x.TipoDocumento == tipoDocumento).
                        OrderByDescending(x=> x.Id).
                        Select(x=> new Documento
                        {
                            Id = x.Id,
                            DataAlteracao = x.DataAlteracao,
                            DataInclusao = x.DataInclusao,
                            Descricao = x.Descricao,
                            Html = x.Html,
                            TipoDocumento = x.TipoDocumento
                        }));
                    else
                        return await repository.List(repository.Query.
                        Where(x => x.Atendimento.Id == atendimentoId).
                        OrderByDescending(x => x.Id).
                        Select(x => new Documento
                        {
                            Id = x.Id,
                            DataAlteracao = x.DataAlteracao,
                            DataInclusao = x.DataInclusao,
                            Descricao = x.Descricao,
                            Html = x.Html,
                            TipoDocumento = x.TipoDocumento
                        }));
                }
            }
        }

        /// <summary>
        /// formatoFolhaImpressao is passed unchanged to GerarDocumentoPdf.
        /// </summary>
        public async Task<byte[]> GetImpressao(long documentoId, string formatoFolhaImpressao)
        {
            var resultado = await Get(documentoId);

            return _servicePdf.GerarDocumentoPdf(resultado, formatoFolhaImpressao);
        }
    }
}
