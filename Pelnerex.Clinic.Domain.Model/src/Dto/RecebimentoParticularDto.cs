/*
 * Form model for recording a private payment, either blank for a new entry, tied to an
 * appointment, or filled from an existing financial movement; the properties marked Obrigatorio
 * are the required ones.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class RecebimentoParticularDto
    {
        public RecebimentoParticularDto()
        {
        }

        /// <summary>
        /// A null atendimentoId leaves the payment unlinked to any appointment.
        /// </summary>
        public RecebimentoParticularDto(long? atendimentoId)
        {
            AtendimentoId = atendimentoId;
        }

        /// <summary>
        /// Copies the movement's fields and flattens Responsavel into its trade name and CPF/CNPJ;
        /// the Responsavel property itself stays null here. The movement and its Responsavel must
        /// both be non-null, or this constructor throws NullReferenceException.
        /// </summary>
        public RecebimentoParticularDto(MovimentacaoFinanceira movimentacaoFinanceira)
        {
            Id = movimentacaoFinanceira.Id;
            Conta = movimentacaoFinanceira.Conta;
            ResponsavelNomeFantasia = movimentacaoFinanceira.Responsavel.NomeFantasia;
            ResponsavelCpfCnpj = movimentacaoFinanceira.Responsavel.CpfCnpj;
            FormaPagamento = movimentacaoFinanceira.FormaPagamento;
            ValorFinal = movimentacaoFinanceira.ValorFinal;
            AtendimentoId = movimentacaoFinanceira.AtendimentoId;
        }

        public long Id { get; set; }

        [Obrigatorio]
        public Conta Conta { get; set; }

        /// <summary>
        /// Not marked Obrigatorio; only the flattened name below is required.
        /// </summary>
        public Pessoa Responsavel { get; set; }

        [Obrigatorio]
        public string ResponsavelNomeFantasia { get; set; }

        public string ResponsavelCpfCnpj { get; set; }

        [Obrigatorio]
        public FormaPagamento FormaPagamento { get; set; }

        [Obrigatorio]
        public decimal ValorFinal { get; set; }

        public long? AtendimentoId { get; set; }
    }
}
