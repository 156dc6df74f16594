/*
 * Holds the configuration record of one application: its name, secret, database template, assembly
 * name, support e-mail, captcha and SMTP settings, and optional links to finance records. New
 * instances always start with non-null captcha and SMTP settings. The four finance ids treat zero
 * as no link. Static helpers build SMS callback addresses from an application name and choose a
 * theme name from an application id, without needing an instance.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class AppAuth : EntityBase, IAggregateRoot
    {
        /// <summary>
        /// Both settings objects are created here so callers can set their members on a new
        /// instance without null checks.
        /// </summary>
        public AppAuth()
        {
            Captcha = new CaptchaSettings();
            Smtp = new SmtpSettings();
        }

        /// <summary>
        /// Backing field for FinanceContratoAuthId; the other three finance fields follow the same
        /// pattern.
        /// </summary>
        private long? _financeContratoAuthId;

        private long? _financeTipoLancamentoId;

        private long? _financeContaBancariaId;

        private long? _financeIndiceReajusteId;

        public TipoApp? TipoApp { get; set; }

        [Obrigatorio]
        [TamanhoString(70)]
        public  string Nome { get; set; }

        [TamanhoString(500)]
        public string Secret { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public  string TemplateDb { get; set; }

        [Obrigatorio]
        [TamanhoString(200)]
        public string UrlApp { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string AppDomainAssembly { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string EmailSuporte { get; set; }

        public CaptchaSettings Captcha { get; set; }

        public SmtpSettings Smtp { get; set; }


        public long? FinanceContratoAuthId
        {
            get => _financeContratoAuthId;
            // A zero id is stored as null, so setting 0 reads back as null while setting 5 reads
            // back as 5; the three properties below apply the same rule.
            set => _financeContratoAuthId = value == 0 ? null : value;
        }

        public long? FinanceTipoLancamentoId
        {
            get => _financeTipoLancamentoId;
            set => _financeTipoLancamentoId = value == 0 ? null : value;
        }

        public long? FinanceContaBancariaId
        {
            get => _financeContaBancariaId;
            set => _financeContaBancariaId = value == 0 ? null : value;
        }

        public long? FinanceIndiceReajusteId
        {
            get => _financeIndiceReajusteId;
            set => _financeIndiceReajusteId = value == 0 ? null : value;
        }

        /// <summary>
        /// The login text is the fixed prefix "API " plus Nome, so Nome "Loja" gives "API Loja".
        /// </summary>
        public string GetLogin() => $"API {Nome}";

        /// <summary>
        /// Passes this application's Id and the value 60 to the Token constructor.
        /// </summary>
        public Token GetNewToken() => new(Id, 60);

        public static string GetUriSmsStatus(string appAuthNome, long id, int status, string shortcode, DateTime? dataEnvio)
        {
            var url =GetUrlSms(appAuthNome);

            // The date uses the round-trip "O" format; a null dataEnvio is formatted as empty
            // text, so the address then ends with "dataEnvio/".
            return string.Format("{0}/api/sms/{1}/status/{2}/shortcode/{3}/dataEnvio/{4:O}", url, id, status, shortcode, dataEnvio);
        }

        /// <summary>
        /// Uses the same base address as GetUriSmsStatus; resposta is inserted as given, with no
        /// escaping.
        /// </summary>
        public static string GetUriSmsResposta(string appAuthNome, in long id, string resposta, DateTime? dataEnvio)
        {
            var url = GetUrlSms(appAuthNome);

            return string.Format("{0}/api/sms/{1}/resposta/{2}/dataEnvio/{3:O}", url, id, resposta, dataEnvio);
        }

        private static string GetUrlSms(string appAuthNome)
        {
            var url = string.Empty;

            // Chooses among four fixed base addresses by whether the lowercased name contains each
            // of two marker substrings; a null name throws NullReferenceException at ToLower.
            if (appAuthNome.ToLower().Contains("rallelin"))
                url += appAuthNome.ToLower().Contains("alfa") ? "https://partner-alfa.tools.example" : "url producao" ;            
            else
                url += appAuthNome.ToLower().Contains("alfa") ? "https://alfa.tools.example" : "https://tools.example";
            
            return url;
        }

        public static string GetTheme(long appAuthId)
        {
            // Only id 106 gets the alternate theme; every other id, including 0, gets "default".
            if (appAuthId == 106)            
                return "daldaren";
            
            return "default";
        }
    }
}
