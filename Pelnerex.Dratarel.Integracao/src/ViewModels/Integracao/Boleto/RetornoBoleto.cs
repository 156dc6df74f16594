/*
 * Models the boleto reply, split into issuer, payer and boleto data plus any number of printed
 * messages. DadosBoleto keeps amounts and dates as text, rewrites date separators on each read,
 * and builds the typeable line from five blocks. PodeRecalculaVencimento reads the recalculation
 * flag that comes with QuantidadeDias.
 */
using System;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto
{
    public class Boleto
    {
        public DadosCedente DadosCedente { get; set; }
        public DadosSacado DadosSacado { get; set; }
        public DadosBoleto DadosBoleto { get; set; }

        /// <summary>
        /// Flattened: each MensagensBoleto element sits directly under Boleto and becomes one
        /// entry.
        /// </summary>
        [XmlElement("MensagensBoleto")]
        public MensagensBoleto[] MensagensBoleto { get; set; }
    }

    public class DadosCedente
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
        public string Telefone { get; set; }
        public string Site { get; set; }
    }

    public class DadosSacado
    {
        public string NumeroCartao { get; set; }
        public string Nome { get; set; }
        public string CPFCNPJ { get; set; }
        public string NumeroRegistro { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }

        public string CVT { get; set; }
    }

    public class DadosBoleto
    {
        /// <summary>
        /// Raw date text as received; the setters store it unchanged, so conversion happens only on
        /// read.
        /// </summary>
        private string dataVencimentoOriginal;
        private string dataVencimento;
        private string dataDocumento;
        private string dataProcessamento;

        public string CodigoFebraban { get; set; }
        public string Agencia { get; set; }
        public string CodigoCedente { get; set; }
        public string LocalPagamento { get; set; }
        /// <summary>
        /// These date getters swap every hyphen for a slash and return null when
        /// the element was missing, since the backing field stays null.
        /// </summary>
        public string DataVencimentoOriginal { get => dataVencimentoOriginal?.Replace("-", "/"); set => dataVencimentoOriginal = value; }
        public string DataVencimento { get => dataVencimento?.Replace("-", "/"); set => dataVencimento = value; }
        public string DataDocumento { get => dataDocumento?.Replace("-", "/"); set => dataDocumento = value; }
        public string NumeroDocumento { get; set; }
        public string EspecieDocumento { get; set; }
        public string Aceite { get; set; }
        public string DataProcessamento { get => dataProcessamento?.Replace("-", "/"); set => dataProcessamento = value; }
        public string NossoNumero { get; set; }
        public string Carteira { get; set; }
        public string ValorDocumento { get; set; }
        public string Desconto { get; set; }
        public string OutraDeducao { get; set; }
        public string Multa { get; set; }
        public string Acrescimo { get; set; }
        public string ValorCobrado { get; set; }
        public string CodigoBarras { get; set; }
        public string Bloco1 { get; set; }
        public string Bloco2 { get; set; }
        public string Bloco3 { get; set; }
        public string Bloco4 { get; set; }
        public string Bloco5 { get; set; }

        public string RecalculaVencimento { get; set; }
        public string QuantidadeDias { get; set; }
        /// <summary>
        /// Returns true for "sim" in any case, such as "SIM", or exactly "1", and false for "0" or
        /// "". A missing element leaves the field null, so ToLower throws.
        /// </summary>
        public bool PodeRecalculaVencimento() =>
            RecalculaVencimento.ToLower() == "sim" || RecalculaVencimento == "1";

        /// <summary>
        /// Joins the five blocks with single spaces, so blocks 1 to 5 give "1 2 3 4 5"; a null
        /// block becomes an empty segment between two spaces. It has no setter, so it is never
        /// serialized.
        /// </summary>
        public string LinhaDigitavel
        {
            get
            {
                return Bloco1 + " " + Bloco2 + " " + Bloco3 + " " + Bloco4 + " " + Bloco5;
            }
        }
    }

    public class MensagensBoleto
    {
        public string LocalBoleto { get; set; }
        public string Mensagem { get; set; }
    }
}
