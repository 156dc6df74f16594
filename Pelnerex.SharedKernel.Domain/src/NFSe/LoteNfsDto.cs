/*
 * Holds one batch of service-invoice RPS entries along with the issuer's registration data,
 * web-service endpoints and credentials, and the XML sent and received for the batch. The
 * constructor copies each argument into a settable property without any checks. CheckStatus then
 * derives the batch status from the RPS list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.SharedKernel.Domain.NFSe
{
    public class LoteNfsDto
    {
        public TipoEmissorNfse TipoEmissorNfse { get; set; }

        public long Id { get; set; }

        public long NumeroLote { get; set; }

        public string Cnpj { get; set; }

        public string RazaoSocial { get; set; }

        public string InscricaoMunicipal { get; set; }

        public long CodigoMunicipioIbge { get; set; }

        public decimal AliquotaSimples { get; set; }

        /// <summary>
        /// Nullable. It holds whatever the constructor received until CheckStatus overwrites it
        /// with one of two values.
        /// </summary>
        public StatusLoteNfs? StatusLote { get; set; }

        public bool Producao { get; set; }

        public string UrlProducao { get; set; }

        public string UrlHomologacao { get; set; }

        public string LoginWebService { get; set; }

        public string SenhaWebService { get; set; }

        public IList<LoteNfsRpsDto> ListaRps { get; set; }

        public string NumeroProtocolo { get; set; }

        public string XmlEnvio { get; set; }

        public string XmlResposta { get; set; }

        public string CancelamentoCodigo { get; set; }

        public string CancelamentoDescricao { get; set; }

        public int? TimeOutWebService { get; set; }

        /// <summary>
        /// The last three parameters default to null, so callers can leave out the cancellation and
        /// timeout data. ListaRps keeps the caller's list reference.
        /// </summary>
        public LoteNfsDto(TipoEmissorNfse tipoEmissorNfse, long id, long numeroLote, string cnpj, string razaoSocial, string inscricaoMunicipal, long codigoMunicipioIbge, decimal aliquotaSimples, StatusLoteNfs? statusLote,
                          bool producao, string urlProducao, string urlHomologacao, string loginWebService, string senhaWebService, IList<LoteNfsRpsDto> listaRps, string numeroProtocolo,
                          string xmlEnvio, string xmlResposta,
                          string cancelamentoCodigo = null, string cancelamentoDescricao = null, int? timeOutWebService = null)
        {
            TipoEmissorNfse = tipoEmissorNfse;

            Id = id;
            NumeroLote = numeroLote;
            Cnpj = cnpj;
            RazaoSocial = razaoSocial;
            InscricaoMunicipal = inscricaoMunicipal;
            CodigoMunicipioIbge = codigoMunicipioIbge;
            AliquotaSimples = aliquotaSimples;
            StatusLote = statusLote;
            Producao = producao;
            UrlProducao = urlProducao;
            UrlHomologacao = urlHomologacao;
            LoginWebService = loginWebService;
            SenhaWebService = senhaWebService;
            ListaRps = listaRps;
            NumeroProtocolo = numeroProtocolo;
            XmlEnvio = xmlEnvio;
            XmlResposta = xmlResposta;
            CancelamentoCodigo = cancelamentoCodigo;
            CancelamentoDescricao = cancelamentoDescricao;
            TimeOutWebService = timeOutWebService;
        }

        public void CheckStatus()
        {
            // All returns true for an empty list, so a batch with no RPS becomes
            // NfseEmitidaComSucesso, and a null ListaRps makes All throw ArgumentNullException. A
            // NumeroNfs that is null, empty or only spaces counts as not issued. For example,
            // entries "123" and "" give NfseFoiEnviada.
            StatusLote = ListaRps.All(x => !string.IsNullOrWhiteSpace(x.NumeroNfs))
                ? StatusLoteNfs.NfseEmitidaComSucesso
                : StatusLoteNfs.NfseFoiEnviada;
        }
    }
}
