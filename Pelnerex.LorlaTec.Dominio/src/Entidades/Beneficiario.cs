/*
 * Domain aggregate for a patient: identity and document fields, address and social data, and lists
 * of BeneficiarioConvenio and BeneficiarioContato. The constructor starts both lists empty, and
 * the Add methods append to them with a back reference and a current timestamp. Read-only
 * properties derive display text from these fields: age, the latest contact of each type, a
 * medical summary line and a one-line address. Setting Nome also recomputes NomeMetaphone, and
 * setting DataNascimento drops the time of day. The PodeEditar flags report whether name, mother's
 * name and birth date are still unset.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Extensoes;
using Newtonsoft.Json;
using Fenbetec.Dominio.Validacoes;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Beneficiario : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public Beneficiario() : base()
        {
            Convenios = new List<BeneficiarioConvenio>();
            Contatos = new List<BeneficiarioContato>();
        }

        public string Idade
        {
            get
            {
                return Fenbetec.Dominio.Extensoes.DateTimeTools.CalculaIdade(DataNascimento);
            }
        }

        public string Email
        {
            get
            {
                // When several contacts share a type, the last one in list order wins; a null list
                // or no match gives null.
                return Contatos?.LastOrDefault(x => x.TipoContato == TipoContato.Email)?.Descricao;
            }
        }

        public string TelefoneResidencial
        {
            get
            {
                return Contatos?.LastOrDefault(x => x.TipoContato == TipoContato.TelefoneResidencial)?.Descricao;
            }
        }

        public string TelefoneCelular
        {
            get
            {
                return Contatos?.LastOrDefault(x => x.TipoContato == TipoContato.TelefoneCelular)?.Descricao;
            }
        }

        public string DadosMedicos
        {
            get
            {
                // Starts from Idade and appends each present part after a comma. Cor uses its enum
                // name, while EstadoCivil and GrauEscolaridade use GetDescription. The procedência
                // part joins Municipio and UfMunicipio with a slash even when UfMunicipio is
                // blank.
                var dados = Idade;
                if (Cor.HasValue)
                    dados += ", " + Cor.ToString();
                if (EstadoCivil.HasValue)
                    dados += ", " + EstadoCivil.GetDescription();
                if (GrauEscolaridade.HasValue)
                    dados += ", " + GrauEscolaridade.GetDescription();
                if (!string.IsNullOrWhiteSpace(Naturalidade))
                    dados += ", natural de " + Naturalidade;
                if (!string.IsNullOrWhiteSpace(Municipio))
                    dados += ", procedência atual " + Municipio + "/" + UfMunicipio;
                return dados;
            }
        }

        public BeneficiarioConvenio AddConvenio(Convenio convenio, string numeroCartao, DateTime? validadeCartao = null)
        {
            // Recreates the list if it was set to null after construction; no duplicate check is
            // made, so the same Convenio can be linked more than once.
            if (Convenios == null)
                Convenios = new List<BeneficiarioConvenio>();

            var c = new BeneficiarioConvenio() { Beneficiario = this, Convenio = convenio, NumeroCartao = numeroCartao, ValidadeCartao = validadeCartao, UltimaAlteracao = DateTime.Now };
            Convenios.Add(c);
            return c;
        }

        public BeneficiarioContato AddContato(TipoContato tipoContato, string descricao, string observacao = null)
        {
            if (Contatos == null)
                Contatos = new List<BeneficiarioContato>();

            // Duplicates are found by case-insensitive Descricao across every contact type, so an
            // e-mail and a phone with equal text clash. On a duplicate nothing is added and null
            // is returned, so callers must handle null.
            var duplicado = Contatos.FirstOrDefault(x => x.Descricao.ToLower() == descricao.ToLower());

            if (duplicado != null)
                return null;

            var c = new BeneficiarioContato() { Beneficiario = this, TipoContato = tipoContato, Descricao = descricao, Observacao = observacao, UltimaAlteracao = DateTime.Now };
            Contatos.Add(c);
            return c;
        }

        public BeneficiarioConvenio RetornaBeneficiarioConvenioDaldaren()
        {
            // Picks the first linked convenio whose Convenio.Id equals the value from
            // Convenio.RetornaIdConvenioDaldaren; returns null when none matches.
            return Convenios.FirstOrDefault(x => x.Convenio.Id == Convenio.RetornaIdConvenioDaldaren());
        }

        private DateTime _dataNascimento;
        /// <summary>
        /// Keeps only the date part, dropping any time of day, so two values on the same day
        /// compare equal.
        /// </summary>
        void SetDataNascimento(DateTime value)
        {
            _dataNascimento = value.Date;
        }

        public bool PodeEditarNome
        {
            get
            {
                return string.IsNullOrWhiteSpace(Nome);
            }
        }

        public bool PodeEditarNomeMae
        {
            get
            {
                return string.IsNullOrWhiteSpace(NomeMae);
            }
        }

        public bool PodeEditarDataNascimento
        {
            get
            {
                // A default DateTime (DateTime.MinValue) means the birth date was never filled.
                return DataNascimento == default(DateTime);
            }
        }

        public string EnderecoCompleto
        {
            get
            {
                // Starts as null, and string concatenation treats null as empty, so with no
                // Logradouro and NumeroLogradouro "12" the result begins ", 12". When every field
                // is empty the result is null, not an empty string.
                string endereco = null;
                if (!string.IsNullOrEmpty(Logradouro))
                    endereco = Logradouro;
                if (!string.IsNullOrEmpty(NumeroLogradouro))
                    endereco += ", " + NumeroLogradouro;
                if (!string.IsNullOrEmpty(ComplementoEndereco))
                    endereco += ", " + ComplementoEndereco;
                if (!string.IsNullOrEmpty(Bairro))
                    endereco += " - " + Bairro;
                if (!string.IsNullOrEmpty(Municipio))
                    endereco += ", " + Municipio;
                if (!string.IsNullOrEmpty(UfMunicipio))
                    endereco += " - " + UfMunicipio;
                if (!string.IsNullOrEmpty(Cep))
                    endereco += ", " + Cep;

                return endereco;
            }
        }

        private string _nome;

        [Obrigatorio]
        [TamanhoString(100)]
        [ExibirAuditoria]
        public string Nome
        {
            get
            {
                return _nome;
            }
            set
            {
                // Each assignment refreshes NomeMetaphone through ServicoMetaphone.Fonetizar, so
                // the phonetic form never lags behind Nome; NomeMetaphone has only a private
                // setter.
                _nome = value;
                NomeMetaphone = Fenbetec.Dominio.Servicos.ServicoMetaphone.Fonetizar(_nome);
            }
        }

        public string NomeMetaphone { get; private set; }

        [Obrigatorio]
        public DateTime DataNascimento
        {
            get
            {
                return _dataNascimento;
            }
            set
            {
                // The raw value is assigned first and then overwritten by SetDataNascimento with
                // its date part.
                _dataNascimento = value;
                SetDataNascimento(value);
            }
        }
        [TamanhoString(100)]
        public string NomeMae { get; set; }
        [TamanhoString(20)]
        [Telefone]
        public string CelularNumero { get; set; }
        public Sexo? Sexo { get; set; }
        [TamanhoString(20)]
        [Unico(true)]
        public string Cpf { get; set; }
        [TamanhoString(20)]
        [NaoSerializarOData]
        public string Rg { get; set; }
        [TamanhoString(20)]
        [Unico(true)]
        public string NumeroCns { get; set; }
        [TamanhoString(10)]
        [NaoSerializarOData]
        public string Cep { get; set; }
        [TamanhoString(100)]
        [NaoSerializarOData]
        public string Municipio { get; set; }
        [TamanhoString(2)]
        [NaoSerializarOData]
        public string UfMunicipio { get; set; }
        [TamanhoString(100)]
        [NaoSerializarOData]
        public string Bairro { get; set; }
        [TamanhoString(100)]
        [NaoSerializarOData]
        public string Logradouro { get; set; }
        [TamanhoString(20)]
        [NaoSerializarOData]
        public string NumeroLogradouro { get; set; }
        [TamanhoString(255)]
        [NaoSerializarOData]
        public string ComplementoEndereco { get; set; }
        [TamanhoString(200)]
        [NaoSerializarOData]
        public string Profissao { get; set; }
        [NaoSerializarOData]
        public GrauEscolaridade? GrauEscolaridade { get; set; }
        [NaoSerializarOData]
        public Cor? Cor { get; set; }
        [TamanhoString(100)]
        [NaoSerializarOData]
        public string Naturalidade { get; set; }
        [NaoSerializarOData]
        public EstadoCivil? EstadoCivil { get; set; }
        public bool BiometriaDesabilitada { get; set; }


        [NaoSerializarOData]
        public IList<BeneficiarioConvenio> Convenios { get; set; }
        [NaoSerializarOData]
        public IList<BeneficiarioContato> Contatos { get; set; }
        [TamanhoString(100)]
        public string BiometriaPersonId { get; set; }
    }
}
