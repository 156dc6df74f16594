// Tipos do leiaute GINFES v03 (tipos_v03.xsd, cabecalho_v03.xsd e os serviços de envio, consulta e
// cancelamento de lote), com só os membros que ServicoNFsGinfesV301 monta e lê.
using System;
using System.Xml.Serialization;

namespace Pelnerex.NFSe.Dominio.Entidades.Ginfes.NFSeGinfesV301
{
    /// <summary>
    /// XmlType and XmlRoot need compile-time values, so the namespaces are shared here as
    /// constants. Each request and response root has its own namespace, and the shared complex
    /// types all use Tipos.
    /// </summary>
    internal static class NamespaceGinfes
    {
        internal const string Tipos = "http://www.ginfes.com.br/tipos_v03.xsd";
        internal const string Cabecalho = "http://www.ginfes.com.br/cabecalho_v03.xsd";
        internal const string EnviarLoteRpsEnvio = "http://www.ginfes.com.br/servico_enviar_lote_rps_envio_v03.xsd";
        internal const string EnviarLoteRpsResposta = "http://www.ginfes.com.br/servico_enviar_lote_rps_resposta_v03.xsd";
        internal const string ConsultarSituacaoLoteRpsEnvio = "http://www.ginfes.com.br/servico_consultar_situacao_lote_rps_envio_v03.xsd";
        internal const string ConsultarSituacaoLoteRpsResposta = "http://www.ginfes.com.br/servico_consultar_situacao_lote_rps_resposta_v03.xsd";
        internal const string ConsultarLoteRpsEnvio = "http://www.ginfes.com.br/servico_consultar_lote_rps_envio_v03.xsd";
        internal const string ConsultarLoteRpsResposta = "http://www.ginfes.com.br/servico_consultar_lote_rps_resposta_v03.xsd";
        internal const string CancelarNfseEnvio = "http://www.ginfes.com.br/servico_cancelar_nfse_envio_v03.xsd";
        internal const string CancelarNfseResposta = "http://www.ginfes.com.br/servico_cancelar_nfse_resposta_v03.xsd";
    }

    /// <summary>
    /// It has its own XmlRoot in the Cabecalho namespace, so it serializes as a standalone document
    /// and not as a child of any message root below.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.Cabecalho)]
    [XmlRoot(Namespace = NamespaceGinfes.Cabecalho)]
    public class cabecalho
    {
        /// <summary>
        /// Namespace "" puts versaoDados in no namespace, so it is written unqualified even though
        /// its parent element is in the Cabecalho namespace.
        /// </summary>
        [XmlElement(Namespace = "")]
        public string versaoDados { get; set; }

        /// <summary>
        /// versao goes on the root as an attribute, not as a child element; a null value omits it.
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.EnviarLoteRpsEnvio)]
    [XmlRoot(Namespace = NamespaceGinfes.EnviarLoteRpsEnvio)]
    public class EnviarLoteRpsEnvio
    {
        /// <summary>
        /// LoteRps is qualified with this root's namespace, because a member element takes its
        /// declaring type's namespace. Its children take the Tipos namespace from tcLoteRps.
        /// </summary>
        public tcLoteRps LoteRps { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.EnviarLoteRpsResposta)]
    [XmlRoot(Namespace = NamespaceGinfes.EnviarLoteRpsResposta)]
    public class EnviarLoteRpsResposta
    {
        /// <summary>
        /// Items holds the response's choice elements in document order. NumeroLote and Protocolo
        /// both map to string, so only ItemsElementName tells them apart. A reply with NumeroLote,
        /// DataRecebimento and Protocolo reads as Items string, DateTime, string, with those three
        /// names at indexes 0 to 2.
        /// </summary>
        [XmlElement("DataRecebimento", typeof(DateTime))]
        [XmlElement("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        [XmlElement("NumeroLote", typeof(string), DataType = "nonNegativeInteger")]
        [XmlElement("Protocolo", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// XmlIgnore keeps this array out of the XML; the serializer fills and reads it only
        /// through XmlChoiceIdentifier. When serializing, every Items entry needs a name at the
        /// same index.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType[] ItemsElementName { get; set; }
    }

    /// <summary>
    /// The serializer matches these member names to the element names listed on Items, so renaming
    /// one breaks that mapping. The enum's namespace equals the response's, so plain names match
    /// without a namespace prefix.
    /// </summary>
    [XmlType(IncludeInSchema = false, Namespace = NamespaceGinfes.EnviarLoteRpsResposta)]
    public enum ItemsChoiceType
    {
        DataRecebimento,
        ListaMensagemRetorno,
        NumeroLote,
        Protocolo
    }

    /// <summary>
    /// The choice members of EnviarLoteRpsResposta, ConsultarSituacaoLoteRpsResposta,
    /// ConsultarLoteRpsResposta and CancelarNfseResposta all share this class. Its XmlRoot applies
    /// only when it is serialized on its own.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.Tipos)]
    [XmlRoot(Namespace = NamespaceGinfes.Tipos)]
    public class ListaMensagemRetorno
    {
        /// <summary>
        /// XmlElement on an array writes each message as a repeated MensagemRetorno element
        /// directly inside the list, with no extra wrapper.
        /// </summary>
        [XmlElement("MensagemRetorno")]
        public tcMensagemRetorno[] MensagemRetorno { get; set; }
    }

    /// <summary>
    /// Plain strings, so an absent Codigo, Mensagem or Correcao leaves the property null rather
    /// than failing the read.
    /// </summary>
    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcMensagemRetorno
    {
        public string Codigo { get; set; }
        public string Mensagem { get; set; }
        public string Correcao { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcLoteRps
    {
        /// <summary>
        /// Nothing ties QuantidadeRps to the length of ListaRps; the caller sets both, and the int
        /// is always written, 0 included.
        /// </summary>
        public string NumeroLote { get; set; }
        public string Cnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int QuantidadeRps { get; set; }

        /// <summary>
        /// XmlArrayItem writes a ListaRps wrapper with one Rps child per entry. IsNullable = false
        /// leaves a null entry out rather than writing it as nil.
        /// </summary>
        [XmlArrayItem("Rps", IsNullable = false)]
        public tcRps[] ListaRps { get; set; }

        /// <summary>
        /// Written as an attribute of LoteRps; a null Id omits it.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcRps
    {
        public tcInfRps InfRps { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcInfRps
    {
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        /// <summary>
        /// DataEmissao is written in xsd:dateTime form, and its Kind decides the suffix:
        /// Unspecified writes no offset, Utc writes Z, and Local writes the machine's offset.
        /// </summary>
        public DateTime DataEmissao { get; set; }
        /// <summary>
        /// The sbyte codes have no Specified flag, so each is always written, 0 included.
        /// </summary>
        public sbyte NaturezaOperacao { get; set; }
        public sbyte RegimeEspecialTributacao { get; set; }

        /// <summary>
        /// When this flag is false, RegimeEspecialTributacao is left out even if a value is set;
        /// when it is true, 0 is written as 0.
        /// </summary>
        [XmlIgnore]
        public bool RegimeEspecialTributacaoSpecified { get; set; }

        public sbyte OptanteSimplesNacional { get; set; }
        public sbyte IncentivadorCultural { get; set; }
        public sbyte Status { get; set; }
        public tcDadosServico Servico { get; set; }
        public tcIdentificacaoPrestador Prestador { get; set; }
        public tcDadosTomador Tomador { get; set; }

        [XmlAttribute]
        public string Id { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcIdentificacaoRps
    {
        public string Numero { get; set; }
        public string Serie { get; set; }
        /// <summary>
        /// Tipo is always written; the default 0 appears in the XML when it is not set.
        /// </summary>
        public sbyte Tipo { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcDadosServico
    {
        public tcValores Valores { get; set; }
        public string ItemListaServico { get; set; }
        public int CodigoCnae { get; set; }

        /// <summary>
        /// CodigoCnae is written only when this flag is true; with the flag false the int's value
        /// is ignored.
        /// </summary>
        [XmlIgnore]
        public bool CodigoCnaeSpecified { get; set; }

        public string CodigoTributacaoMunicipio { get; set; }
        public string Discriminacao { get; set; }
        /// <summary>
        /// It has no flag, so the default 0 is written when the caller does not set it.
        /// </summary>
        public int CodigoMunicipio { get; set; }
    }

    /// <summary>
    /// Valores já formatados pelo chamador ("0.00", cultura invariante); cada XxxSpecified diz se o
    /// elemento opcional vai no XML.
    /// </summary>
    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcValores
    {
        /// <summary>
        /// ValorServicos has no Specified flag; a null string is simply left out and any other
        /// value is written unchanged.
        /// </summary>
        public string ValorServicos { get; set; }
        public string ValorDeducoes { get; set; }
        /// <summary>
        /// Each flag governs the element just above it. A value set without its flag stays out of
        /// the XML, and a flag set on a null string still writes nothing.
        /// </summary>
        [XmlIgnore] public bool ValorDeducoesSpecified { get; set; }
        public string ValorPis { get; set; }
        [XmlIgnore] public bool ValorPisSpecified { get; set; }
        public string ValorCofins { get; set; }
        [XmlIgnore] public bool ValorCofinsSpecified { get; set; }
        public string ValorInss { get; set; }
        [XmlIgnore] public bool ValorInssSpecified { get; set; }
        public string ValorIr { get; set; }
        [XmlIgnore] public bool ValorIrSpecified { get; set; }
        public string ValorCsll { get; set; }
        [XmlIgnore] public bool ValorCsllSpecified { get; set; }
        /// <summary>
        /// IssRetido is an sbyte with no flag, so it is always written.
        /// </summary>
        public sbyte IssRetido { get; set; }
        public string ValorIss { get; set; }
        [XmlIgnore] public bool ValorIssSpecified { get; set; }
        public string ValorIssRetido { get; set; }
        [XmlIgnore] public bool ValorIssRetidoSpecified { get; set; }
        public string OutrasRetencoes { get; set; }
        [XmlIgnore] public bool OutrasRetencoesSpecified { get; set; }
        public string BaseCalculo { get; set; }
        [XmlIgnore] public bool BaseCalculoSpecified { get; set; }
        public string Aliquota { get; set; }
        [XmlIgnore] public bool AliquotaSpecified { get; set; }
        public string ValorLiquidoNfse { get; set; }
        [XmlIgnore] public bool ValorLiquidoNfseSpecified { get; set; }
        public string DescontoIncondicionado { get; set; }
        [XmlIgnore] public bool DescontoIncondicionadoSpecified { get; set; }
        public string DescontoCondicionado { get; set; }
        [XmlIgnore] public bool DescontoCondicionadoSpecified { get; set; }
    }

    /// <summary>
    /// The same type serves as the RPS provider and as the Prestador of both lot queries.
    /// </summary>
    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcIdentificacaoPrestador
    {
        public string Cnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcDadosTomador
    {
        /// <summary>
        /// A null member here, including Endereco or Contato, is left out of the Tomador element.
        /// </summary>
        public tcIdentificacaoTomador IdentificacaoTomador { get; set; }
        public string RazaoSocial { get; set; }
        public tcEndereco Endereco { get; set; }
        public tcContato Contato { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcIdentificacaoTomador
    {
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }

        [XmlIgnore]
        public bool InscricaoMunicipalSpecified { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcCpfCnpj
    {
        /// <summary>
        /// Cnpj and Cpf share one string, and ItemElementName picks the element written. Its
        /// default is Cnpj, the first enum member, so a CPF written without setting ItemElementName
        /// to Cpf comes out as a Cnpj element.
        /// </summary>
        [XmlElement("Cnpj", typeof(string))]
        [XmlElement("Cpf", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    /// <summary>
    /// The member names must equal the element names on tcCpfCnpj.Item, because the serializer maps
    /// them by name.
    /// </summary>
    [XmlType(Namespace = NamespaceGinfes.Tipos, IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        Cnpj,
        Cpf
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcEndereco
    {
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        /// <summary>
        /// CodigoMunicipio and Cep below are written only when their flags are true; otherwise
        /// their int values are ignored.
        /// </summary>
        public int CodigoMunicipio { get; set; }
        [XmlIgnore] public bool CodigoMunicipioSpecified { get; set; }
        public string Uf { get; set; }
        public int Cep { get; set; }
        [XmlIgnore] public bool CepSpecified { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcContato
    {
        public string Telefone { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.ConsultarSituacaoLoteRpsEnvio)]
    [XmlRoot(Namespace = NamespaceGinfes.ConsultarSituacaoLoteRpsEnvio)]
    public class ConsultarSituacaoLoteRpsEnvio
    {
        public tcIdentificacaoPrestador Prestador { get; set; }
        public string Protocolo { get; set; }

        /// <summary>
        /// Written as an attribute of the root; a null Id omits it.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.ConsultarSituacaoLoteRpsResposta)]
    [XmlRoot(Namespace = NamespaceGinfes.ConsultarSituacaoLoteRpsResposta)]
    public class ConsultarSituacaoLoteRpsResposta
    {
        /// <summary>
        /// There is no choice identifier here because each element maps to its own type: NumeroLote
        /// reads as string, Situacao as sbyte and ListaMensagemRetorno as its class. Runtime type
        /// alone therefore identifies each item. DataType nonNegativeInteger keeps NumeroLote a
        /// string.
        /// </summary>
        [XmlElement("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        [XmlElement("NumeroLote", typeof(string), DataType = "nonNegativeInteger")]
        [XmlElement("Situacao", typeof(sbyte))]
        public object[] Items { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.ConsultarLoteRpsEnvio)]
    [XmlRoot(Namespace = NamespaceGinfes.ConsultarLoteRpsEnvio)]
    public class ConsultarLoteRpsEnvio
    {
        public tcIdentificacaoPrestador Prestador { get; set; }
        public string Protocolo { get; set; }

        [XmlAttribute]
        public string Id { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.ConsultarLoteRpsResposta)]
    [XmlRoot(Namespace = NamespaceGinfes.ConsultarLoteRpsResposta)]
    public class ConsultarLoteRpsResposta
    {
        /// <summary>
        /// The reply holds one element, so Item is either a ListaMensagemRetorno or a
        /// ConsultarLoteRpsRespostaListaNfse, and its runtime type shows which.
        /// </summary>
        [XmlElement("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        [XmlElement("ListaNfse", typeof(ConsultarLoteRpsRespostaListaNfse))]
        public object Item { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.ConsultarLoteRpsResposta)]
    public class ConsultarLoteRpsRespostaListaNfse
    {
        /// <summary>
        /// Each CompNfse in the reply becomes one array entry, in document order.
        /// </summary>
        [XmlElement("CompNfse")]
        public tcCompNfse[] CompNfse { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcCompNfse
    {
        public tcNfse Nfse { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcNfse
    {
        public tcInfNfse InfNfse { get; set; }
    }

    /// <summary>
    /// Only these three members are mapped; on reading, the serializer skips other child elements
    /// of InfNfse.
    /// </summary>
    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcInfNfse
    {
        public string Numero { get; set; }
        public string CodigoVerificacao { get; set; }
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.CancelarNfseEnvio)]
    [XmlRoot(Namespace = NamespaceGinfes.CancelarNfseEnvio)]
    public class CancelarNfseEnvio
    {
        public tcPedidoCancelamento Pedido { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcPedidoCancelamento
    {
        public tcInfPedidoCancelamento InfPedidoCancelamento { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcInfPedidoCancelamento
    {
        public tcIdentificacaoNfse IdentificacaoNfse { get; set; }
        public string CodigoCancelamento { get; set; }

        /// <summary>
        /// Written as an attribute of InfPedidoCancelamento; a null value omits it.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcIdentificacaoNfse
    {
        public string Numero { get; set; }
        public string Cnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        /// <summary>
        /// It has no flag, so the default 0 is written when unset.
        /// </summary>
        public int CodigoMunicipio { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = NamespaceGinfes.CancelarNfseResposta)]
    [XmlRoot(Namespace = NamespaceGinfes.CancelarNfseResposta)]
    public class CancelarNfseResposta
    {
        /// <summary>
        /// Like the lot query, the cancellation reply holds one element; its runtime type tells a
        /// Cancelamento from a ListaMensagemRetorno.
        /// </summary>
        [XmlElement("Cancelamento", typeof(tcCancelamentoNfse))]
        [XmlElement("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcCancelamentoNfse
    {
        public tcConfirmacaoCancelamento Confirmacao { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcConfirmacaoCancelamento
    {
        public tcInfConfirmacaoCancelamento InfConfirmacaoCancelamento { get; set; }
    }

    [XmlType(Namespace = NamespaceGinfes.Tipos)]
    public class tcInfConfirmacaoCancelamento
    {
        /// <summary>
        /// A missing Sucesso element leaves false, the same value as an explicit failure.
        /// </summary>
        public bool Sucesso { get; set; }
        /// <summary>
        /// A DataHora without an offset reads with Kind Unspecified; one with an offset or Z is
        /// converted to local time.
        /// </summary>
        public DateTime DataHora { get; set; }
    }
}
