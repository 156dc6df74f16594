/*
 * Queries ExameProcedimento records through the inherited GetAll and Get filters. It reports
 * whether a Convenio and Procedimento pair has any record, and what Valor an Exame and Convenio
 * pair carries.
 */
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;


namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceExameProcedimento : ServiceQuery<ExameProcedimento>
    {
        public ServiceExameProcedimento(IHelperRepository helperRepository, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, appSettings, tokenProvider)
        {

        }

        public async Task<bool> ExisteProcedimentoParaConvenio(long convenioId, long procedimentoId)
        {
            // The query collects every match before Any checks it, so an empty result gives false.
            return (await GetAll(x => x.Convenio.Id == convenioId && x.Procedimento.Id == procedimentoId)).Any();
        }
        public async Task<decimal?> GetValoracao(long exameId, long convenioId)
        {
            // The ?. operator yields null instead of throwing when Get returns null.
            return (await Get(x => x.Exame.Id == exameId && x.Convenio.Id == convenioId))?.Valor;
        }   
    }
}
