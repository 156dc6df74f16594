/*
 * Address value object, compared by field values through ValueObject, whose properties carry
 * Obrigatorio and TamanhoString limits. It can be filled from a CepDto, uppercased in place,
 * rendered as one line and tested for emptiness. Static helpers split free-text street and city
 * strings into their parts.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;

namespace Pelnerex.SharedKernel.Domain.Model.ValueObjects
{
    public class Endereco: ValueObject<Endereco>
    {
        public Endereco() { }

        /// <summary>
        /// Localidade becomes Municipio, and CodigoMunicipioIbge is left null.
        /// </summary>
        public Endereco(CepDto cepDto, string numero, string complemento)
        {
            Logradouro = cepDto.Logradouro;
            Bairro = cepDto.Bairro;
            Municipio = cepDto.Localidade;
            Uf = cepDto.Uf;
            Cep = cepDto.Cep;
            Numero = numero;
            Complemento = complemento;
        }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Logradouro { get; set; }

        [Obrigatorio]
        [TamanhoString(20)]
        public string Numero { get; set; }

        [Obrigatorio]
        [TamanhoString(70)]
        public string Bairro { get; set; }

        [Obrigatorio]
        [TamanhoString(70)]
        public string Municipio { get; set; }

        [Obrigatorio]
        [TamanhoString(2)]
        public string Uf { get; set; }

        [Obrigatorio]
        [TamanhoString(10)]
        public string Cep { get; set; }

        /// <summary>
        /// Complemento and CodigoMunicipioIbge carry only length limits, so they may stay empty.
        /// </summary>
        [TamanhoString(100)]
        public string Complemento { get; set; }

        [TamanhoString(20)]
        public string CodigoMunicipioIbge { get; set; }

        /// <summary>
        /// Changes this instance and returns it for chaining. Cep and CodigoMunicipioIbge are left
        /// as they are, and ToUpper uses the current culture.
        /// </summary>
        public Endereco ToUpper()
        {
            if (!string.IsNullOrWhiteSpace(Logradouro))
            {
                Logradouro = Logradouro.ToUpper();
            }
            if (!string.IsNullOrWhiteSpace(Numero))
            {
                Numero = Numero.ToUpper();
            }
            if (!string.IsNullOrWhiteSpace(Bairro))
            {
                Bairro = Bairro.ToUpper();
            }
            if (!string.IsNullOrWhiteSpace(Municipio))
            {
                Municipio = Municipio.ToUpper();
            }
            if (!string.IsNullOrWhiteSpace(Uf))
            {
                Uf = Uf.ToUpper();
            }
            if (!string.IsNullOrWhiteSpace(Complemento))
            {
                Complemento = Complemento.ToUpper();
            }
            return this;
        }

        public string GetEnderecoExtenso()
        {
            // Each present part adds its own separator, so with every field set the result reads
            // "Rua A, 10, Casa - Centro, Cidade - SP, 12345-678". With nothing set it stays null,
            // and a missing Logradouro leaves a leading ", ".
            string result = null;
            //Rua...
            if (!string.IsNullOrEmpty(Logradouro)) { result = Logradouro; }
            if (!string.IsNullOrEmpty(Numero)) { result += $", {Numero}"; }
            if (!string.IsNullOrEmpty(Complemento)) { result += $", {Complemento}"; }
            //Municipio
            if (!string.IsNullOrEmpty(Bairro)) { result += $" - {Bairro}"; }
            if (!string.IsNullOrEmpty(Municipio)) { result += $", {Municipio}"; }
            if (!string.IsNullOrEmpty(Uf)) { result += $" - {Uf}"; }
            if (!string.IsNullOrEmpty(Cep)) { result += $", {Cep}"; }
            return result;
        }

        public bool IsEmpty()
        {
            // Numero and Cep are not consulted, so an address holding only those counts as empty.
            return string.IsNullOrWhiteSpace(Logradouro)
                && string.IsNullOrWhiteSpace(Bairro)
                && string.IsNullOrWhiteSpace(Municipio)
                && string.IsNullOrWhiteSpace(Uf)
                && string.IsNullOrWhiteSpace(CodigoMunicipioIbge)
                && string.IsNullOrWhiteSpace(Complemento);
        }

        public static (string, string, string) GetLogradouroParts(string endereco)
        {
            string logradouro = null;
            string numero = "0";
            string complemento = null;
            // Parts are taken by position, and blank ones are skipped without shifting the rest.
            // "Rua A, 10, Apto 2, Bloco B" gives ("Rua A", "10", "Apto 2"), and "Rua A,,Casa"
            // gives ("Rua A", "0", "Casa"), since Numero defaults to "0". A null string throws.
            var enderecos = endereco.Split(",");
            for (int i = 0; i < enderecos.Length; i++)
            {
                var item = enderecos[i].Trim();
                if (string.IsNullOrWhiteSpace(item)) continue;
                switch (i)
                {
                    case 0:
                        logradouro = item;
                        break;
                    case 1:
                        numero = item;
                        break;
                    case 2:
                        complemento = item;
                        break;
                    default:
                        break;
                }
            }
            return (logradouro, numero, complemento);
        }

        public static (string, string) GetMunicipioParts(string cidade, string separator = "/")
        {
            string nomeCidade = null;
            string uf = null;
            // The same positional rule applies with a configurable separator. "Cidade / SP" gives
            // ("Cidade", "SP"), "Cidade" gives ("Cidade", null), and further parts are ignored.
            var partes = cidade.Split(separator);
            for (int i = 0; i < partes.Length; i++)
            {
                var item = partes[i].Trim();
                if (string.IsNullOrWhiteSpace(item)) continue;
                switch (i)
                {
                    case 0:
                        nomeCidade = item;
                        break;
                    case 1:
                        uf = item;
                        break;
                    default:
                        break;
                }
            }
            return (nomeCidade, uf);
        }

    }
}
