// Tipos do leiaute ABRASF 1.0 do Simpliss (http://www.sistema.com.br/Nfse/arquivos/nfse_3.xsd) com só
// os membros que ServicoNFSeSimplissV125 monta e lê.
using System;
using System.Xml.Serialization;

namespace Pelnerex.NFSe.Dominio.Entidades.Simpliss.NFSeSimplissV125
{
    /// <summary>
    /// This is the one source of the target namespace: every type and root below takes it from
    /// here, so all elements are written qualified by it.
    /// </summary>
    internal static class NamespaceSimpliss
    {
        internal const string Nfse = "http://www.sistema.com.br/Nfse/arquivos/nfse_3.xsd";
    }

    /// <summary>
    /// Serialized as the root element LoteRps. QuantidadeRps is not derived from ListaRps, so the
    /// caller must set it to the array length, for example 3 for three Rps.
    /// </summary>
    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    [XmlRoot("LoteRps", Namespace = NamespaceSimpliss.Nfse)]
    public class tcLoteRps
    {
        public string NumeroLote { get; set; }
        public string Cnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int QuantidadeRps { get; set; }

        /// <summary>
        /// Each entry becomes an Rps element inside a ListaRps wrapper. Because IsNullable is
        /// false, a null entry is left out instead of being written as nil.
        /// </summary>
        [XmlArrayItem("Rps", IsNullable = false)]
        public tcRps[] ListaRps { get; set; }

        /// <summary>
        /// Written as the lower-case attribute id on LoteRps, not as an element.
        /// </summary>
        [XmlAttribute]
        public string id { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcRps
    {
        public tcInfRps InfRps { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcInfRps
    {
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        /// <summary>
        /// XmlSerializer writes this in xs:dateTime form, and the value's Kind decides whether a Z
        /// or an offset follows the time.
        /// </summary>
        public DateTime DataEmissao { get; set; }
        /// <summary>
        /// These sbyte codes are value types with no matching Specified flag, so they are always
        /// written, 0 included.
        /// </summary>
        public sbyte NaturezaOperacao { get; set; }
        public sbyte RegimeEspecialTributacao { get; set; }
        public sbyte OptanteSimplesNacional { get; set; }
        public sbyte IncentivadorCultural { get; set; }
        public sbyte Status { get; set; }
        public tcDadosServico Servico { get; set; }
        public tcIdentificacaoPrestador Prestador { get; set; }
        public tcDadosTomador Tomador { get; set; }

        [XmlAttribute]
        public string id { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcIdentificacaoRps
    {
        public string Numero { get; set; }
        public string Serie { get; set; }
        public sbyte Tipo { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcDadosServico
    {
        public tcValores Valores { get; set; }
        public string ItemListaServico { get; set; }
        /// <summary>
        /// CodigoCnae and CodigoMunicipio are ints, so they are always written, as 0 when unset.
        /// </summary>
        public int CodigoCnae { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        public string Discriminacao { get; set; }
        public int CodigoMunicipio { get; set; }

        /// <summary>
        /// XmlElement on the array repeats ItensServico directly inside Servico, with no wrapper
        /// element.
        /// </summary>
        [XmlElement("ItensServico")]
        public tcItemServico[] ItensServico { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcItemServico
    {
        public string Descricao { get; set; }
        /// <summary>
        /// Unlike the string amounts, this decimal is formatted by XmlSerializer itself with
        /// invariant rules, so 2.5 is written as 2.5.
        /// </summary>
        public decimal Quantidade { get; set; }
        public string ValorUnitario { get; set; }
        public sbyte IssTributavel { get; set; }
    }

    /// <summary>
    /// Valores já formatados pelo chamador ("0.00", cultura invariante).
    /// </summary>
    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcValores
    {
        public string ValorServicos { get; set; }
        public string ValorDeducoes { get; set; }
        public string ValorPis { get; set; }
        public string ValorCofins { get; set; }
        public string ValorInss { get; set; }
        public string ValorIr { get; set; }
        public string ValorCsll { get; set; }
        /// <summary>
        /// This is the only member here that is not a string, so it is written as a plain number
        /// and is always present.
        /// </summary>
        public sbyte IssRetido { get; set; }
        public string ValorIss { get; set; }
        public string ValorIssRetido { get; set; }
        public string OutrasRetencoes { get; set; }
        public string BaseCalculo { get; set; }
        public string Aliquota { get; set; }
        public string ValorLiquidoNfse { get; set; }
        public string DescontoIncondicionado { get; set; }
        public string DescontoCondicionado { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcIdentificacaoPrestador
    {
        public string Cnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcDadosTomador
    {
        public tcIdentificacaoTomador IdentificacaoTomador { get; set; }
        public string RazaoSocial { get; set; }
        public tcEndereco Endereco { get; set; }
        public tcContato Contato { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcIdentificacaoTomador
    {
        public tcCpfCnpj CpfCnpj { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcCpfCnpj
    {
        /// <summary>
        /// Item is written under the element named by ItemElementName, Cnpj or Cpf. The enum's
        /// default is Cnpj, so a CPF with ItemElementName left unset goes out as Cnpj.
        /// </summary>
        [XmlElement("Cnpj", typeof(string))]
        [XmlElement("Cpf", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        /// <summary>
        /// Never written itself. It only picks the element name for Item, and on reading it is set
        /// from the element name found.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    /// <summary>
    /// The member names must match the XmlElement names on Item exactly, because the serializer
    /// pairs them by name. IncludeInSchema false keeps this helper enum out of generated schemas.
    /// </summary>
    [XmlType(Namespace = NamespaceSimpliss.Nfse, IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        Cnpj,
        Cpf
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcEndereco
    {
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public int CodigoMunicipio { get; set; }
        public string Uf { get; set; }
        public int Cep { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcContato
    {
        public string Telefone { get; set; }
        public string Email { get; set; }
    }

    /// <summary>
    /// Read from responses: each MensagemRetorno child of the root fills one array entry, with no
    /// wrapper.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = NamespaceSimpliss.Nfse)]
    [XmlRoot(Namespace = NamespaceSimpliss.Nfse)]
    public class ListaMensagemRetorno
    {
        [XmlElement("MensagemRetorno")]
        public tcMensagemRetorno[] MensagemRetorno { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcMensagemRetorno
    {
        public string Codigo { get; set; }
        public string Mensagem { get; set; }
        public string Correcao { get; set; }
    }

    /// <summary>
    /// Maps the response root ListaNfse, which needs the explicit element name because the class
    /// name differs.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = NamespaceSimpliss.Nfse)]
    [XmlRoot("ListaNfse", Namespace = NamespaceSimpliss.Nfse)]
    public class ConsultarNfseRespostaListaNfse
    {
        [XmlElement("CompNfse")]
        public tcCompNfse[] CompNfse { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcCompNfse
    {
        public tcNfse Nfse { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcNfse
    {
        public tcInfNfse InfNfse { get; set; }
    }

    /// <summary>
    /// Only these three children are read; XmlSerializer skips any other InfNfse elements in a
    /// response without error.
    /// </summary>
    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcInfNfse
    {
        public string Numero { get; set; }
        public string CodigoVerificacao { get; set; }
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
    }

    /// <summary>
    /// Maps the root Cancelamento. The cancelled note's number is reached through Confirmacao,
    /// Pedido, InfPedidoCancelamento and IdentificacaoNfse.
    /// </summary>
    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    [XmlRoot("Cancelamento", Namespace = NamespaceSimpliss.Nfse)]
    public class tcCancelamentoNfse
    {
        public tcConfirmacaoCancelamento Confirmacao { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcConfirmacaoCancelamento
    {
        public tcPedidoCancelamento Pedido { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcPedidoCancelamento
    {
        public tcInfPedidoCancelamento InfPedidoCancelamento { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcInfPedidoCancelamento
    {
        public tcIdentificacaoNfse IdentificacaoNfse { get; set; }
    }

    [XmlType(Namespace = NamespaceSimpliss.Nfse)]
    public class tcIdentificacaoNfse
    {
        public string Numero { get; set; }
    }
}
