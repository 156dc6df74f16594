using System;

namespace Pelnerex.LorlaTec.Integracao.ViewModels
{
    /// <summary>
    ///     ViewModel para resposta da verificação de elegibilidade
    /// </summary>
    public class VerificaElegibilidadeVm
    {
        /// <summary>
        ///     Número da carteira
        /// </summary>
        public string NumeroCarteira { get; set; }

        /// <summary>
        ///     Data da validade da carteira
        /// </summary>
        public DateTime? ValidadeCarteira { get; set; }

        /// <summary>
        ///     Nome do beneficiário
        /// </summary>
        public string NomeBeneficiario { get; set; }

        /// <summary>
        ///     Número do cns
        /// </summary>
        public string NumeroCns { get; set; }

        /// <summary>
        ///     Motivos de negativa de cobertura ou indicação de beneficiário cancelado
        /// </summary>
        public string MotivosNegativa { get; set; }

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
