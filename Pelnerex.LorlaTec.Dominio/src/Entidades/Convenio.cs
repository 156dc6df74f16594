/*
 * Holds an operator's registration, integration, e-mail, biometric and address settings, and
 * derives values from them. The RetornaUrlIntegracao helpers return addresses only when
 * SistemaIntegracao is Dratarel. Every TISS helper appends a service file name to the base that
 * the private RetornaUrlWebServiceTiss returns. Other helpers build the daily sequential number,
 * an e-mail domain, the masked CEP and a one-line address, and check a birth date against the
 * biometric age range. None of the methods assign any property.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Validacoes;
using System;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Convenio : EntidadeBase, IAggregateRoot
    {
        public Convenio()
        {
            // With SistemaIntegracao set to Nenhum, TemIntegracao is false and the three
            // RetornaUrlIntegracao methods return null until the value is changed.
            SmtpEnableSsl = false;
            SistemaIntegracao = SistemaIntegracao.Nenhum;
            TipoBiometria = TipoBiometria.Nenhum;
        }

        /// <summary>
        /// True for any integration system other than Nenhum, including systems for which the URL
        /// helpers build no address.
        /// </summary>
        public bool TemIntegracao => SistemaIntegracao != SistemaIntegracao.Nenhum;


        #region Propriedades
        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(100)]
        [ExibirAuditoria]
        public string Nome { get; set; }

        [Unico(true)]
        [TamanhoString(10)]
        public string RegistroAns { get; set; }

        [TamanhoString(20)]
        public string CodigoDaOperadora { get; set; }

        [Obrigatorio]
        public SistemaIntegracao SistemaIntegracao { get; set; }

        [NaoSerializarOData]
        public VersaoTiss? VersaoTiss { get; set; }

        [TamanhoString(200)]
        [NaoSerializarOData]
        public string UrlWebServiceIntegracao { get; set; }
        
        [TamanhoString(200)]
        public string UrlWebServiceTiss { get; set; }

        [Obrigatorio]
        [NaoSerializarOData]
        public TipoBiometria TipoBiometria { get; set; }

        [NaoSerializarOData]
        public LeitorBiometrico LeitorBiometrico { get; set; }

        [TamanhoString(50)]
        [NaoSerializarOData]
        public string NomeLogo { get; set; }

        [Obrigatorio]
        [NaoSerializarOData]
        public DateTime DataSequencialDia { get; set; }

        /// <summary>
        /// Supplies the last six digits of FormatarNumeroSequencialDia, which only reads it and
        /// never advances it.
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public long NumeroSequenciaDia { get; set; }

        [TamanhoString(100)]
        [NaoSerializarOData]
        public string RodapeRelatorio { get; set; }

        [TamanhoString(100)]
        [NaoSerializarOData]
        public string SmtpServer { get; set; }
        
        [NaoSerializarOData]
        public int SmtpPort { get; set; }
        
        [TamanhoString(100)]
        [NaoSerializarOData]
        public string SmtpUserName { get; set; }
        
        [TamanhoString(50)]
        [NaoSerializarOData]
        public string SmtpPassword { get; set; }
        
        [NaoSerializarOData]
        public bool SmtpEnableSsl { get; set; }

        [TamanhoString(5000)]
        [NaoSerializarOData]
        public string MensagemEmailProtocolo { get; set; }
        
        public bool AtualizarDadosBeneficiario { get; set; }

        [TamanhoString(70)]
        public string RazaoSocial { get; set; }
        
        [TamanhoString(500)]
        public string ContatoSac { get; set; }
        
        [TamanhoString(500)]
        public string ContatoAns { get; set; }
        
        [TamanhoString(18)]
        public string Cnpj { get; set; }
        
        [TamanhoString(100)]
        public string Municipio { get; set; }
        
        [TamanhoString(2)]
        public string Uf { get; set; }
        
        [TamanhoString(100)]
        public string WebSite { get; set; }
        
        [TamanhoString(100)]
        public string LoginResponsavelPadraoProtocolo { get; set; }

        /// <summary>
        /// When the minimum is above IdadeBiometriaMaxima, every age counts as out of range in
        /// IdadeBiometriaForaLimites.
        /// </summary>
        [Obrigatorio]
        public int IdadeBiometriaMinima { get; set; }

        [Obrigatorio]
        public int IdadeBiometriaMaxima { get; set; }

        [TamanhoString(50)]
        public string BiometriaGrupoFacial { get; set; }
        
        public bool BiometriaGrupoFacialCadastrado { get; set; }

        [Obrigatorio]
        public decimal BiometriaConfiancaPadrao { get; set; }

        [NaoSerializarOData]
        public byte[] Imagem { get; set; }
        
        public bool ValidarHistoricoProcedimento { get; set; }

        /// <summary>
        /// A RazaoSocial that is null, empty or whitespace is treated as absent. For example,
        /// RazaoSocial "X Ltda" with Nome "X" gives "X Ltda - X".
        /// </summary>
        public string NomeCompleto
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(RazaoSocial))
                    return $"{RazaoSocial} - {Nome}";
                else
                    return Nome;
            }
        }

        [Obrigatorio]
        public TipoConvenio TipoConvenio { get; set; }

        [TamanhoString(100)]
        public string Logradouro { get; set; }

        [TamanhoString(20)]
        public string NumeroLogradouro { get; set; }

        [TamanhoString(100)]
        public string Bairro { get; set; }

        [TamanhoString(10)]
        public string Cep { get; set; }

        [TamanhoString(100)]
        public string Contato { get; set; }

        #endregion

        #region Funções

        /// <summary>
        /// Concatenates a six-digit RegistroAns, the year, a two-digit month, a two-digit day and a
        /// six-digit NumeroSequenciaDia. For RegistroAns "12345", month 3, day 7 and
        /// NumeroSequenciaDia 42, the result is "012345", then the year, then "0307000042". D6 pads
        /// but never truncates, so values longer than six digits lengthen the string.
        /// </summary>
        public string FormatarNumeroSequencialDia(DateTime dataAtual)
        {
            // Parsing to long drops any leading zeros before re-padding. A non-numeric RegistroAns
            // makes Convert.ToInt64 throw FormatException, which is not caught here.
            string numeroRegistroAns = Convert.ToInt64(RegistroAns).ToString("D6");

            string ano = dataAtual.Year.ToString();

            string mes = dataAtual.Month.ToString("D2");

            string dia = dataAtual.Day.ToString("D2");

            string numeroSequenciaDia = NumeroSequenciaDia.ToString("D6");

            return numeroRegistroAns + ano + mes + dia + numeroSequenciaDia;
        }

        /// <summary>
        /// Only the Dratarel integration has these endpoints. Every other SistemaIntegracao value
        /// returns null, so callers must handle null.
        /// </summary>
        public string RetornaUrlIntegracaoBeneficiario()
        {
            try
            {
                // A null UrlWebServiceIntegracao is interpolated as empty, which yields just
                // "/WebServiceBeneficiario.asmx".
                if (SistemaIntegracao == SistemaIntegracao.Dratarel)
                    return $"{UrlWebServiceIntegracao}/WebServiceBeneficiario.asmx";
                else
                    return null;
            }
            catch (Exception)
            {

                return null;
            }
        }

        /// <summary>
        /// Follows the same rule as RetornaUrlIntegracaoBeneficiario, using the prestador service
        /// file.
        /// </summary>
        public string RetornaUrlIntegracaoPrestador()
        {
            try
            {
                if (SistemaIntegracao == SistemaIntegracao.Dratarel)
                    return $"{UrlWebServiceIntegracao}/WebServicePrestador.asmx";
                else
                    return null;
            }
            catch (Exception)
            {

                return null;
            }
        }

        /// <summary>
        /// Follows the same rule, using the empresa service file.
        /// </summary>
        public string RetornaUrlIntegracaoEmpresa()
        {
            try
            {
                if (SistemaIntegracao == SistemaIntegracao.Dratarel)
                    return $"{UrlWebServiceIntegracao}/WebServiceEmpresa.asmx";
                else
                    return null;
            }
            catch (Exception)
            {

                return null;
            }
        }

        /// <summary>
        /// Each TISS helper appends its own .asmx file to the base from RetornaUrlWebServiceTiss.
        /// All of them therefore share its localhost rule and need UrlWebServiceTiss to be set.
        /// </summary>
        public string RetornaUrlTissSolicitacaoProcedimento(VersaoTiss versaoTiss)
        {
            return $"{RetornaUrlWebServiceTiss(versaoTiss)}/tissSolicitacaoProcedimento.asmx";
        }

        public string RetornaUrlTissVerificaElegibilidade(VersaoTiss versaoTiss)
        {
            return $"{RetornaUrlWebServiceTiss(versaoTiss)}/tissVerificaElegibilidade.asmx";
        }

        public string RetornaUrlTissCancelaGuia(VersaoTiss versaoTiss)
        {
            return $"{RetornaUrlWebServiceTiss(versaoTiss)}/tissCancelaGuia.asmx";
        }

        public string RetornaUrlTissLoteGuias(VersaoTiss versaoTiss)
        {
            return $"{RetornaUrlWebServiceTiss(versaoTiss)}/tissLoteGuias.asmx";
        }

        public string RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss versaoTiss)
        {
            return $"{RetornaUrlWebServiceTiss(versaoTiss)}/tissSolicitacaoStatusAutorizacao.asmx";
        }

        public string RetornaUrlTissSolicitacaoStatusProtocolo(VersaoTiss versaoTiss)
        {
            return $"{RetornaUrlWebServiceTiss(versaoTiss)}/tissSolicitacaoStatusProtocolo.asmx";
        }

        public string RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss versaoTiss)
        {
            return $"{RetornaUrlWebServiceTiss(versaoTiss)}/tissSolicitacaoDemonstrativoRetorno.asmx";
        }

        public string RetornaVersaoNaoHomologada()
        {
            // Builds the message from the descriptions of SistemaIntegracao and the stored
            // VersaoTiss property, not from a version passed to the URL helpers.
            return $"O sistema de integração {SistemaIntegracao.GetDescription()} versão {VersaoTiss.GetDescription()} ainda não foi homologado!";
        }

        /// <summary>
        /// With no WebSite, the domain is Nome with spaces removed, lowercased, trimmed and passed
        /// through RemoverAcentos, followed by ".com.br". For example, Nome "Boa Vida" becomes
        /// "boavida" before RemoverAcentos. Any exception, such as a null Nome, returns the fixed
        /// fallback domain.
        /// </summary>
        public string RetornaDominioEmail(string login = "")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(WebSite))
                    return $"{login}@{Nome.Replace(" ", string.Empty).ToLower().Trim().RemoverAcentos()}.com.br";

                string dominio = null;

                var arrayStringWebSite = WebSite.Split('.').SkipWhile(x => x.EndsWith("www", StringComparison.OrdinalIgnoreCase)).ToArray();

                foreach (var buscaWeb in arrayStringWebSite)
                {
                    dominio += buscaWeb;
                    // A dot follows every segment whose text differs from the last segment, so no
                    // dot trails the final part.
                    if (buscaWeb != arrayStringWebSite.Last())
                        dominio += ".";
                }

                return $"{login}@{dominio}";
            }
            catch (Exception)
            {
                return $"{login}@operadora.example";
            }
        }

        /// <summary>
        /// Static and fixed: always returns 1, whatever the instance.
        /// </summary>
        public static long RetornaIdConvenioDaldaren()
        {
            return 1;
        }
        
        private string RetornaUrlWebServiceTiss(VersaoTiss versaoTiss)
        {
            // UrlWebServiceTiss must not be null, since ToLower would throw. Any address
            // containing "localhost", in any letter case, is used unchanged, without the version
            // folder.
            if (UrlWebServiceTiss.ToLower().Contains("localhost"))
                return UrlWebServiceTiss;

            // Otherwise appends "/Tiss", the numeric value of the VersaoTiss enum and "Ws". For
            // base B and a version whose value is N, the result is B followed by "/TissNWs".
            return $"{UrlWebServiceTiss}/Tiss{(int)versaoTiss}Ws";
        }

        /// <summary>
        /// Age is computed in whole years, counting a year only once the birthday has passed.
        /// Both limits are inclusive.
        /// </summary>
        public bool IdadeBiometriaForaLimites(DateTime dataNascimento)
        {
            int idade = DateTime.Now.Year - dataNascimento.Year;
            // Subtracts a year while this year's birthday is still ahead, using local
            // DateTime.Now. For someone born on day 10 of month 5 and checked on day 9 of month 5
            // thirty years later, idade starts at 30 and drops to 29.
            if (DateTime.Now.Date < dataNascimento.Date.AddYears(idade))
                idade--;
            return idade < IdadeBiometriaMinima || idade > IdadeBiometriaMaxima;
        }

        public string RetornaCepWithMask()
        {
            // Inserts a hyphen after the fifth character, so "12345678" becomes "12345-678". Cep
            // must have at least five characters, or Insert throws.
            return Cep.Insert(5, "-");
        }

        /// <summary>
        /// Appends each non-empty part with its separator. Logradouro "Rua A", NumeroLogradouro
        /// "10", Bairro "Centro", Municipio "Vila", Uf "SP" and Cep "12345678" give "Rua A, 10 -
        /// Centro, Vila - SP. 12345-678". A null Logradouro leaves the result starting with the
        /// next separator.
        /// </summary>
        public string RetornaEndereco()
        {
            string endereco = Logradouro;

            if (!string.IsNullOrEmpty(NumeroLogradouro))
                endereco += $", {NumeroLogradouro}";

            if (!string.IsNullOrEmpty(Bairro))
                endereco += $" - {Bairro}";

            if (!string.IsNullOrEmpty(Municipio))
                endereco += $", {Municipio}";

            if (!string.IsNullOrEmpty(Uf))
                endereco += $" - {Uf}";

            if (!string.IsNullOrEmpty(Cep))
                endereco += $". {RetornaCepWithMask()}";

            return endereco;
        }
        #endregion

        public bool PermiteLiberarValidacaoBiometria { get; set; }
    }
}
