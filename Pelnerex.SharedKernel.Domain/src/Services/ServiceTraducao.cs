/*
 * Translation service over Traducao rows. A message is matched by exact Mensagem text, and the
 * row's property named after the language (PtBr by default) supplies the translation. Traduzir for
 * a single message never throws and falls back to the input text. The list overloads rewrite each
 * item in place and use AppSettings.Language when no language is given. The TraduzirAuth variants
 * first switch this instance's Connection to the auth connection, and it stays switched for later
 * calls.
 */
using Pelnerex.SharedKernel.Domain.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Services
{
    public class ServiceTraducao : ServiceCrud<Traducao>
    {
        public ServiceTraducao(IHelperRepository helperRepository, ValidatorTraducao validator, AppSettings appSettings, ITokenProvider tokenProvider)
            : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
        }

        public async Task<IList<Traducao>> GetAll()
        {
            using var session = HelperRepository.OpenSession(Connection);
            return await session.GetQueryRepository<Traducao>().GetAll();
        }

        public async Task<IList<Traducao>> GetAll(Token token)
        {
            // Token and connection remain switched after this call, not just for the listing.
            SetConnection(token);
            return await GetAll();
        }

        public async Task<string> TraduzirAuth(Connection connectionAuth, string mensagem, string language = "PtBr")
        {
            Connection = connectionAuth;
            return await Traduzir(mensagem, language);
        }

        public async Task<string> Traduzir(string mensagem, string language = "PtBr")
        {
            // Any failure, including a matched row whose language property is null, returns the
            // untranslated message.
            try
            {
                var entity = await Get(x => x.Mensagem == mensagem);
                // For example, language "PtBr" reads the PtBr property of the matched row. When no
                // row matches, mensagem comes back unchanged.
                return entity == null ? mensagem : GetPropValue(entity, language);
            }
            catch (Exception)
            {
                return mensagem;
            }
        }

        public async Task Traduzir(List<ValidatorError> errors, string language = null)
        {
            foreach (var error in errors)
            {
                error.ErrorMessage = await Traduzir(error.ErrorMessage, string.IsNullOrWhiteSpace(language) ? AppSettings.Language : language);
            }
        }

        public async Task TraduzirAuth(List<ValidatorError> errors, string language = null)
        {
            foreach (var error in errors)
            {
                // Fetches the auth connection again for each error, and each call resets
                // Connection.
                error.ErrorMessage = await TraduzirAuth(TokenProvider.GetConnectionAuth(), error.ErrorMessage, string.IsNullOrWhiteSpace(language) ? AppSettings.Language : language);
            }
        }

        public async Task TraduzirAuth(List<MessageDto> msgs, string language = null)
        {
            foreach (var msg in msgs)
            {
                msg.Message = await TraduzirAuth(TokenProvider.GetConnectionAuth(), msg.Message, string.IsNullOrWhiteSpace(language) ? AppSettings.Language : language);
            }
        }

        public async Task Traduzir(List<MessageDto> msgs, string language = null)
        {
            foreach (var msg in msgs)
            {
                msg.Message = await Traduzir(msg.Message, string.IsNullOrWhiteSpace(language) ? AppSettings.Language : language);
            }
        }

        public async Task<List<Traducao>> GetAll(List<string> filters)
        {
            using var session = HelperRepository.OpenSession(Connection);
            var rep = session.GetRepository<Traducao>();
            var q = rep.Query.Select(x => x);

            // The filters are joined with OR as case-insensitive substring tests, so ["erro",
            // "cep"] matches any Mensagem containing "ERRO" or "Cep".
            var predicate = PredicateBuilderExtension.InitOr<Traducao>();

            foreach (var filter in filters)
            {
                predicate = predicate.Or(x => x.Mensagem.ToLower().Contains(filter.ToLower()));
            }

            q = q.Where(predicate);

            return (await rep.List(q)).ToList();
        }

        /// <summary>
        /// The ?. short-circuits the whole chain, so a language with no matching property yields
        /// null. A property whose value is null throws, and Traduzir catches that.
        /// </summary>
        private static string GetPropValue(object src, string propName) => src.GetType().GetProperty(propName)?.GetValue(src, null).ToString();
    }
}
