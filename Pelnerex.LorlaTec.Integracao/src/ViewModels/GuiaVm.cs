using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.LorlaTec.Integracao.ViewModels
{
    /// <summary>
    ///     View Model de Guia
    /// </summary>
    public abstract class GuiaVm
    {
        /// <summary>
        ///     Construtor
        /// </summary>
        protected GuiaVm()
        {
            // Every new form starts as under analysis and not cancelled, so a response that never
            // sets them still reads as pending.
            StatusSolicitacao = StatusSolicitacao.EmAnalise;
            StatusCancelamento = StatusCancelamento.NaoCancelado;
            // Created here so StatusGlosa is never null on a fresh instance.
            StatusGlosa = new StatusGlosa();
        // Operator form number, dates and protocol stay null until the insurer returns them; null
        // means not yet known, not a default value. XmlEnvio and XmlRetorno are not set, so they
        // also start null.
        NumeroGuiaOperadora = null;
        DataAutorizacao = null;
        DataValidade = null;
        NumeroProtocolo = null;
        }


        /// <summary>
        ///     Status da Solicitação
        /// </summary>
        public StatusSolicitacao StatusSolicitacao { get; set; }

        /// <summary>
        ///     Status da glosa associado a solicitação
        /// </summary>
        public StatusGlosa StatusGlosa { get; set; }

        /// <summary>
        ///     Número da guia na operadora
        /// </summary>
        public string NumeroGuiaOperadora { get; set; }

        /// <summary>
        ///     Data da Autorização da Solicitação
        /// </summary>
        public DateTime? DataAutorizacao { get; set; }

        /// <summary>
        ///     Data da Validade da Solicitação
        /// </summary>
        public DateTime? DataValidade { get; set; }

        /// <summary>
        ///     Status da cancelamento
        /// </summary>
        public StatusCancelamento StatusCancelamento { get; set; }

        /// <summary>
        ///     Número do protocolo
        /// </summary>
        public string NumeroProtocolo { get; set; }

        /// <summary>
        ///     Xml de envio
        /// </summary>
        public string XmlEnvio { get; set; }

        /// <summary>
        ///     Xml de retorno
        /// </summary>
        public string XmlRetorno { get; set; }
    }
}
