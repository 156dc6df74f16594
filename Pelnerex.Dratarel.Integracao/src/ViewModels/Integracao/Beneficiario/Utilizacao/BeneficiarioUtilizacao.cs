/*
 * Models the beneficiary usage query. The request sends a header plus card number, year and two
 * filter flags; the response carries either a beneficiary record or an error in one Item. The
 * record holds registration, contract and address data, plus arrays of waiting periods, temporary
 * partial coverages, expenses with their procedures, and dependents. Several get-only properties
 * build display text from the raw strings; XmlSerializer skips them because they have no setter.
 */
using System;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao
{
    [XmlRoot(ElementName = "SolicitacaoUtilizacao", Namespace = "http://operadora.example/integracao/schemas")]
    public class SolicitacaoUtilizacaoBeneficiario
    {
        public Cabecalho Cabecalho { get; set; }
        public DadosBeneficiario DadosBeneficiario { get; set; }
    }

    public class DadosBeneficiario
    {
        public string Ano { get; set; }
        public string NumeroCartao { get; set; }
        public string SomenteDadosCadastrais { get; set; }
        public string SomenteGuiasValoradas { get; set; }
    }

    [XmlRoot(ElementName = "RespostaUtilizacao", Namespace = "http://operadora.example/integracao/schemas")]
    public class RespostaUtilizacaoBeneficiario
    {
        public Cabecalho Cabecalho { get; set; }
        /// <summary>
        /// A choice element: Item becomes a BeneficiarioUtilizacao when the reply has a
        /// Beneficiario element, or an Erro when it has an Erro element, so callers must test its
        /// runtime type.
        /// </summary>
        [XmlElement("Beneficiario", typeof(BeneficiarioUtilizacao))]
        [XmlElement("Erro", typeof(Erro))]
        public object Item { get; set; }
    }

    [XmlRoot(ElementName = "Beneficiario")]
    public class BeneficiarioUtilizacao
    {
        private string _numeroContrato;
        public string NomeBeneficiario { get; set; }
        public string DataNascimento { get; set; }
        /// <summary>
        /// With IsNullable, a null value is written as an element marked xsi:nil instead of being
        /// left out.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string CartaoCns { get; set; }
        public string NumeroCartao { get; set; }
        public string DataValidadeCartao { get; set; }
        public string Sexo { get; set; }
        public string EstadoCivil { get; set; }
        public string Cpf { get; set; }
        public string NomeOrigem { get; set; }
        public string NomeContratante { get; set; }
        public string CodigoProdutoAns { get; set; }
        public string NomeComercialProduto { get; set; }
        /// <summary>
        /// The getter returns the first four characters, so 12345678 reads as 1234, and serializing
        /// writes the shortened value. A null value stays null, and text shorter than four
        /// characters makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public string NumeroContrato { get => _numeroContrato?.Substring(0, 4); set => _numeroContrato = value; }
        public string TipoContratacao { get; set; }
        public string RegulamentacaoPlano { get; set; }
        public string DataContratacaoPlano { get; set; }
        public string DataInicioCobertura { get; set; }
        public string DataTerminoCpt { get; set; }
        public string Segmentacao { get; set; }
        public string Acomodacao { get; set; }
        public string Abrangencia { get; set; }
        public string PeriodoInicio { get; set; }
        public string PeriodoFim { get; set; }

        /// <summary>
        /// Flattened: each Carencias element sits directly under Beneficiario and becomes one
        /// entry.
        /// </summary>
        [XmlElement("Carencias")]
        public Carencias[] Carencias { get; set; }
        /// <summary>
        /// With no attribute, these are read from a CoberturasParciaisTemporarias wrapper holding
        /// CoberturaParcialTemporaria children.
        /// </summary>
        public CoberturaParcialTemporaria[] CoberturasParciaisTemporarias { get; set; }

        [XmlElement("Despesas")]
        public Despesas[] Despesas { get; set; }
        public string Email { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public string Endereco { get; set; }
        public string Nro { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Municipio { get; set; }
        public string Uf { get; set; }
        public string NomeFantasiaContratante { get; set; }
        /// <summary>
        /// When the trade name has text, it joins both names with a dash, so Alfa and Beta give
        /// "Alfa - Beta". A null, empty or whitespace trade name returns NomeContratante alone.
        /// </summary>
        public string NomeContratanteCompleto
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(NomeFantasiaContratante))
                {
                    return $"{NomeContratante} - {NomeFantasiaContratante}";
                }
                return NomeContratante;
            }
        }

        [XmlElement("Dependente")]
        public Dependente[] Dependentes { get; set; }

        public bool BeneficiarioTitular { get; set;  }
        public string RedeAtendimento { get; set; }
        public string LocalAtendimento { get; set; }
        public string Via { get; set; }

        public CompartilhamentoRisco CompartilhamentoRisco { get; set; }
    }

    public class Carencias
    {
        public string DescricaoCarencia { get; set; }
        public string DataFimCarencia { get; set; }
        public string SituacaoCarencia { get; set; }
    }

    public class Despesas
    {
        public string Descricao { get; set; }
        /// <summary>
        /// DataType integer makes the serializer treat the text as xs:integer while keeping it as a
        /// string; IsNullable lets it arrive as nil.
        /// </summary>
        [XmlElement(DataType = "integer", IsNullable = true)]
        public string Quantidade { get; set; }
        public float ValorTotalPago { get; set; }

        [XmlElement("Procedimentos")]
        public Procedimentos[] Procedimentos { get; set; }
    }

    public class Dependente
    {
        public string NumeroCartaoDependente { get; set; }
        public string NomeDependente { get; set; }
        public string DataNascimentoDependente { get; set; }
    }

    public class Procedimentos
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string DataInicio { get; set; }

        /// <summary>
        /// Strips double quotes, then parses with DateTime.Parse in the current culture. Empty or
        /// whitespace text gives DateTime.MinValue, and text that is not a date throws
        /// FormatException.
        /// </summary>
        public DateTime DataInicioDate
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(DataInicio))
                {
                    return DateTime.Parse(DataInicio.Replace("\"", string.Empty));
                }
                return default;
            }
        }

        public string DataFim { get; set; }
        public string MotivoEncerramento { get; set; }
        [XmlElement(DataType = "integer", IsNullable = true)]
        public string Quantidade { get; set; }
        public string Prestador { get; set; }
        public string Documento { get; set; }

        public string Municipio { get; set; }
        public string Ocupacao { get; set; }
        public string NomeFantasiaPrestador { get; set; }

        /// <summary>
        /// Uses the same rule as NomeContratanteCompleto: the provider name, then a dash and the
        /// trade name only when the trade name has text.
        /// </summary>
        public string NomePrestadorCompleto
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(NomeFantasiaPrestador))
                {
                    return $"{Prestador} - {NomeFantasiaPrestador}";
                }
                return Prestador;
            }
        }
    }

    public class CoberturaParcialTemporaria
    {
        public string Cid { get; set; }
        public string Descricao { get; set; }
        public string DataTermino { get; set; }
    }

    public class CompartilhamentoRisco
    {
        public string Operadora { get; set; }
        public string NomeOperadora { get; set; }
        public string NumeroCartao { get; set; }
        public string DataInicio { get; set; }
        public string DataFim { get; set; }

        /// <summary>
        /// Builds the intercâmbio sentence around the operator's name, or returns an empty string
        /// when no name was sent.
        /// </summary>
        public string TextoCompartilhamentoGestaoRiscos {
            get
            {
                if(!string.IsNullOrWhiteSpace(NomeOperadora))
                {
                    return $"Intercâmbio operacional com a {NomeOperadora}";
                }
                return string.Empty;
            }
        }
    }
}
