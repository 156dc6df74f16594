/*
 * Represents a customer registered for authentication, with person type, identification documents,
 * names, address and an optional finance customer link. It can be created empty, with a non-null
 * address, or from a RegisterRequest, which copies the registration data and uppercases the names.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using System;
using System.ComponentModel.DataAnnotations;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class ClienteAuth : EntityBase, IAggregateRoot
    {
        public ClienteAuth()
        {
            TipoPessoa = 0;
            Endereco = new Endereco();
        }

        /// <summary>
        /// Ie is preferred over Rg when both are given; RazaoSocial and Endereco stay null when the
        /// request has none.
        /// </summary>
        public ClienteAuth(RegisterRequest register)
        {
            TipoPessoa = register.TipoPessoa;
            CnpjCpf = register.CnpjCpf;
            IeRg = (register.Ie ?? register.Rg);
            RazaoSocial = register.RazaoSocial?.ToUpper();

            // When NomeFantasia is null, the uppercased Usuario is used instead; a null Usuario
            // then throws NullReferenceException.
            NomeFantasia = register.NomeFantasia?.ToUpper() ?? register.Usuario.ToUpper() ?? RazaoSocial;
            Endereco = register.Endereco?.ToUpper();            
        }

        [Obrigatorio]
        [TamanhoString(70)]
        public  string RazaoSocial { get; set; }

        [Obrigatorio]
        [TamanhoString(70)]
        public  string NomeFantasia { get; set; }

        [Obrigatorio]
        [TamanhoString(18, MinimumLength = 11)]
        [CnpjCpf]
        public  string CnpjCpf { get; set; }

        [TamanhoString(20)]
        public  string IeRg { get; set; }

        [Obrigatorio]
        public  TipoPessoa TipoPessoa { get; set; }

        [Obrigatorio]
        public Endereco Endereco { get; set; }

        public long? FinanceClienteId { get; set; }
    }
}
