/*
 * Ties a beneficiary to an insurance plan, with an optional card number and card validity date.
 * The card number is normalised on assignment. IsCartaoVencido decides whether the card still
 * counts for ReturnConvenios, and GetPacienteMemed builds a PacienteMemed from a given
 * beneficiary's data.
 */
using System;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Memed;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class BeneficiarioConvenio : EntityBase, IAggregateRoot
    {
        public Beneficiario Beneficiario { get; set; }

        [Obrigatorio]
        public Convenio Convenio { get; set; }

        [TamanhoString(50)]
        public string NumeroCartao
        {
            get { return _numeroCartao; }
            set 
            {
                _numeroCartao = value;
                SetNumeroCartao(value);
            }
        }

        public DateTime? ValidadeCartao { get; set; }

        void SetNumeroCartao(string value)
        {
            // Null or empty numbers are stored as an empty string; anything else is stored as its
            // RemoveMask result.
            _numeroCartao = string.IsNullOrEmpty(value) ? "" : value.RemoveMask();
        }

        public PacienteMemed GetPacienteMemed(Beneficiario beneficiario)
        {
            // Throws NullReferenceException when the given beneficiary's CPF is null, empty or
            // whitespace, before any PacienteMemed is built.
            if (string.IsNullOrWhiteSpace(beneficiario.Cpf))
            {
                throw new NullReferenceException();
            }

            return new PacienteMemed(beneficiario.Cpf, beneficiario.Nome, beneficiario.NomeMae,
                                                  beneficiario.TelefoneCelular, beneficiario.Endereco, 
                                                  null, null);
        }

        public bool IsCartaoVencido()
        {
            if (!this.ValidadeCartao.HasValue)
            {
                return false;
            }

            // Only the date parts are compared, against the local clock, so a card dated today
            // still counts while one dated yesterday is expired.
            if (this.ValidadeCartao.Value.Date >= DateTime.Now.Date)
            {
                return false;
            }

            return true;
        }

        private string _numeroCartao;
    }
}
