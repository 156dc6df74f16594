/*
 * Agenda entity, an aggregate root, for a scheduled slot of a UsuarioMed, with a TipoAgenda, start
 * and end times and optional links to a Beneficiario, exam, Convenio and attendance ids. Titulo
 * builds a display label from these properties. Required fields and length limits come from the
 * attributes.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Agenda : EntidadeBase, IAggregateRoot
    {
        public Agenda()
        {
            // New entries start as timed slots, so Titulo begins with the hour range.
            DiaInteiro = false;
        }

        /// <summary>
        /// This label is computed on each read and is never stored. All-day entries show only
        /// Descricao. Other entries start with the times in 24-hour form, e.g. "09:00 - 09:30".
        /// </summary>
        public string Titulo
        {
            get
            {
                if (DiaInteiro)
                {
                    // Descricao is returned as it is, so the label can be null or empty when no
                    // Descricao was set.
                    return Descricao;
                }

                string hora = Inicio.ToString("HH:mm") + " - " + Fim.ToString("HH:mm");
                // A consultation with a Beneficiario shows the hour range and then Nome. Otherwise
                // a non-blank Descricao is used, and failing both, the enum name of TipoAgenda.
                if (TipoAgenda == TipoAgenda.Consulta && Beneficiario != null)
                {
                    return hora + " " + Beneficiario.Nome;
                }
                if (!string.IsNullOrWhiteSpace(Descricao))
                {
                    return hora + " " + Descricao;
                }

                return hora + " " + TipoAgenda.ToString();
            }
        }

        [Obrigatorio]
        public UsuarioMed UsuarioMed { get; set; }

        [Obrigatorio]
        public TipoAgenda TipoAgenda { get; set; }

        [Obrigatorio]
        public DateTime Inicio { get; set; }

        [Obrigatorio]
        public DateTime Fim { get; set; }

        public bool DiaInteiro { get; set; }

        [TamanhoString(250), ExibirAuditoria]
        public string Descricao { get; set; }

        public Beneficiario Beneficiario { get; set; }

        public long? AtendimentoId { get; set; }

        public Exame Exame { get; set; }

        [TamanhoString(100)]
        public string Observacao { get; set; }

        public Convenio Convenio { get; set; }

        public UsuarioMedAgenda UsuarioMedAgenda { get; set; }

        public StatusAgendamento? StatusAgendamento { get; set; }

        public long? AtendimentoClinicaId { get; set; }

        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }

        public bool PrimeiroAtendimento { get; set; }

        public DateTime? UltimoAtendimento { get; set; }

        public bool Retorno { get; set; }
    }
}
