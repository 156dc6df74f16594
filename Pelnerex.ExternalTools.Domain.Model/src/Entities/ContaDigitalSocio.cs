/*
 * Holds one partner of a ContaDigital with name, CPF or CNPJ and birth date. Unlike
 * ContaDigital.CnpjCpf, its CnpjCpf is a plain property that updates no other field.
 */
using System;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class ContaDigitalSocio : EntityBase, IAggregateRoot
    {
        public ContaDigitalSocio() {}

        public ContaDigital ContaDigital { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Nome { get; set; }

        [Obrigatorio]
        [TamanhoString(11, 14)]
        public string CnpjCpf { get; set; }

        [Obrigatorio]
        public DateTime DataNascimento { get; set; }

    }
}
