/*
 * Derives an integration status from two inputs, a solicitation status and a cancellation status.
 * Each input's setter stores the value and then runs SetAtiva, which recomputes StatusIntegracao
 * and Ativa, so the derived state follows the latest assignment. The Pode* flags, Color and
 * StatusIntegracaoDescription read StatusIntegracao, while the two RetornaStatusCode methods read
 * the inputs directly.
 */
using System;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.Clinic.Domain.Model;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public class StatusGuia : ValueObject<StatusGuia>
    {
        /// <summary>
        /// Backing field; assign through the property so that SetAtiva runs.
        /// </summary>
        private StatusSolicitacao _statusSolicitacao;
        [Obrigatorio]
        public StatusSolicitacao StatusSolicitacao {
            get { return _statusSolicitacao; }
            set
            {
                _statusSolicitacao = value;
                // Recomputes StatusIntegracao and Ativa after every assignment, even when the
                // value is unchanged.
                SetStatusSolicitacao(value);
            }
        }

        private StatusCancelamento _statusCancelamento;
        [Obrigatorio]
        public StatusCancelamento StatusCancelamento {
            get { return _statusCancelamento; }
            set
            {
                _statusCancelamento = value;
                SetStatusCancelamento(value);
            }
        }

        [Obrigatorio]
        public StatusIntegracao StatusIntegracao { get; private set; }

        /// <summary>
        /// SetAtiva overwrites Ativa on each status assignment, so a value set here lasts only
        /// until the next one.
        /// </summary>
        public bool Ativa { get; set; }


        /// <summary>
        /// SetAtiva runs after each of the last two assignments; the final run sees NaoCancelado
        /// and Nenhum, leaving StatusIntegracao Nenhum and Ativa false.
        /// </summary>
        public StatusGuia()
        {
            // Defaults
            StatusIntegracao = StatusIntegracao.Nenhum;
            StatusSolicitacao = StatusSolicitacao.Nenhum;
            StatusCancelamento = StatusCancelamento.NaoCancelado;
        }

        public string StatusIntegracaoDescription
        {
            get
            {
                return StatusIntegracao.GetDescription();
            }
        }

        private void SetStatusSolicitacao(StatusSolicitacao value)
        {
            SetAtiva();
        }

        private void SetStatusCancelamento(StatusCancelamento value)
        {
            SetAtiva();
        }

        /// <summary>
        /// Besides the named states, default(StatusIntegracao), the enum's zero value, also permits
        /// printing.
        /// </summary>
        public bool PodeImprimirComprovante { get => StatusIntegracao == StatusIntegracao.Autorizado || StatusIntegracao == StatusIntegracao.AutorizadoParcialmente || StatusIntegracao == default(StatusIntegracao) || StatusIntegracao == StatusIntegracao.Negado; }

        public bool PodeVerificarStatus { get => StatusIntegracao == StatusIntegracao.EmAnalise || StatusIntegracao == StatusIntegracao.Negado; }

        public bool PodeCancelarGuia { get => StatusIntegracao == StatusIntegracao.Autorizado || StatusIntegracao == StatusIntegracao.AutorizadoParcialmente; }

        public bool PodeAutorizar { get => StatusIntegracao == StatusIntegracao.Nenhum; }

        /// <summary>
        /// Like PodeImprimirComprovante, this also accepts the enum's zero value.
        /// </summary>
        public bool PodeJustificar { get => StatusIntegracao == StatusIntegracao.Negado || StatusIntegracao == StatusIntegracao.EmAnalise || StatusIntegracao == default(StatusIntegracao) || StatusIntegracao == StatusIntegracao.AguardandoJustificativa; }

        public string Color
        {
            get
            {
                // Maps StatusIntegracao to a StatusColor description; unlisted values fall to the
                // Nenhum colour.
                switch (StatusIntegracao)
                {
                    case StatusIntegracao.AguardandoDocumentacao:
                    case StatusIntegracao.AguardandoJustificativa:
                    case StatusIntegracao.AutorizadoParcialmente:
                    case StatusIntegracao.EmAnalise:
                    case StatusIntegracao.Retorno:
                        return StatusColor.Laranja.GetDescription().ToLower();
                    case StatusIntegracao.Autorizado:
                        return StatusColor.Verde.GetDescription().ToLower();
                    case StatusIntegracao.Negado:
                    case StatusIntegracao.SolicitacaoCancelada:
                    case StatusIntegracao.Cancelado:
                        return StatusColor.Vermelho.GetDescription().ToLower();
                    case StatusIntegracao.Nenhum:
                    case StatusIntegracao.GuiaInexistente:
                    case StatusIntegracao.NaoCancelado:
                    case StatusIntegracao.EmAnaliseCancelamento:
                        return StatusColor.Nenhum.GetDescription().ToLower();
                    case StatusIntegracao.Executado:
                        return StatusColor.Azul.GetDescription();
                    default:
                        return StatusColor.Nenhum.GetDescription().ToLower();
                };
            }
        }

        /// <summary>
        /// Cancellation takes precedence over solicitation, and a guide is active only when it is
        /// uncancelled and its solicitation is authorised in full or in part.
        /// </summary>
        private void SetAtiva()
        {
            if (StatusCancelamento == StatusCancelamento.Cancelado || StatusCancelamento == StatusCancelamento.GuiaInexistente)
            {
                // A Negado solicitation stays Negado even when cancelled; otherwise the
                // cancellation state, Cancelado or GuiaInexistente, is shown.
                StatusIntegracao = StatusSolicitacao == StatusSolicitacao.Negado ? ParseStatusGuia(StatusSolicitacao) : ParseStatusGuia(StatusCancelamento);
                Ativa = false;
                return;
            }

            StatusIntegracao = ParseStatusGuia(StatusSolicitacao);

            if (StatusSolicitacao == StatusSolicitacao.Autorizado || StatusSolicitacao == StatusSolicitacao.AutorizadoParcialmente)
            {
                Ativa = true;
                return;
            }

            if (StatusSolicitacao == StatusSolicitacao.SolicitacaoCancelada)
            { 
                // This assignment re-enters SetAtiva through the StatusCancelamento setter, so
                // SolicitacaoCancelada ends with StatusIntegracao Cancelado rather than
                // SolicitacaoCancelada; the line below then sets Ativa false once more.
                StatusCancelamento = StatusCancelamento.Cancelado;
            }

            Ativa = false;
        }

        /// <summary>
        /// Maps the solicitation to 200 for Autorizado, 298 for pending or partial states and 299
        /// for everything else, including unlisted values.
        /// </summary>
        public int RetornaStatusCodeStatusSolicitacao()
        {
            switch (StatusSolicitacao)
            {
                case StatusSolicitacao.Autorizado:
                    return 200;
                case StatusSolicitacao.EmAnalise:
                case StatusSolicitacao.AguardandoJustificativa:
                case StatusSolicitacao.AguardandoDocumentacao:
                case StatusSolicitacao.AutorizadoParcialmente:
                    return 298;
                case StatusSolicitacao.Nenhum:
                case StatusSolicitacao.Negado:
                case StatusSolicitacao.SolicitacaoCancelada:
                    return 299;
                default:
                    return 299;
            }
        }

        /// <summary>
        /// Only EmAnalise yields 298; every other cancellation state, listed or not, yields 299.
        /// </summary>
        public int RetornaStatusCodeStatusCancelamento()
        {
            switch (StatusCancelamento)
            {
                case StatusCancelamento.Cancelado:
                case StatusCancelamento.NaoCancelado:
                    return 299;
                case StatusCancelamento.EmAnalise:
                    return 298;
            }

            return 299;
        }

        /// <summary>
        /// Translates a cancellation state into the matching StatusIntegracao; unlisted values give
        /// Nenhum.
        /// </summary>
        private static StatusIntegracao ParseStatusGuia(StatusCancelamento statusCancelamento)
        {
            switch (statusCancelamento)
            {
                case StatusCancelamento.Cancelado:
                    return StatusIntegracao.Cancelado;
                case StatusCancelamento.NaoCancelado:
                    return StatusIntegracao.NaoCancelado;
                case StatusCancelamento.GuiaInexistente:
                    return StatusIntegracao.GuiaInexistente;
                case StatusCancelamento.EmAnalise:
                    return StatusIntegracao.EmAnaliseCancelamento;
                default:
                    return StatusIntegracao.Nenhum;
            }
        }

        /// <summary>
        /// StatusSolicitacao.Nenhum and any unlisted value fall to the default branch and give
        /// StatusIntegracao.Nenhum.
        /// </summary>
        private static StatusIntegracao ParseStatusGuia(StatusSolicitacao statusSolicitacao)
        {
            switch (statusSolicitacao)
            {
                case StatusSolicitacao.Autorizado:
                    return StatusIntegracao.Autorizado;
                case StatusSolicitacao.EmAnalise:
                    return StatusIntegracao.EmAnalise;
                case StatusSolicitacao.Negado:
                    return StatusIntegracao.Negado;
                case StatusSolicitacao.AguardandoJustificativa:
                    return StatusIntegracao.AguardandoJustificativa;
                case StatusSolicitacao.AguardandoDocumentacao:
                    return StatusIntegracao.AguardandoDocumentacao;
                case StatusSolicitacao.SolicitacaoCancelada:
                    return StatusIntegracao.SolicitacaoCancelada;
                case StatusSolicitacao.AutorizadoParcialmente:
                    return StatusIntegracao.AutorizadoParcialmente;
                default:
                    return StatusIntegracao.Nenhum;
            }
        }
    }
}
