/*
 * Builds notification text from a stored TemplateAuth by choosing the most specific template for a
 * contract, then an app, then a global default, and replacing each tag key in it with its value.
 * Accents are stripped when the caller disallows them. GetMessageSms reuses GetMessage with
 * TipoNotificacao.Sms, then fits the origin and subject into a 160-character budget before putting
 * the subject in place of a variable tag.
 */
using Pelnerex.SharedKernel.Domain.Services;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{
    public class ServiceTemplateAuth : ServiceCrud<TemplateAuth>
    {
        public ServiceTemplateAuth(IHelperRepository helperRepository, ValidatorTemplateAuth validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // Links the validator back to this service instance.
            validator.Service = this;
        }

        public async Task<string> GetMessage(long contratoAuthId, long appAuthId, TipoTemplate tipoTemplate, TipoNotificacao tipoNotificacao, Dictionary<string, string> tags, bool podeAcentuacao = true)
        {
            // Tries three lookups in order, each only when the previous returned null: the
            // contract's own template, then one with no contract but the given app, then one with
            // neither contract nor app.
            var template = await Get(x => x.ContratoAuth.Id == contratoAuthId && x.TipoNotificacao == tipoNotificacao && x.TipoTemplate == tipoTemplate) ??
                await Get(x => x.ContratoAuth == null && x.AppAuth.Id == appAuthId && x.TipoNotificacao == tipoNotificacao && x.TipoTemplate == tipoTemplate) ??
                await Get(x => x.ContratoAuth == null && x.AppAuth == null && x.TipoNotificacao == tipoNotificacao && x.TipoTemplate == tipoTemplate);
            
            if (template == null)
                return null;
            string message = template.Template;
            foreach (var tag in tags)
            {
                // Replacements run one after another in the dictionary's enumeration order, so a
                // value that contains another tag's key can be replaced again by a later tag.
                message = message.Replace(tag.Key, tag.Value);
            }
            if (!podeAcentuacao)
            {
                message = message.RemoverAcentos();
            }
            return message;
        }

        public async Task<(string origem, string mensagem)> GetMessageSms(long contratoAuthId, long appAuthId, TipoTemplate tipoTemplate, Dictionary<string, string> tags, string origem, string assunto, 
            string tagVariavel, bool podeAcentuacao)
        {
            var message = await this.GetMessage(contratoAuthId, appAuthId, tipoTemplate, TipoNotificacao.Sms, tags, podeAcentuacao);
            origem = origem.Truncate(33);
            // The subject gets whatever is left of 160 characters after the origin, the
            // two-character ": " separator and the message minus the tag it replaces. For example,
            // a 10-character origin, a 100-character message and an 8-character tag leave 160 - 10
            // - 2 - 100 - 8 = 40 characters.
            int lengthAssunto = 160 - origem.Length - ": ".Length - message.Length - tagVariavel.Length;
            assunto = assunto.Truncate(lengthAssunto);
            message = message.Replace(tagVariavel, assunto);

            return (origem, message);
        }

    }
}
