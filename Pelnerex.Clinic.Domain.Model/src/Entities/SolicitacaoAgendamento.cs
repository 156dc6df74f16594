/*
 * Holds one scheduling request tied to a UsuarioClinicAgenda and a Convenio. It carries the
 * beneficiary's name and contact details, the requested time, a note and an Agendado flag.
 * AgendaProfissional and Exame are both optional references.
 */
using System;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class SolicitacaoAgendamento : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public UsuarioClinicAgenda UsuarioClinicAgenda { get; set; }
        public AgendaProfissional AgendaProfissional { get; set; }
        public Exame Exame { get; set; }
        [TamanhoString(100)]
        [Obrigatorio]
        public string NomeBeneficiario { get; set; }
        [TamanhoString(20)]
        [Obrigatorio]
        public string Telefone { get; set; }
        [TamanhoString(80)]
        public string Email { get; set; }
        [Obrigatorio]
        public DateTime HorarioSolicitado { get; set; }
        [Obrigatorio]
        public Convenio Convenio { get; set; }
        [TamanhoString(100)]
        public string Observacao { get; set; }
        [Obrigatorio]
        public bool Agendado { get; set; }
        /// <summary>
        /// CaptchaResponse and TokenContrato carry no validation attributes, and nothing in this
        /// class reads them.
        /// </summary>
        public string CaptchaResponse { get; set; }
        public string TokenContrato { get; set; }

        public SolicitacaoAgendamento()
        {
        }
    }
}
