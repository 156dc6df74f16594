/*
 * Represents a clinic beneficiary, and its property setters normalise input as it arrives. Setting
 * the name also refreshes a phonetic key, and the birth date goes through SetTime(12, 0, 0). CPF,
 * CNS and both phone numbers go through RemoveMask before landing in the private backing fields.
 * Read-only members build on those stored values: age text, masked phone strings, the full
 * address, and checks that combine contact data with the opt-in flags. Plan links live in
 * Convenios, which AddConvenio extends and ReturnConvenios filters by card expiry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Beneficiario : EntityBase, IAggregateRoot
    {
        /// <summary>
        /// Both notification opt-ins start enabled, so SMS and email become possible as soon as the
        /// matching contact data is filled in.
        /// </summary>
        public Beneficiario()
        {
            NotificarSms = true;
            NotificarEmail = true;
        }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Nome
        {
            get { return _nome; }
            set 
            {
                _nome = value;
                // Every name assignment recomputes NomeMetaphone, so a value written straight into
                // NomeMetaphone is replaced on the next name change.
                NomeMetaphone = MetaphoneHelper.Fonetizar(_nome);
            }
        }

        /// <summary>
        /// Excluded from System.Text.Json serialization; its value is derived from Nome in the
        /// setter above.
        /// </summary>
        [JsonIgnore]
        public string NomeMetaphone { get; set; }

        public DateTime? DataNascimento
        {
            get { return _dataNascimento; }
            set 
            { 
                _dataNascimento = value;
                // The raw value stored just above is replaced at once by the normalised one; the
                // CPF, CNS and phone setters follow the same store-then-normalise pattern.
                SetDataNascimento(value);
            }
        }

        [TamanhoString(100)]
        public string NomeMae { get; set; }

        public Sexo? Sexo { get; set; }

        [TamanhoString(20)]
        
        public string Cpf
        {
            get { return _cpf; }
            set 
            {
                _cpf = value;
                SetCpf(value);
            }
        }

        [TamanhoString(20)]
        public string Rg { get; set; }

        [TamanhoString(20)]
        public string NumeroCns
        {
            get { return _numeroCns; }
            set 
            {
                _numeroCns = value;
                SetNumeroCns(value);
            }
        }

        public Endereco Endereco { get; set; }

        [TamanhoString(200)]
        public string Profissao { get; set; }

        public GrauEscolaridade? GrauEscolaridade { get; set; }

        public Cor? Cor { get; set; }

        [TamanhoString(100)]
        public string Naturalidade { get; set; }

        public EstadoCivil? EstadoCivil { get; set; }

        [TamanhoString(20)]
        public string TelefoneResidencial
        {
            get { return _telefoneResidencial; }
            set 
            { 
                _telefoneResidencial = value;
                SetTelefoneResidencial(value);
            }
        }

        [TamanhoString(20)]
        public string TelefoneCelular
        {
            get { return _telefoneCelular; }
            set 
            { 
                _telefoneCelular = value;
                SetTelefoneCelular(value);
            }
        }

        [TamanhoString(80)]
        public string Email { get; set; }

        [TamanhoString(100)]
        public string Religiao { get; set; }

        public IList<BeneficiarioConvenio> Convenios { get; set; } = new List<BeneficiarioConvenio>();

        public bool NotificarSms { get; set; }

        public bool NotificarEmail { get; set; }

        public string Observacao { get; set; }

        public IList<BeneficiarioRelacionamento> Relacionamentos { get; set; } = new List<BeneficiarioRelacionamento>();

        public string Idade
        {
            get
            {
                // Yields an empty string rather than null when there is no birth date; otherwise
                // the text comes from CalculaIdade.
                return DataNascimento?.CalculaIdade() ?? "";
            }
        }

        public bool IsNew 
        { 
            get 
            {
                return this.Id <= 0;
            } 
        }

        /// <summary>
        /// Wraps the plan and optional card data in a new link, appends it and returns it. The card
        /// number goes through BeneficiarioConvenio's own setter, so a null number is stored as an
        /// empty string.
        /// </summary>
        public BeneficiarioConvenio AddConvenio(Convenio convenio, string numeroCartao = null, DateTime? validadeCartao = null)
        {
            if (this.Convenios == null)
            {
                this.Convenios = new List<BeneficiarioConvenio>();
            }

            var beneficiarioConvenio = new BeneficiarioConvenio
            {
                Convenio = convenio,
                NumeroCartao = numeroCartao,
                ValidadeCartao = validadeCartao
            };

            this.Convenios.Add(beneficiarioConvenio);

            return beneficiarioConvenio;
        }

        public bool TemCelular()
        {
            return !String.IsNullOrWhiteSpace(this.TelefoneCelular);
        }

        public bool TemEmail()
        {
            return !String.IsNullOrWhiteSpace(this.Email);
        }

        void SetDataNascimento(DateTime? value)
        {
            // A null date stays null; any other date keeps its day and has its time set through
            // SetTime(12, 0, 0).
            _dataNascimento = value.HasValue ? value.Value.SetTime(12, 0, 0) : (DateTime?)null;
        }

        void SetCpf(string value)
        {
            _cpf = value.RemoveMask();
        }

        void SetNumeroCns(string value)
        {
            _numeroCns = value.RemoveMask();
        }

        void SetTelefoneResidencial(string value)
        {
            _telefoneResidencial = value.RemoveMask();
        }

        void SetTelefoneCelular(string value)
        {
            _telefoneCelular = value.RemoveMask();
        }

        public bool IsValidTelefoneCelular()
        {
            // Passes when exactly 11 digits remain, or none at all, so an empty cell phone is
            // accepted while a 10-digit one is not.
            var phoneOnlyDigits = TelefoneCelular.RemoveMask("");
            return phoneOnlyDigits.Length == 11 || phoneOnlyDigits.Length == 0;
        }

        public bool IsValidTelefoneResidencial()
        {
            var phoneOnlyDigits = TelefoneResidencial.RemoveMask("");
            // Any length up to 10 passes, including empty; an 11-digit number fails.
            return phoneOnlyDigits.Length <= 10;
        }

        public string EnderecoCompleto 
        { 
            get 
            {
                return Endereco?.GetEnderecoExtenso() ?? string.Empty;
            } 
        }

        public string TelefoneResidencialWithMask
        {
            get
            {
                if (!string.IsNullOrEmpty(TelefoneResidencial))
                {
                    // The custom format begins with a space and fills the # placeholders from the
                    // right, so 1134567890 renders as " (11) 3456-7890".
                    return $"{long.Parse(TelefoneResidencial): (##) ####-####}";
                }
                else
                {
                    return TelefoneResidencial;
                }
            }
        }

        public string TelefoneCelularWithMask
        {
            get
            {
                if (!string.IsNullOrEmpty(TelefoneCelular))
                {
                    try
                    {
                        // Five digits go before the dash, so 11987654321 renders as " (11)
                        // 98765-4321". If the value does not parse as a long, the exception is
                        // swallowed and the unformatted value below is returned.
                        return $"{long.Parse(TelefoneCelular): (##) #####-####}";
                    } 
                    catch(Exception){}
                }

                return TelefoneCelular;
            }
        }

        public bool PodeNotificarSms()
        {
            // SMS needs both a non-blank cell phone and the opt-in flag; lacking either yields
            // false.
            if (!this.TemCelular() || !this.NotificarSms)
            {
                return false;
            }

            return true;
        }

        public bool PodeNotificarEmail()
        {
            if (!this.TemEmail() || !this.NotificarEmail)
            {
                return false;
            }

            return true;
        }

        public List<Convenio> ReturnConvenios()
        {
            var convenios = new List<Convenio>();

            // Cards with a past validity date are skipped and cards without one are kept. Distinct
            // then collapses a plan reached through several cards using Convenio's equality, so
            // two cards for one plan, one of them expired, yield that plan once.
            foreach (var convenioBeneficiario in Convenios)
            {
                if (convenioBeneficiario.IsCartaoVencido())
                {
                    continue;
                }

                convenios.Add(convenioBeneficiario.Convenio);
            }

            convenios = convenios.Distinct().ToList();

            return convenios;
        }

        /// <summary>
        /// Backing fields hold the normalised values written by the setters and their Set* helpers.
        /// </summary>
        private string _nome;
        private DateTime? _dataNascimento;
        private string _cpf;
        private string _numeroCns;
        private string _telefoneResidencial;
        private string _telefoneCelular;
    }
}
