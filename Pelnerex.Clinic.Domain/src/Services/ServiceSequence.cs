/*
 * Issues identifiers by taking the next value of a PostgreSQL sequence through the inherited
 * scalar query and prefixing it with the current local date as yyMMdd.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceSequence : ServiceQuery<EntityBase>
    {
        public ServiceSequence(IHelperRepository helperRepository, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, appSettings, tokenProvider)
        {
        }

        public async Task<string> GetNextNumeroGuiaPrestador()
        {
            // Each nextval call uses up a sequence value, even if the caller discards the result.
            var valor = (await FunctionScalar("SELECT nextval('numeroguiaprestador_seq');", Connection)).ToString();
            // The value is not padded: 42 gives the six date digits followed by 42, and the string
            // gets longer as the value gains digits.
            return DateTime.Now.ToString("yyMMdd") + valor;
        }
        public async Task<string> GetNextSequencialTransacao()
        {
            var valor = (await FunctionScalar("SELECT nextval('sequencialtransacao_seq');", Connection)).ToString();
            return DateTime.Now.ToString("yyMMdd") + valor;
        }
        public async Task<string> GetNextNumeroLote()
        {
            // Each method reads its own sequence, so the three numbers advance independently.
            var valor = (await FunctionScalar("SELECT nextval('numerolote_seq');", Connection)).ToString();
            return DateTime.Now.ToString("yyMMdd") + valor;
        }
    }
}
