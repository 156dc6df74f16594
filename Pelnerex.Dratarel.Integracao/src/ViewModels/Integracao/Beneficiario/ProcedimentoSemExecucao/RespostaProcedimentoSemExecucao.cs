/*
 * Maps a request for guias by card number and the response listing authorised services. The
 * response nests autorizacaoServicos, then one autorizacaoServico per guia, each with
 * authorisation data, the requesting contractor, the authorised procedures with quantities, and
 * beneficiary data. Dates stay as text and are converted only on demand by the DadosAutorizacao
 * helpers, so a bad date does not break deserialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.ProcedimentoSemExecucao
{
    /// <summary>
    /// The root element is SolicitacaoGuias rather than the class name, so the request serializes
    /// under that name.
    /// </summary>
    [XmlRoot(ElementName = "SolicitacaoGuias", Namespace = "http://operadora.example/integracao/schemas")]
    public class SolicitacaoProcedimentoSemExecucao
    {
        public Cabecalho Cabecalho { get; set; }
        public string NumeroCartao { get; set; }
    }

    /// <summary>
    /// XmlSerializer matches element names case-sensitively, so the lower-case autorizacaoServicos
    /// must match the reply exactly, or the property stays null.
    /// </summary>
    [XmlRoot(ElementName = "RespostaGuias", Namespace = "http://operadora.example/integracao/schemas")]
    public class RespostaProcedimentoSemExecucao
    {
        [XmlElement(ElementName = "Cabecalho")]
        public Cabecalho Cabecalho { get; set; }
        [XmlElement(ElementName = "autorizacaoServicos")]
        public AutorizacaoServicos AutorizacaoServicos { get; set; }
    }

    /// <summary>
    /// This XmlRoot applies only when the type is serialized on its own; nested inside
    /// AutorizacaoServico, the element name comes from the property's XmlElement.
    /// </summary>
    [XmlRoot(ElementName = "dadosAutorizacao")]
    public class DadosAutorizacao
    {
        [XmlElement(ElementName = "numeroGuiaOperadora")]
        public string NumeroGuiaOperadora { get; set; }
        [XmlElement(ElementName = "dataAutorizacao")]
        public string DataAutorizacao { get; set; }
        [XmlElement(ElementName = "dataValidadeSenha")]
        public string DataValidadeSenha { get; set; }
        [XmlElement(ElementName = "GuiaOrigemOperadora")]
        public string GuiaOrigemOperadora { get; set; }

        /// <summary>
        /// TryParse uses the current culture, so day-first text parses only under a day-first
        /// culture; null or unparsable text yields null instead of throwing.
        /// </summary>
        public DateTime? RetornaDataAutorizacao()
        {
            return DateTime.TryParse(DataAutorizacao, out DateTime data) ? data : (DateTime?)null;
        }

        /// <summary>
        /// Works like RetornaDataAutorizacao: a missing or malformed expiry date gives null.
        /// </summary>
        public DateTime? RetornaDataValidadeSenha()
        {
            return DateTime.TryParse(DataValidadeSenha, out DateTime data) ? data : (DateTime?)null;
        }
    }

    [XmlRoot(ElementName = "contratadoSolicitante")]
    public class ContratadoSolicitante
    {
        [XmlElement(ElementName = "codigoPrestadorNaOperadora")]
        public string CodigoPrestadorNaOperadora { get; set; }
        [XmlElement(ElementName = "nomeContratado")]
        public string NomeContratado { get; set; }
        [XmlElement(ElementName = "cnesContratado")]
        public string CnesContratado { get; set; }
        /// <summary>
        /// Declared as int, so the cbos element must hold a whole number; any other text makes
        /// deserialization of the whole response fail.
        /// </summary>
        [XmlElement(ElementName = "cbos")]
        public int CboProfissionalSolicitante { get; set; }
    }

    [XmlRoot(ElementName = "procedimento")]
    public class Procedimento
    {
        [XmlElement(ElementName = "codigoTabela")]
        public int CodigoTabela { get; set; }
        [XmlElement(ElementName = "codigoProcedimento")]
        public string CodigoProcedimento { get; set; }
        [XmlElement(ElementName = "descricaoProcedimento")]
        public string DescricaoProcedimento { get; set; }
    }

    [XmlRoot(ElementName = "servicoAutorizado")]
    public class ServicoAutorizado
    {
        [XmlElement(ElementName = "procedimento")]
        public Procedimento Procedimento { get; set; }
        /// <summary>
        /// XML decimal parsing is culture-invariant, so the quantity must use a dot separator, as
        /// in 1.5.
        /// </summary>
        [XmlElement(ElementName = "quantidadeAutorizada")]
        public decimal QuantidadeAutorizada { get; set; }
    }

    [XmlRoot(ElementName = "servicosAutorizados")]
    public class ServicosAutorizados
    {
        /// <summary>
        /// XmlElement on a list flattens it: each servicoAutorizado sits directly under
        /// servicosAutorizados with no extra wrapper.
        /// </summary>
        [XmlElement(ElementName = "servicoAutorizado")]
        public List<ServicoAutorizado> ServicoAutorizado { get; set; }
    }

    [XmlRoot(ElementName = "autorizacaoServico")]
    public class AutorizacaoServico
    {
        [XmlElement(ElementName = "dadosAutorizacao")]
        public DadosAutorizacao DadosAutorizacao { get; set; }
        [XmlElement(ElementName = "contratadoSolicitante")]
        public ContratadoSolicitante ContratadoSolicitante { get; set; }
        [XmlElement(ElementName = "servicosAutorizados")]
        public ServicosAutorizados ServicosAutorizados { get; set; }
        /// <summary>
        /// These three ints have no XmlElement attribute, so they bind to elements spelled exactly
        /// as the property names; an absent element leaves the value 0.
        /// </summary>
        public int CaraterAtendimento { get; set; }
        public int IndicacaoAcidente { get; set; }
        public int TipoAtendimento { get; set; }
        [XmlElement(ElementName = "dadosBeneficiario")]
        public DadosBeneficiarioAutorizacaoServico DadosBeneficiario { get; set; }
    }

    [XmlRoot(ElementName = "autorizacaoServicos")]
    public class AutorizacaoServicos
    {
        /// <summary>
        /// Flattened like ServicoAutorizado, with one entry per autorizacaoServico child in
        /// document order.
        /// </summary>
        [XmlElement(ElementName = "autorizacaoServico")]
        public List<AutorizacaoServico> AutorizacaoServico { get; set; }
    }

    [XmlRoot(ElementName = "dadosBeneficiario")]
    public class DadosBeneficiarioAutorizacaoServico
    {
        [XmlElement(ElementName = "numeroCarteira")]
        public string NumeroCarteira { get; set; }
        [XmlElement(ElementName = "atendimentoRN")]
        public string AtendimentoRN { get; set; }
        [XmlElement(ElementName = "nomeBeneficiario")]
        public string NomeBeneficiario { get; set; }
        [XmlElement(ElementName = "cboProfissionalSolicitante")]
        public string numeroCNS { get; set; }

        /// <summary>
        /// Returns true when the flag is "S" in any case; throws when AtendimentoRN is
        /// missing.
        /// </summary>
        public bool RetornaAtendimentoRN() => AtendimentoRN.ToUpper() == "S";
    }
}
