/*
 * Models a natural or legal person with names, document, phones, registrations and an address.
 * Assigning CpfCnpj runs the stored text through RemoveMask and sets TipoPessoa from the resulting
 * length. CpfCnpjWithMask then formats the stored document according to TipoPessoa.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using System;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Pessoa : EntityBase, IAggregateRoot
    {
        public Pessoa()
        {
            // Endereco starts as a new instance, so address fields can be set on a new Pessoa
            // without creating one first.
            this.Endereco = new Endereco();
        }

        [Obrigatorio, TamanhoString(100)]
        public string RazaoSocial { get; set; }

        [Obrigatorio, TamanhoString(100)]
        public string NomeFantasia { get; set; }

        private string _cpfCnpj;

        [TamanhoString(20)]
        public string CpfCnpj
        {
            get => _cpfCnpj;
            set
            {
                _cpfCnpj = value;
                SetCpfCnpj(value);
            }
        }

        [TamanhoString(20)]
        public string TelefoneFixo { get; set; }

        [TamanhoString(20)]
        public string TelefoneCelular { get; set; }

        [Obrigatorio]
        public TipoPessoa TipoPessoa { get; set; }

        [TamanhoString(20)]
        public string InscricaoEstadual { get; set; }

        [TamanhoString(20)]
        public string InscricaoMunicipal { get; set; }

        public Endereco Endereco { get; set; }

        public string CpfCnpjWithMask
        {
            get
            {
                // Null or empty is returned as is, before long.Parse is reached.
                if(string.IsNullOrEmpty(this.CpfCnpj))
                    return this.CpfCnpj;

                switch (this.TipoPessoa)
                {
                    case TipoPessoa.PessoaFisica:
                        // Parses the stored text as a number and applies a fixed mask, padding
                        // with leading zeros. For example 12345678901 gives "123.456.789-01". Text
                        // that does not parse makes long.Parse throw FormatException.
                        return String.Format("{0:000\\.000\\.000-00}", long.Parse(this.CpfCnpj));
                    default:
                        // Any TipoPessoa other than PessoaFisica uses the 14-digit mask. For
                        // example 12345678000190 gives "12.345.678/0001-90".
                        return String.Format("{0:00\\.000\\.000/0000-00}", long.Parse(this.CpfCnpj));
                }
            }
        }

        /// <summary>
        /// Null or whitespace keeps the raw value and leaves TipoPessoa untouched. Otherwise the
        /// text is replaced by its RemoveMask result.
        /// </summary>
        private void SetCpfCnpj(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return;

            _cpfCnpj = value.RemoveMask();

            // Only a length of exactly 14 selects PessoaJuridica. Every other length, such as 11,
            // selects PessoaFisica.
            TipoPessoa = _cpfCnpj.Length == 14
                ? TipoPessoa.PessoaJuridica
                : TipoPessoa.PessoaFisica;
        }
    }
}
