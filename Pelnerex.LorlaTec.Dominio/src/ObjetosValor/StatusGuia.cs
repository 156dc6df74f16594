/*
 * Value object that tracks a guide's request status and cancellation status, and derives from them
 * an integration status and an active flag. Setting either status runs SetAtiva, which recomputes
 * both derived values from the current pair. StatusIntegracao is written only inside this class,
 * and Ativa is overwritten on every status change. The permission flags, Color and the numeric
 * codes are read straight off these values. SetAtiva can itself assign StatusCancelamento, so a
 * single setter call may run SetAtiva twice.
 */
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;
using Fenbetec.Dominio.Extensoes;
using System;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public class StatusGuia : ObjetoValor<StatusGuia>
    {
        [Obrigatorio]
        public StatusSolicitacao StatusSolicitacao
        {
            get { return _statusSolicitacao; }
            // The field is stored before SetAtiva runs because SetAtiva reads the property back.
            set { _statusSolicitacao = value; SetStatusSolicitacao(value); }
        }

        [Obrigatorio]
        public StatusCancelamento StatusCancelamento
        {
            get { return _statusCancelamento; }
            set { _statusCancelamento = value; SetStatusCancelamento(value); }
        }

        [Obrigatorio]
        public StatusIntegracao StatusIntegracao { get; private set; }
        public bool Ativa { get; set; }

        public StatusGuia()
        {
            this.StatusIntegracao = StatusIntegracao.Nenhum;
            // Order matters here. Setting StatusSolicitacao runs SetAtiva while StatusCancelamento
            // still holds its default, and only the final NaoCancelado assignment settles the
            // state, leaving StatusIntegracao Nenhum and Ativa false.
            this.StatusSolicitacao = StatusSolicitacao.Nenhum;
            this.StatusCancelamento = StatusCancelamento.NaoCancelado;
        }

        private StatusSolicitacao _statusSolicitacao;
        private StatusCancelamento _statusCancelamento;


        private void SetStatusSolicitacao(StatusSolicitacao value)
        {
            SetAtiva();
        }

        private void SetStatusCancelamento(StatusCancelamento value)
        {
            SetAtiva();
        }

        public string StatusIntegracaoDescription { get { return EnumTools.GetDescription(this.StatusIntegracao); } }
        /// <summary>
        /// Allowed for Autorizado, AutorizadoParcialmente, Nenhum and Negado; every other
        /// integration status, including all those derived from cancellation, gives false.
        /// </summary>
        public bool PodeImprimirComprovante
        {
            get { return this.StatusIntegracao == StatusIntegracao.Autorizado || this.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente || this.StatusIntegracao == StatusIntegracao.Nenhum || this.StatusIntegracao == StatusIntegracao.Negado; }
        }
        /// <summary>
        /// Only a guide that is under analysis or denied may be rechecked.
        /// </summary>
        public bool PodeVerificarStatus
        {
            get { return this.StatusIntegracao == StatusIntegracao.EmAnalise || this.StatusIntegracao == StatusIntegracao.Negado; }
        }
        /// <summary>
        /// Cancelling and requesting an extension share the same rule: only a fully or partially
        /// authorized guide qualifies.
        /// </summary>
        public bool PodeCancelarGuia
        {
            get { return this.StatusIntegracao == StatusIntegracao.Autorizado || this.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente; }
        }
        /// <summary>
        /// Only a guide with integration status Nenhum can be sent for authorization.
        /// </summary>
        public bool PodeAutorizar
        {
            get { return this.StatusIntegracao == StatusIntegracao.Nenhum; }
        }
        /// <summary>
        /// Justification is offered while a guide is denied, under analysis or awaiting
        /// justification, or before any integration (Nenhum).
        /// </summary>
        public bool PodeJustificar
        {
            get { return this.StatusIntegracao == StatusIntegracao.Negado || this.StatusIntegracao == StatusIntegracao.EmAnalise || this.StatusIntegracao == StatusIntegracao.Nenhum || this.StatusIntegracao == StatusIntegracao.AguardandoJustificativa; }
        }
        public bool PodeSolicitarProrrogacao
        {
            get { return this.StatusIntegracao == StatusIntegracao.Autorizado || this.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente; }
        }
        /// <summary>
        /// Maps each integration status to a color name taken from the StatusColor descriptions.
        /// Every branch lower-cases it except Executado, whose description is returned as is;
        /// unlisted values get the Nenhum color.
        /// </summary>
        public string Color
        {
            get
            {
                switch (this.StatusIntegracao)
                {
                    case StatusIntegracao.Autorizado:
                        return StatusColor.Verde.GetDescription().ToLower();
                    case StatusIntegracao.Negado:
                    case StatusIntegracao.SolicitacaoCancelada:
                    case StatusIntegracao.Cancelado:
                        return StatusColor.Vermelho.GetDescription().ToLower();
                    case StatusIntegracao.EmAnalise:
                    case StatusIntegracao.AguardandoJustificativa:
                    case StatusIntegracao.AguardandoDocumentacao:
                    case StatusIntegracao.AutorizadoParcialmente:
                    case StatusIntegracao.Retorno:
                        return StatusColor.Laranja.GetDescription().ToLower();
                    case StatusIntegracao.Nenhum:
                    case StatusIntegracao.NaoCancelado:
                    case StatusIntegracao.GuiaInexistente:
                    case StatusIntegracao.EmAnaliseCancelamento:
                        return StatusColor.Nenhum.GetDescription().ToLower();
                    case StatusIntegracao.Executado:
                        return StatusColor.Azul.GetDescription();
                    default:
                        return StatusColor.Nenhum.GetDescription().ToLower();
                }
            }
        }

        /// <summary>
        /// Cancellation takes precedence over the request status: a guide that is cancelled or not
        /// found is never active. Otherwise the request status decides, and only Autorizado or
        /// AutorizadoParcialmente make the guide active.
        /// </summary>
        private void SetAtiva()
        {
            if (this.StatusCancelamento == StatusCancelamento.Cancelado || this.StatusCancelamento == StatusCancelamento.GuiaInexistente)
            {
                // A denied request keeps Negado even after cancellation; any other request status
                // is replaced by the mapped cancellation status. For example, Cancelado with
                // Autorizado gives Cancelado, while Cancelado with Negado gives Negado.
                this.StatusIntegracao = this.StatusSolicitacao == StatusSolicitacao.Negado ? ParseStatusGuia(this.StatusSolicitacao) : ParseStatusGuia(this.StatusCancelamento);
                this.Ativa = false;
            }
            else
            {
                this.StatusIntegracao = ParseStatusGuia(this.StatusSolicitacao);
                if (this.StatusSolicitacao == StatusSolicitacao.Autorizado || this.StatusSolicitacao == StatusSolicitacao.AutorizadoParcialmente)
                {
                    this.Ativa = true;
                }
                else if (this.StatusSolicitacao == StatusSolicitacao.SolicitacaoCancelada)
                {
                    // This goes through the property, not the field, so it re-enters SetAtiva.
                    // That inner call takes the cancelled branch and sets StatusIntegracao to
                    // Cancelado, replacing the SolicitacaoCancelada assigned just above. So after
                    // any setter call, a request status of SolicitacaoCancelada leaves both
                    // StatusCancelamento and StatusIntegracao at Cancelado.
                    this.StatusCancelamento = StatusCancelamento.Cancelado;
                    this.Ativa = false;
                }
                else
                {
                    this.Ativa = false;
                }
            }
        }

        /// <summary>
        /// Returns 200 only for Autorizado, and 298 for states still pending or partially
        /// authorized. Nenhum, Negado, SolicitacaoCancelada and any unlisted value give 299.
        /// </summary>
        public int RetornaStatusCodeStatusSolicitacao()
        {
            switch (this.StatusSolicitacao)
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
        /// The cancellation status yields 298 only while it is EmAnalise; every other value gives
        /// 299.
        /// </summary>
        public int RetornaStatusCodeStatusCancelamento()
        {
            switch (this.StatusCancelamento)
            {
                case StatusCancelamento.Cancelado:
                case StatusCancelamento.NaoCancelado:
                case StatusCancelamento.GuiaInexistente:
                    return 299;

                case StatusCancelamento.EmAnalise:
                    return 298;

                default:
                    return 299;
            }
        }

        /// <summary>
        /// Cancellation EmAnalise maps to EmAnaliseCancelamento so that it stays distinct from the
        /// request's EmAnalise; unknown values map to Nenhum.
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
        /// Each listed request status maps to the integration status of the same name; Nenhum and
        /// any unlisted value fall to StatusIntegracao.Nenhum.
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
