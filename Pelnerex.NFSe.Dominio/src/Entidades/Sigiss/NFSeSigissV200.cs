// Tipos do serviço SIGISS 2.00 (urn:sigiss_ws, RPC/encoded) com os membros que ServicoNFSeSigissV200
// preenche; os elementos vão sem namespace, como as partes de uma mensagem encoded.
namespace Pelnerex.NFSe.Dominio.Entidades.Sigiss.NFSeSigissV200
{
    /// <summary>
    /// Every amount and tax value here is a string, so whoever fills it chooses the text format.
    /// Only servico and tomador_tipo are numbers.
    /// </summary>
    public class tcDescricaoRps
    {
        public string ccm { get; set; }
        public string cnpj { get; set; }
        public string senha { get; set; }
        public string aliquota_simples { get; set; }
        public string id_sis_legado { get; set; }
        public int servico { get; set; }
        public string situacao { get; set; }
        public string valor { get; set; }
        /// <summary>
        /// The @ only lets the keyword base be used as a property name; the member itself is called
        /// base.
        /// </summary>
        public string @base { get; set; }
        public string descricaoNF { get; set; }
        /// <summary>
        /// Holds the int code of a TipoPessoaTomador value, such as 3 for PessoaJuridica.
        /// </summary>
        public int tomador_tipo { get; set; }
        public string tomador_cnpj { get; set; }
        public string tomador_email { get; set; }
        public string tomador_ie { get; set; }
        public string tomador_im { get; set; }
        public string tomador_razao { get; set; }
        public string tomador_fantasia { get; set; }
        public string tomador_endereco { get; set; }
        public string tomador_numero { get; set; }
        public string tomador_complemento { get; set; }
        public string tomador_bairro { get; set; }
        public string tomador_CEP { get; set; }
        public string tomador_cod_cidade { get; set; }
        public string tomador_fone { get; set; }
        public string tomador_ramal { get; set; }
        public string tomador_fax { get; set; }
        public string rps_serie { get; set; }
        public string retencao_iss { get; set; }
        public string pis { get; set; }
        public string cofins { get; set; }
        public string inss { get; set; }
        public string irrf { get; set; }
        public string csll { get; set; }
    }

    /// <summary>
    /// Here ccm and nota are ints, while tcDescricaoRps keeps ccm as a string, so the same
    /// registration travels in a different form in each message.
    /// </summary>
    public class tcDadosCancelaNota
    {
        public int ccm { get; set; }
        public string cnpj { get; set; }
        public string senha { get; set; }
        public int nota { get; set; }
        public string motivo { get; set; }
    }

    /// <summary>
    /// Tipo do tomador no SIGISS (tomador_tipo).
    /// </summary>
    public enum TipoPessoaTomador
    {
        /// <summary>
        /// These numbers are the codes sent in tomador_tipo, so they must not be renumbered.
        /// </summary>
        PessoaJuridica = 3,
        PessoaJuridicaOutraCidade = 4
    }
}
