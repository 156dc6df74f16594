using System.Collections.Generic;
using System.Linq;

namespace Fenbetec.Dominio.NFSe
{
    /// <summary>
    /// Lote de RPS
    /// </summary>
    public class LoteNfsViewModel
    {
        /// <summary>
        /// Código do lote (normalmente será preechido com a área do cliente que 
        /// está emitindo o documento. 
        /// Importante: O valor A SER INFORMADO NESSE CAMPO DEVE SER EXCLUSIVO 
        /// E INCREMENTAL do cliente
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Utilizado para selecionar em qual provedor os RPSs do lote serão enviados
        /// </summary>
        public TipoEmissorNfse TipoEmissorNfse { get; set; }

        /// <summary>
        /// Código do lote (normalmente será preechido com a área do cliente que 
        /// está emitindo o documento. 
        /// Importante: O valor A SER INFORMADO NESSE CAMPO DEVE SER EXCLUSIVO 
        /// E INCREMENTAL do cliente
        /// </summary>
        public long NumeroLote { get; set; }

        public string RazaoSocial { get; set; }

        /// <summary>
        /// Stored as a string so leading zeros are kept.
        /// </summary>
        public string Cnpj { get; set; }

        /// <summary>
        /// a. Pode ser numérico ou alfanumérico. b. Campo obrigatório para emissões 
        /// em Maceió
        /// </summary>
        public string InscricaoMunicipal { get; set; }

        /// <summary>
        /// adicionar tabela municipioibge
        /// </summary>
        public long CodigoMunicipioIbge { get; set; }

        /// <summary>
        /// CheckStatus needs this list to be non-null.
        /// </summary>
        public IList<LoteNfsRpsViewModel> ListaRps { get; set; }

        /// <summary>
        /// Status do lote não pode ser setado diretamente (o metodo CheckStatus será utilizado para isso)
        /// </summary>
        public StatusLoteNfs? StatusLote { get; set; }

        /// <summary>
        /// Retorno do webservice para guardar no banco de dados
        /// </summary>
        public string XmlEnvio { get; set; }

        /// <summary>
        /// Retorno do webservice para guardar no banco de dados
        /// </summary>
        public string XmlResposta { get; set; }

        /// <summary>
        /// Número do protocolo de transmissão do lote
        /// </summary>
        public string NumeroProtocolo { get; set; }

        /// <summary>
        /// Indica se é ambiente de produção ou homologação
        /// </summary>
        public bool Producao { get; set; }

        /// <summary>
        /// Caso exista mais de um certificado no servidor, cada tipo de emissor
        /// precisará de um certificado exclusivo cadastrado na loja (Não é necessário a autenticação pelo CPF/CNPJ)
        /// SmtpClient
        /// </summary>
        public string IdentificadorCertificado { get; set; }

        /// <summary>
        /// Null means no timeout was specified.
        /// </summary>
        public int? TimeOutWebService { get; set; }

        public string UrlProducao { get; set; }

        public string UrlHomologacao { get; set; }

        /// <summary>
        /// A alíquota depende do cnae principal da loja, deve ser preenchido apenas existir um tributo
        /// da loja com o nome SIMPLES
        /// </summary>
        public decimal AliquotaSimples { get; set; }

        /// <summary>
        /// Alguns emissores exigem um usuario/senha para consulta no webservice
        /// </summary>
        public string LoginWebService { get; set; }

        /// <summary>
        /// Alguns emissores exigem um usuario/senha para consulta no webservice
        /// </summary>
        public string SenhaWebService { get; set; }

        /// <summary>
        /// Codigo e descrição do motivo do cancelamento caso a existe alguma NFs-e cancelada
        /// no lote
        /// </summary>
        public string CancelamentoCodigo { get; set; }

        /// <summary>
        /// Codigo e descrição do motivo do cancelamento caso a existe alguma NFs-e cancelada
        /// no lote
        /// </summary>
        public string CancelamentoDescricao { get; set; }

        /// <summary>
        /// Utilizado para verificar o status da nota fiscal de acordo com os RPSs que compõe ela
        /// </summary>
        public void CheckStatus()
        {
            // The batch counts as Convertido only when every RPS has a NumeroNfs; otherwise it is
            // Enviado. This throws if ListaRps is null. An empty list gives Convertido.
            StatusLote = ListaRps.All(x => x.NumeroNfs != null) ? StatusLoteNfs.Convertido : StatusLoteNfs.Enviado;
        }
    }
}
