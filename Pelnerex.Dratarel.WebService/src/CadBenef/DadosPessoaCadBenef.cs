/*
 * The beneficiary's personal data, written as dadosPessoa. It holds names, gender, birth date,
 * documents such as CPF, CNS and PIS/PASEP, the mother's name and municipality codes, all as
 * strings, with the RG block and ComplementosCadastrais nested as elements.
 */
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;

namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class DadosPessoaCadBenef
    {
        public string nomeCompletoBeneficiario { get; set; }
        public string nomeAbreviadoBeneficiario { get; set; }
        public string nomeSocial { get; set; }
        public string nomeSocialCartao { get; set; }
        public string genero { get; set; }
        public string generoSocial { get; set; }
        public string dataNascimento { get; set; }
        public string indicadorBeneficiarioEstrangeiro { get; set; }
        public string cpf { get; set; }

        /// <summary>
        /// The identity-card block is left out of the XML when it is null.
        /// </summary>
        [XmlElement("rg")]
        public RG rg { get; set; }
        public string cns { get; set; }
        public string codigoEstadoCivil { get; set; }
        public string nomeMae { get; set; }
        public string pisPasep { get; set; }
        public string codigoMunicipioNaturalidade { get; set; }
        public string codigoMunicipioResidencia { get; set; }

        /// <summary>
        /// Addresses, phones and emails are kept in these nested lists rather than in flat fields.
        /// </summary>
        [XmlElement("complementosCadastrais")]
        public ComplementosCadastrais complementosCadastrais { get; set; }



    }
}
