/*
 * Holds the registration and bank data of a digital account, its partners in Socios and its
 * gateway integration values. Three setters keep related fields consistent. Setting CnpjCpf picks
 * TipoPessoa from the document, setting TipoPessoa clears fields that do not apply to that kind of
 * person, and setting CodigoBanco or TipoContaCef drops the CEF-only account type unless the bank
 * code is CodigoBancoCef. Because these setters affect one another, the order in which properties
 * are assigned changes the result.
 */
using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using System;
using System.Collections.Generic;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class ContaDigital : EntityBaseToken, IAggregateRoot
    {
        private TipoPessoa _tipoPessoa;
        private string _cnpjCpf;
        private string _codigoBanco;
        private TipoContaCef? _tipoContaCef;

        /// <summary>
        /// Creates an empty Endereco and Socios list, so neither is null on a new account.
        /// </summary>
        public ContaDigital()
        {
            Endereco = new Endereco();
            Socios = new List<ContaDigitalSocio>();
        }

        public PaymentGateway PaymentGateway { get; set; }

        public StatusContaDigital Status { get; set; }

        // Dados cadastrais
        public TipoPessoa TipoPessoa
        {
            get => _tipoPessoa;
            // Switching to PessoaFisica clears EmpresaTipo, EmpresaCnae and EmpresaDataAbertura,
            // and switching to Empresa resets IsNomeSocial to false. The cleared values are not
            // restored by switching back, and any other enum value changes nothing else.
            set
            {
                _tipoPessoa = value;
                switch (TipoPessoa)
                {
                    case TipoPessoa.PessoaFisica:
                        EmpresaTipo = null;
                        EmpresaCnae = null;
                        EmpresaDataAbertura = null;
                        break;
                    case TipoPessoa.Empresa:
                        IsNomeSocial = false;
                        break;
                }
            }
        }

        [Obrigatorio]
        [TamanhoString(80)]
        public string Nome { get; set; }

        public bool IsNomeSocial { get; set; }

        [TamanhoString(50)]
        public string EmpresaTipo { get; set; }

        [TamanhoString(7)]
        public string EmpresaCnae { get; set; }

        public DateTime? EmpresaDataAbertura { get; set; }

        [Obrigatorio]
        [TamanhoString(11, 14)]
        public string CnpjCpf
        {
            get => _cnpjCpf;
            // Tries CNPJ first, then CPF, and assigns TipoPessoa through its setter, so the
            // clearing rules above apply too. A value that passes neither check keeps the previous
            // TipoPessoa. For example, a value accepted by IsValidCpf sets PessoaFisica and clears
            // EmpresaCnae.
            set
            {
                _cnpjCpf = value;
                if (_cnpjCpf.IsValidCnpj())
                    TipoPessoa = TipoPessoa.Empresa;
                else if (_cnpjCpf.IsValidCpf())
                    TipoPessoa = TipoPessoa.PessoaFisica;
            }
        }

        [Obrigatorio]
        [Email]
        public string Email { get; set; }

        [Obrigatorio]
        [TamanhoString(16)]
        public string Telefone { get; set; }

        [Obrigatorio]
        public string AreaNegocio { get; set; }

        [TamanhoString(100)]
        [Obrigatorio]
        public string LinhaNegocio { get; set; }

        [Obrigatorio]
        public decimal ReceitaMensal { get; set; }

        public bool PessoaPoliticamenteExposta { get; set; }

        [Obrigatorio]
        public Endereco Endereco { get; set; }

        // Dados bancários
        [Obrigatorio]
        public TipoContaBancaria TipoContaBancaria { get; set; }

        [Obrigatorio]
        [TamanhoString(5)]
        public string CodigoBanco
        {
            get => _codigoBanco;
            // Any code other than CodigoBancoCef clears TipoContaCef; setting the CEF code keeps
            // whatever TipoContaCef already held.
            set
            {
                _codigoBanco = value;
                if (_codigoBanco != CodigoBancoCef)
                    TipoContaCef = null;
            }
        }

        public static string CodigoBancoCef => "104";

        [Obrigatorio]
        [TamanhoString(10)]
        public string NumeroAgencia { get; set; }

        [Obrigatorio]
        [TamanhoString(20)]
        public string NumeroConta { get; set; }

        // Campo somente para CEF
        public TipoContaCef? TipoContaCef
        {
            get => _tipoContaCef;
            // The value survives only when CodigoBanco already equals CodigoBancoCef, so
            // CodigoBanco must be assigned first. For example, setting TipoContaCef while
            // CodigoBanco is still null discards it, and setting CodigoBanco to "104" afterwards
            // leaves TipoContaCef null.
            set
            {
                _tipoContaCef = value;

                if (CodigoBanco != CodigoBancoCef)
                    _tipoContaCef = null;
            }
        }

        [Obrigatorio]
        public string TitularNome { get; set; }

        [Obrigatorio]
        [TamanhoString(11)]
        public string TitularCpf { get; set; }

        [Obrigatorio]
        public DateTime TitularDataNascimento { get; set; }

        [Obrigatorio]
        public string TitularNomeMae { get; set; }

        [TamanhoString(500)]
        public string IdGateway { get; set; }

        // Integração dos valores na plataforma
        [TamanhoString(500)]
        public string ResourceToken { get; set; }

        [TamanhoString(5000)]
        public string PublicKey { get; set; }

        public IList<ContaDigitalSocio> Socios { get; set; }
    }
}
