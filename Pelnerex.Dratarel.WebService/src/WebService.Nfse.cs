/*
 * Exposes SOAP web methods that forward NFS-e requests to provider-specific service classes,
 * grouped into 4RIss, SIAP, RLZ and Fiorilli regions. Each operation passes the version argument
 * through RemoveMascara and Enum.Parse into that provider's version enum, then switches on it to
 * choose a service class; a parsed version with no case returns the fixed text "Versão não
 * implementada!". The chosen service is created fresh for the call and given the target uri and
 * the raw XML payload. Its boolean result picks the reply: on true the caller gets its
 * ResponseContentBody, on false its Mensagens joined by ToStringList. Apart from the arguments,
 * the only shared input is the certificadoNfSeSerialNumber app setting, which most operations read
 * on every call.
 */
namespace Pelnerex.Dratarel.WebService
{
    using Pelnerex.NFSe.Dominio.Servicos;
    using Pelnerex.WebService.Dominio;
    using Fenbetec.Dominio.Extensoes;
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Web;
    using System.Web.Services;

    /// <summary>
    /// Declaring WS-I Basic Profile 1.1 conformance makes ASMX check the service description, so
    /// each web method needs a distinct operation name; overloading one of these methods would fail
    /// that check.
    /// </summary>
    [WebService(Namespace = "http://sistemas.example/integracao/schemas")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class WebServiceNfse : AnWebService
    {

        #region 4RIss

        /// <summary>
        /// Sends a lot of RPS to a 4RIss endpoint; only V202 is handled, and success or failure
        /// decides whether the service's response body or its messages are returned.
        /// </summary>
        [WebMethod]
        public string Sistema4rIssRecepcionarLoteRps(string versao, string uri, string xmlDados)
        {
            // Enum.Parse throws ArgumentException when the processed string names no member of
            // Versao4rIss, so an unknown version reaches the client as a SOAP fault; the "Versão
            // não implementada!" text is only returned for a member that has no case below.
            switch ((Pelnerex.NFSe.Dominio.ObjetosValor.Versao4rIss)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.Versao4rIss), versao.RemoveMascara()))
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.Versao4rIss.V202:

                    var servicoV202_Recepcionar = new ServicoNFSe4rIssV202();

                    // The certificate serial number is read from configuration on each call; if
                    // the key is absent the AppSettings indexer yields null and that null is
                    // passed on unchanged.
                    if (servicoV202_Recepcionar.RecepcionarLoteRpsSincrono(uri, xmlDados, ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"]))
                        return servicoV202_Recepcionar.ResponseContentBody;

                    // On failure the service's accumulated messages, not its response body, become
                    // the reply string.
                    return servicoV202_Recepcionar.Mensagens.ToStringList();
            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Cancels an NFS-e through the same V202 4RIss service, following the same success and
        /// failure replies as lot reception.
        /// </summary>
        [WebMethod]
        public string Sistema4rIssCancelarNfse(string versao, string uri, string xmlDados)
        {
            switch ((Pelnerex.NFSe.Dominio.ObjetosValor.Versao4rIss)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.Versao4rIss), versao.RemoveMascara()))
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.Versao4rIss.V202:

                    ServicoNFSe4rIssV202 servicoV202_Cancelar = new ServicoNFSe4rIssV202();
                    // A new service instance per call means the Mensagens and ResponseContentBody
                    // read below belong only to this request.
                    if (servicoV202_Cancelar.CancelarNFSe(uri, xmlDados, ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"]))
                        return servicoV202_Cancelar.ResponseContentBody;

                    return servicoV202_Cancelar.Mensagens.ToStringList();
            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Looks up an NFS-e by its RPS at a 4RIss endpoint.
        /// </summary>
        [WebMethod]
        public string Sistema4rIssConsultarNfsePorRps(string versao, string uri, string xmlDados)
        {
            switch ((Pelnerex.NFSe.Dominio.ObjetosValor.Versao4rIss)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.Versao4rIss), versao.RemoveMascara()))
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.Versao4rIss.V202:

                    ServicoNFSe4rIssV202 servicoV202_ConsultarPorRps = new ServicoNFSe4rIssV202();

                    // Unlike reception and cancellation in this region, this call passes only uri
                    // and xmlDados, with no certificate serial number.
                    if (servicoV202_ConsultarPorRps.ConsultarNfsePorRps(uri, xmlDados))
                        return servicoV202_ConsultarPorRps.ResponseContentBody;

                    return servicoV202_ConsultarPorRps.Mensagens.ToStringList();
            }

            return "Versão não implementada!";
        }

        #endregion

        #region SIAP

        /// <summary>
        /// Synchronous lot reception for SIAP, where only V202 is handled.
        /// </summary>
        [WebMethod]
        public string SiapRecepcionarLoteRpsSincrono(string versao, string uri, string xmlDados)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap), versao.RemoveMascara());
            // The setting is read before the switch, so it is fetched even when the version then
            // falls through to the fallback text.
            var certificadoNfSeSerialNumber = ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"];

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap.V202:

                    var servicoV202 = new ServicoNFSeSiapV202();

                    // The test is inverted compared with the 4RIss methods, but the outcome
                    // matches: false yields Mensagens, true yields ResponseContentBody.
                    if (!servicoV202.RecepcionarLoteRpsSincrono(uri, xmlDados, certificadoNfSeSerialNumber))
                        return servicoV202.Mensagens.ToStringList();

                    return servicoV202.ResponseContentBody;
            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Cancels an NFS-e at a SIAP V202 endpoint, with the certificate serial number from
        /// configuration.
        /// </summary>
        [WebMethod]
        public string SiapCancelarNfse(string versao, string uri, string xmlDados)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap), versao.RemoveMascara());
            var certificadoNfSeSerialNumber = ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"];

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap.V202:

                    var servicoV202 = new ServicoNFSeSiapV202();

                    if (!servicoV202.CancelarNFSe(uri, xmlDados, certificadoNfSeSerialNumber))
                        return servicoV202.Mensagens.ToStringList();

                    return servicoV202.ResponseContentBody;
            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Queries an NFS-e by RPS at a SIAP endpoint; here the certificate serial number is
        /// passed, unlike the 4RIss query.
        /// </summary>
        [WebMethod]
        public string SiapConsultarNfsePorRps(string versao, string uri, string xmlDados)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap), versao.RemoveMascara());
            var certificadoNfSeSerialNumber = ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"];

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap.V202:

                    var servicoV202 = new ServicoNFSeSiapV202();

                    if (!servicoV202.ConsultarNfsePorRps(uri, xmlDados, certificadoNfSeSerialNumber))
                        return servicoV202.Mensagens.ToStringList();

                    return servicoV202.ResponseContentBody;
            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Queries NFS-e documents by range at a SIAP V202 endpoint, with the same failure and
        /// success replies as the other SIAP methods.
        /// </summary>
        [WebMethod]
        public string SiapConsultarNfsePorFaixa(string versao, string uri, string xmlDados)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap), versao.RemoveMascara());
            var certificadoNfSeSerialNumber = ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"];

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoSiap.V202:

                    var servicoV202 = new ServicoNFSeSiapV202();

                    if (!servicoV202.ConsultarNfsePorFaixa(uri, xmlDados, certificadoNfSeSerialNumber))
                        return servicoV202.Mensagens.ToStringList();

                    return servicoV202.ResponseContentBody;

            }

            return "Versão não implementada!";
        }

        #endregion

        #region RLZ

        /// <summary>
        /// Records a note through the RLZ V100 service; no certificate setting is read or passed
        /// for RLZ.
        /// </summary>
        [WebMethod]
        public string RlzGravaNota(string versao, string uri, string xmlDados)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoRlz)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoRlz), versao.RemoveMascara());

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoRlz.V100:

                    var servicoV100_Recepcionar = new ServicoNFSeRlzV100();

                    // A failed call returns Mensagens as they are, so only the success path below
                    // goes through HTML decoding.
                    if (!servicoV100_Recepcionar.GravaNota(uri, xmlDados))
                        return servicoV100_Recepcionar.Mensagens.ToStringList();


                    // The response body is HTML-decoded into the writer, so for example
                    // "&lt;Nota&gt;" reaches the caller as "<Nota>", giving markup rather than
                    // escaped text.
                    StringWriter resposta = new StringWriter(System.Text.Encoding.UTF8);
                    HttpUtility.HtmlDecode(servicoV100_Recepcionar.ResponseContentBody, resposta);

                    return resposta.ToString();
            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Lists notes through the RLZ V100 service, returning the decoded response body on
        /// success.
        /// </summary>
        [WebMethod]
        public string RlzListarNotas(string versao, string uri, string xmlDados)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoRlz)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoRlz), versao.RemoveMascara());

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoRlz.V100:

                    var servicoV100_Listar = new ServicoNFSeRlzV100();

                    if (!servicoV100_Listar.ListarNota(uri, xmlDados))
                        return servicoV100_Listar.Mensagens.ToStringList();


                    StringWriter resposta = new StringWriter(System.Text.Encoding.UTF8);
                    // The same entity decoding as in RlzGravaNota is applied, so both RLZ replies
                    // share one format.
                    HttpUtility.HtmlDecode(servicoV100_Listar.ResponseContentBody, resposta);

                    return resposta.ToString();
            }

            return "Versão não implementada!";
        }

        #endregion

        #region FIORILLI

        /// <summary>
        /// Synchronous lot reception for Fiorilli V201; username and password are forwarded
        /// unchanged to the service together with the configured certificate serial number.
        /// </summary>
        [WebMethod]
        public string FiorilliRecepcionarLoteRpsSincrono(string versao, string uri, string xmlDados, string username, string password)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli), versao.RemoveMascara());
            var certificadoNfSeSerialNumber = ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"];

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli.V201:

                    var servicoV201 = new ServicoNFSeFiorilliV201();

                    // Every Fiorilli service call in this region takes the same five arguments:
                    // uri, payload, certificate serial number, username and password.
                    if (!servicoV201.RecepcionarLoteRpsSincrono(uri, xmlDados, certificadoNfSeSerialNumber, username, password))
                        return servicoV201.Mensagens.ToStringList();

                    return servicoV201.ResponseContentBody;
            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Non-synchronous lot reception for Fiorilli V201, calling RecepcionarLoteRps rather than
        /// the synchronous variant above.
        /// </summary>
        [WebMethod]
        public string FiorilliRecepcionarLoteRps(string versao, string uri, string xmlDados, string username, string password)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli), versao.RemoveMascara());
            var certificadoNfSeSerialNumber = ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"];

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli.V201:

                    var servicoV201 = new ServicoNFSeFiorilliV201();

                    if (!servicoV201.RecepcionarLoteRps(uri, xmlDados, certificadoNfSeSerialNumber, username, password))
                        return servicoV201.Mensagens.ToStringList();

                    return servicoV201.ResponseContentBody;
            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Cancels an NFS-e at a Fiorilli V201 endpoint with the caller's credentials.
        /// </summary>
        [WebMethod]
        public string FiorilliCancelarNfse(string versao, string uri, string xmlDados, string username, string password)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli), versao.RemoveMascara());
            var certificadoNfSeSerialNumber = ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"];

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli.V201:

                    var servicoV201 = new ServicoNFSeFiorilliV201();

                    if (!servicoV201.CancelarNFSe(uri, xmlDados, certificadoNfSeSerialNumber, username, password))
                        return servicoV201.Mensagens.ToStringList();

                    return servicoV201.ResponseContentBody;
            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Queries an NFS-e by RPS at a Fiorilli V201 endpoint.
        /// </summary>
        [WebMethod]
        public string FiorilliConsultarNfsePorRps(string versao, string uri, string xmlDados, string username, string password)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli), versao.RemoveMascara());
            var certificadoNfSeSerialNumber = ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"];

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli.V201:

                    var servicoV201 = new ServicoNFSeFiorilliV201();

                    if (!servicoV201.ConsultarNfsePorRps(uri, xmlDados, certificadoNfSeSerialNumber, username, password))
                        return servicoV201.Mensagens.ToStringList();

                    return servicoV201.ResponseContentBody;
            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Queries NFS-e documents by range at a Fiorilli V201 endpoint.
        /// </summary>
        [WebMethod]
        public string FiorilliConsultarNfsePorFaixa(string versao, string uri, string xmlDados, string username, string password)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli), versao.RemoveMascara());
            var certificadoNfSeSerialNumber = ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"];

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli.V201:

                    var servicoV201 = new ServicoNFSeFiorilliV201();

                    if (!servicoV201.ConsultarNfsePorFaixa(uri, xmlDados, certificadoNfSeSerialNumber, username, password))
                        return servicoV201.Mensagens.ToStringList();

                    return servicoV201.ResponseContentBody;

            }

            return "Versão não implementada!";
        }

        /// <summary>
        /// Queries a lot of RPS at a Fiorilli V201 endpoint, the step that pairs with the
        /// non-synchronous reception above.
        /// </summary>
        [WebMethod]
        public string FiorilliConsultarLoteRps(string versao, string uri, string xmlDados, string username, string password)
        {
            var versaoServico = (Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli)Enum.Parse(typeof(Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli), versao.RemoveMascara());
            var certificadoNfSeSerialNumber = ConfigurationManager.AppSettings["certificadoNfSeSerialNumber"];

            switch (versaoServico)
            {
                case Pelnerex.NFSe.Dominio.ObjetosValor.VersaoFiorilli.V201:

                    var servicoV201 = new ServicoNFSeFiorilliV201();

                    // As in the other Fiorilli methods, only the boolean result decides between
                    // Mensagens and ResponseContentBody.
                    if (!servicoV201.ConsultarLoteRps(uri, xmlDados, certificadoNfSeSerialNumber, username, password))
                        return servicoV201.Mensagens.ToStringList();

                    return servicoV201.ResponseContentBody;

            }

            return "Versão não implementada!";
        }

        #endregion

        /// <summary>
        /// Takes no version and calls no service, so it only shows that the endpoint answers.
        /// </summary>
        [WebMethod]
        public string Teste()
        {
            // The reply is the server's local time formatted with the current culture, so its text
            // varies with server settings.
            return DateTime.Now.ToString();
        }

    }
}
