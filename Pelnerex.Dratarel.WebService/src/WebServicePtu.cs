/*
 * Relays XML requests to outside services and returns each answer as a single string. Send turns
 * two integer codes into a PTU version and a method, and GetUrl builds the endpoint from them. It
 * then validates a machine-store certificate, deserializes the caller's XML into that version's
 * request class, posts it through ServicoSoap and parses the reply into the matching response
 * class. Sispac and the three MovimentacaoBeneficiarios methods first get a bearer token from a
 * configured login URL, then send the parsed request as JSON and convert the JSON reply back to
 * XML. Every public method catches its exceptions and returns the message text in the same string
 * result, so errors never leave as exceptions. From PTU V7000 on, SOAP failures are cut down to
 * their faultstring text by GetFaultString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Xml;
using Pelnerex.Dratarel.WebService.Sispac;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Newtonsoft.Json;
using ContentType = Pelnerex.WebService.Dominio.ObjetosValor.ContentType;

namespace Pelnerex.Dratarel.WebService
{
    /// <summary>
    /// SOAP-exposed service. Send reads the certificate, Mensagens and ResponseContentBody from the
    /// two helper objects below right after the call that fills them. The branches therefore keep a
    /// fixed order: validate, get the certificate, send, then read.
    /// </summary>
    [WebService(Namespace = "http://integracao.example/schemas")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class WebServicePtu : Pelnerex.WebService.Dominio.AnWebService
    {
        /// <summary>
        /// Used in two steps, in order. ValidaCertificado runs with a serial number taken from
        /// configuration, then GetCertificado supplies the certificate handed to SoapRequest. When
        /// validation fails, its Mensagens becomes the method result.
        /// </summary>
        private readonly ServicoCertificado servicoCertificado;
        /// <summary>
        /// Holds the outcome of the latest SoapRequest. On false, the text in Mensagens becomes the
        /// result. On true, ResponseContentBody is the body deserialized into the reply class.
        /// </summary>
        private readonly ServicoSoap servicoSoap;

        public HttpClient HttpClient;

        /// <summary>
        /// The helper objects are created per service instance, so the state they keep between
        /// calls belongs to that instance only.
        /// </summary>
        public WebServicePtu()
        {
            this.servicoCertificado = new ServicoCertificado();
            this.servicoSoap = new ServicoSoap();
            this.HttpClient = new HttpClient();
        }

        /// <summary>
        /// Forwards one PTU transaction. versao and codigoMetodo are cast straight to the VersaoPtu
        /// and CodigoMetodoPtu enums, and xml must deserialize into that version's request class
        /// for the method. The result is the reply re-serialized by ToXmlString, an empty string
        /// for a method the version does not handle, or an error text. Callers can tell success
        /// from failure only by looking at the returned string.
        /// </summary>
        [WebMethod]
        public string Send(int versao, int tipoOperacao, int codigoMetodo, string xml)
        {
            // Wraps the whole dispatch, so certificate, parsing and transport exceptions all end
            // in the catch at the bottom and come back as message text.
            try
            {
                // An int that matches no enum member still casts without error. Such a version
                // then reaches the default branch of the version switch below.
                var versaoPtu = (Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu)versao;
                // The method code is cast the same way. An unmatched value lands in the default
                // case inside the chosen version and yields an empty string.
                var codigoMetodoPtu = (Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu)codigoMetodo;
                // The URL is built before the version is checked, so GetUrl also runs for
                // unsupported versions and its result is simply not used. Example: the codes for
                // V8000 and Cancelamento give the urlWSD setting followed by
                // /ptu_V80_00/Cancelamento.
                var url = GetUrl(versaoPtu, codigoMetodoPtu);

                // Each version branch has the same shape: read the certificate serial key,
                // validate, get the certificate, then switch on the method. Versions differ in the
                // request and reply classes, the encoding argument and how SOAP failures are
                // reported.
                switch (versaoPtu)
                {
                    #region PTU V6.0

                    // Oldest layout handled. Messages are sent without the encoding argument that
                    // later versions pass, and SOAP failures return the joined Mensagens text as
                    // is, without GetFaultString. It handles thirteen methods;
                    // ComunicacaoInternacaoAlta is not among them.
                    case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V6000:
                    {
                        // V6000, V7000 and V8000 all read this key, while V9000 and later read
                        // certificadoPtuSerialNumber9000. Changing this setting therefore affects
                        // three versions at once.
                        var serialNumberCert = ConfigurationManager.AppSettings["certificadoPtuSerialNumber"];

                        // The certificate is looked up by serial number in the LocalMachine store.
                        // On failure the service's messages are joined by StringListTools and
                        // returned, and no SOAP call is made.
                        if (!this.servicoCertificado.ValidaCertificado(serialNumberCert, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
                            return StringListTools.ToStringList(this.servicoCertificado.Mensagens);

                        // Obtained only after validation returned true. The same certificate goes
                        // to whichever method branch runs next.
                        var cert = this.servicoCertificado.GetCertificado();

                        // Each case deserializes the caller's XML into the PtuV6000 request class
                        // of that name, sends it and parses the reply. Several methods share
                        // confirmacaoWS as their reply class.
                        switch (codigoMetodoPtu)
                        {
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoAutorizacao:
                            {
                                // If XmlToObject throws on the caller's XML, the catch at the end
                                // of Send returns the exception message and nothing is sent.
                                var pedidoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.pedidoAutorizacaoWS>(xml);

                                // The outgoing body is the request object serialized again by
                                // ToXmlOmitXmlDeclaration and posted as text/xml. It is rebuilt
                                // from the parsed object, not taken from the caller's string.
                                if (!this.servicoSoap.SoapRequest(url, null, pedidoAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                // Read only after SoapRequest reported success. If parsing the
                                // body throws, the outer catch turns the exception into the
                                // result.
                                var respostaPedidoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.respostaPedidoAutorizacaoWS>(this.servicoSoap.ResponseContentBody);

                                // What the caller gets is the reply object serialized by
                                // ToXmlString, not the raw body received from the remote service.
                                return respostaPedidoAutorizacao.ToXmlString();
                            }

                            // A complement request is answered with the same
                            // respostaPedidoAutorizacaoWS class used for the first authorization
                            // request.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoComplementoAutorizacao:
                            {
                                var pedidoComplementoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.pedidoComplementoAutorizacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoComplementoAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                // Same reply class as PedidoAutorizacao, so both methods return
                                // XML of the same shape.
                                var respostaPedidoComplementoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.respostaPedidoAutorizacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoComplementoAutorizacao.ToXmlString();
                            }

                            // Insistence gets only a confirmacaoWS back. Cancellation, deadline
                            // notice, audit answer and service-order authorization get the same in
                            // this version.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoInsistencia:
                            {
                                var pedidoInsistencia = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.pedidoInsistenciaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoInsistencia.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaPedidoInsistencia = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoInsistencia.ToXmlString();
                            }

                            // Cancellation goes to a path ending in /ptu_v60_00/Cancelamento, with
                            // the lowercase v that GetUrl uses only for V6000; the reply is
                            // confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.Cancelamento:
                            {
                                var cancelamento = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.cancelamentoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, cancelamento.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaCancelamento = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaCancelamento.ToXmlString();
                            }

                            // Beneficiary data query. Request and reply each have their own class;
                            // the reply is respostaConsultaDadosBeneficiarioWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosBeneficiario:
                            {
                                var consultaDadosBeneficiario = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.consultaDadosBeneficiarioWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaDadosBeneficiario.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaCosultaDadosBeneficiario = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.respostaConsultaDadosBeneficiarioWS>(this.servicoSoap.ResponseContentBody);

                                return respostaCosultaDadosBeneficiario.ToXmlString();
                            }

                            // Provider data query, answered by respostaConsultaDadosPrestadorWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosPrestador:
                            {
                                var consultaDadosPrestador = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.consultaDadosPrestadorWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaDadosPrestador.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaConsultaDadosPrestador = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.respostaConsultaDadosPrestadorWS>(this.servicoSoap.ResponseContentBody);

                                return respostaConsultaDadosPrestador.ToXmlString();
                            }

                            // Beneficiary count request, answered by
                            // respostaRequisicaoContagemBeneficiariosWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RequisicaoContagemBeneficiarios:
                            {
                                var requisicaoContagemBeneficiarios = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.requisicaoContagemBeneficiariosWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, requisicaoContagemBeneficiarios.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaRequisicaoContagemBeneficiarios = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.respostaRequisicaoContagemBeneficiariosWS>(this.servicoSoap.ResponseContentBody);

                                return respostaRequisicaoContagemBeneficiarios.ToXmlString();
                            }

                            // Transaction status query; the reply class is
                            // respostaStatusTransacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.StatusTransacao:
                            {
                                var statusTransacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.statusTransacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, statusTransacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaStatusTransacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.respostaStatusTransacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaStatusTransacao.ToXmlString();
                            }

                            // Deadline notice; its reply is parsed as confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoDecursoPrazo:
                            {
                                var comunicacaoDecursoPrazo = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.comunicacaoDecursoPrazoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, comunicacaoDecursoPrazo.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaComunicacaoDecursoPrazo = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaComunicacaoDecursoPrazo.ToXmlString();
                            }

                            // Service order, answered by the dedicated respostaOrdemServicoWS.
                            // AutorizacaoOrdemServico, further down, only receives confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.OrdemServico:
                            {
                                var ordemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.ordemServicoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, ordemServico.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.respostaOrdemServicoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaOrdemServico.ToXmlString();
                            }

                            // The ConsultaA1100 request maps to the respostaA1100WS reply class,
                            // whose name has no Consulta prefix.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaA1100:
                            {
                                var consultaA1100 = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.consultaA1100WS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaA1100.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaConsultaA1100 = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.respostaA1100WS>(this.servicoSoap.ResponseContentBody);

                                return respostaConsultaA1100.ToXmlString();
                            }

                            // Here the incoming xml is itself an audit answer,
                            // respostaAuditoriaWS, and the remote reply is a confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RespostaAuditoria:
                            {
                                var respostaAuditoria = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.respostaAuditoriaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, respostaAuditoria.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaRespostaAuditoria = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaRespostaAuditoria.ToXmlString();
                            }

                            // Service-order authorization; its reply is parsed as confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.AutorizacaoOrdemServico:
                            {
                                var autorizacaoOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.autorizacaoOrdemServicoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, autorizacaoOrdemServico.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert))
                                    return StringListTools.ToStringList(this.servicoSoap.Mensagens);

                                var respostaAutorizacaoOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaAutorizacaoOrdemServico.ToXmlString();
                            }

                            // An unhandled method code, ComunicacaoInternacaoAlta included,
                            // returns an empty string with no remote call, although the
                            // certificate has already been validated.
                            default:
                                return string.Empty;
                        }
                    }

                    #endregion

                    #region PTU V7.0

                    // From here on, each SOAP call passes ISO-8859-1 as its encoding, and a failed
                    // call's joined messages go through GetFaultString. A SOAP fault in Mensagens
                    // is thus reduced to its faultstring text, while text that is not XML passes
                    // through unchanged. This version handles fourteen methods: the thirteen of
                    // V6000 plus ComunicacaoInternacaoAlta.
                    case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V7000:
                    {
                        // Same configuration key as V6000 and V8000.
                        var serialNumberCert = ConfigurationManager.AppSettings["certificadoPtuSerialNumber"];

                        // A certificate failure still returns the joined messages directly,
                        // without going through GetFaultString.
                        if (!this.servicoCertificado.ValidaCertificado(serialNumberCert, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
                            return StringListTools.ToStringList(this.servicoCertificado.Mensagens);

                        // Taken after validation succeeded and shared by the fourteen method
                        // branches below.
                        var cert = this.servicoCertificado.GetCertificado();

                        switch (codigoMetodoPtu)
                        {
                            // Example endpoint: the urlWSD setting followed by
                            // /ptu_V70_00/PedidoAutorizacao. Request and reply use the PtuV7000
                            // classes.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoAutorizacao:
                            {
                                var pedidoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.pedidoAutorizacaoWS>(xml);

                                // If the joined messages hold a SOAP envelope whose faultstring
                                // element reads 'Invalid card', the caller receives just 'Invalid
                                // card'. A plain text message is returned as it is.
                                if (!this.servicoSoap.SoapRequest(url, null, pedidoAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                // Parsed with the PtuV7000 class of the same name, so each version
                                // keeps its own request and reply types even when the names match.
                                var respostaPedidoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.respostaPedidoAutorizacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoAutorizacao.ToXmlString();
                            }


                            // As in V6000, the complement request shares the authorization reply
                            // class.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoComplementoAutorizacao:
                            {
                                var pedidoComplementoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.pedidoComplementoAutorizacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoComplementoAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoComplementoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.respostaPedidoAutorizacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoComplementoAutorizacao.ToXmlString();
                            }

                            // Path ends in /ptu_V70_00/PedidoInsistencia; the reply is parsed as
                            // confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoInsistencia:
                            {
                                var pedidoInsistencia = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.pedidoInsistenciaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoInsistencia.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoInsistencia = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoInsistencia.ToXmlString();
                            }


                            // Cancellation in V7000; the reply is confirmacaoWS, and a fault is
                            // shown by its faultstring alone.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.Cancelamento:
                            {
                                var cancelamento = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.cancelamentoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, cancelamento.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaCancelamento = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaCancelamento.ToXmlString();
                            }


                            // Path /ptu_V70_00/ConsultaDadosBeneficiario; the reply is the
                            // PtuV7000 respostaConsultaDadosBeneficiarioWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosBeneficiario:
                            {
                                var consultaDadosBeneficiario = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.consultaDadosBeneficiarioWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaDadosBeneficiario.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaCosultaDadosBeneficiario = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.respostaConsultaDadosBeneficiarioWS>(this.servicoSoap.ResponseContentBody);

                                return respostaCosultaDadosBeneficiario.ToXmlString();
                            }


                            // Path /ptu_V70_00/ConsultaDadosPrestador; the reply is
                            // respostaConsultaDadosPrestadorWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosPrestador:
                            {
                                var consultaDadosPrestador = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.consultaDadosPrestadorWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaDadosPrestador.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaConsultaDadosPrestador = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.respostaConsultaDadosPrestadorWS>(this.servicoSoap.ResponseContentBody);

                                return respostaConsultaDadosPrestador.ToXmlString();
                            }


                            // Path /ptu_V70_00/RequisicaoContagemBeneficiarios; the reply is
                            // respostaRequisicaoContagemBeneficiariosWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RequisicaoContagemBeneficiarios:
                            {
                                var requisicaoContagemBeneficiarios = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.requisicaoContagemBeneficiariosWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, requisicaoContagemBeneficiarios.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaRequisicaoContagemBeneficiarios = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.respostaRequisicaoContagemBeneficiariosWS>(this.servicoSoap.ResponseContentBody);

                                return respostaRequisicaoContagemBeneficiarios.ToXmlString();
                            }


                            // Path /ptu_V70_00/StatusTransacao; the reply is
                            // respostaStatusTransacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.StatusTransacao:
                            {
                                var statusTransacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.statusTransacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, statusTransacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaStatusTransacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.respostaStatusTransacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaStatusTransacao.ToXmlString();
                            }


                            // Path /ptu_V70_00/ComunicacaoDecursoPrazo; the reply is
                            // confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoDecursoPrazo:
                            {
                                var comunicacaoDecursoPrazo = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.comunicacaoDecursoPrazoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, comunicacaoDecursoPrazo.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaComunicacaoDecursoPrazo = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaComunicacaoDecursoPrazo.ToXmlString();
                            }


                            // Path /ptu_V70_00/OrdemServico; the reply is respostaOrdemServicoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.OrdemServico:
                            {
                                var ordemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.ordemServicoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, ordemServico.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.respostaOrdemServicoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaOrdemServico.ToXmlString();
                            }


                            // Path /ptu_V70_00/ConsultaA1100; the reply is respostaA1100WS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaA1100:
                            {
                                var consultaA1100 = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.consultaA1100WS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaA1100.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaConsultaA1100 = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.respostaA1100WS>(this.servicoSoap.ResponseContentBody);

                                return respostaConsultaA1100.ToXmlString();
                            }


                            // Path /ptu_V70_00/RespostaAuditoria; the caller sends an audit answer
                            // and receives confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RespostaAuditoria:
                            {
                                var respostaAuditoria = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.respostaAuditoriaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, respostaAuditoria.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaRespostaAuditoria = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaRespostaAuditoria.ToXmlString();
                            }


                            // Path /ptu_V70_00/AutorizacaoOrdemServico; the reply is
                            // confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.AutorizacaoOrdemServico:
                            {
                                var autorizacaoOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.autorizacaoOrdemServicoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, autorizacaoOrdemServico.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaAutorizacaoOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaAutorizacaoOrdemServico.ToXmlString();
                            }


                            // Handled from V7000 on. For this version GetUrl keeps the capitalized
                            // method segment, giving /ptu_V70_00/ComunicacaoInternacaoAlta, and
                            // the reply is a confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoInternacaoAlta:
                            {
                                var comunicacaoInternacaoAlta = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.comunicacaoInternacaoAltaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, comunicacaoInternacaoAlta.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaComunicacaoInternacaoAlta = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaComunicacaoInternacaoAlta.ToXmlString();
                            }

                            // An unknown method code returns an empty string after the certificate
                            // check has already run.
                            default:
                                return string.Empty;
                        }
                    }

                    #endregion

                    #region PTU V8.0

                    // Same flow and encoding as V7000, with the PtuV8000 classes and the urlWSD
                    // base. Apart from the version segment, the only URL difference is the
                    // lowercase comunicacaoInternacaoAlta that GetUrl picks for this version.
                    case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V8000:
                    {
                        var serialNumberCert = ConfigurationManager.AppSettings["certificadoPtuSerialNumber"];

                        if (!this.servicoCertificado.ValidaCertificado(serialNumberCert, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
                            return StringListTools.ToStringList(this.servicoCertificado.Mensagens);

                        // The certificate is again obtained only after a successful validation.
                        var cert = this.servicoCertificado.GetCertificado();
                        switch (codigoMetodoPtu)
                        {
                            // Example endpoint: urlWSD followed by /ptu_V80_00/PedidoAutorizacao.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoAutorizacao:
                            {
                                var pedidoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.pedidoAutorizacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.respostaPedidoAutorizacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoAutorizacao.ToXmlString();
                            }

                            // The complement request again reuses the authorization reply class,
                            // here from PtuV8000.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoComplementoAutorizacao:
                            {
                                var pedidoComplementoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.pedidoComplementoAutorizacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoComplementoAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoComplementoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.respostaPedidoAutorizacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoComplementoAutorizacao.ToXmlString();
                            }

                            // Insistence answered by confirmacaoWS; path
                            // /ptu_V80_00/PedidoInsistencia.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoInsistencia:
                            {
                                var pedidoInsistencia = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.pedidoInsistenciaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoInsistencia.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoInsistencia = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoInsistencia.ToXmlString();
                            }

                            // Path /ptu_V80_00/Cancelamento; the reply is confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.Cancelamento:
                            {
                                var cancelamento = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.cancelamentoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, cancelamento.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaCancelamento = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaCancelamento.ToXmlString();
                            }

                            // Path /ptu_V80_00/ConsultaDadosBeneficiario; the reply is
                            // respostaConsultaDadosBeneficiarioWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosBeneficiario:
                            {
                                var consultaDadosBeneficiario = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.consultaDadosBeneficiarioWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaDadosBeneficiario.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaCosultaDadosBeneficiario = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.respostaConsultaDadosBeneficiarioWS>(this.servicoSoap.ResponseContentBody);

                                return respostaCosultaDadosBeneficiario.ToXmlString();
                            }

                            // Path /ptu_V80_00/ConsultaDadosPrestador; the reply is
                            // respostaConsultaDadosPrestadorWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosPrestador:
                            {
                                var consultaDadosPrestador = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.consultaDadosPrestadorWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaDadosPrestador.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaConsultaDadosPrestador = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.respostaConsultaDadosPrestadorWS>(this.servicoSoap.ResponseContentBody);

                                return respostaConsultaDadosPrestador.ToXmlString();
                            }

                            // Path /ptu_V80_00/RequisicaoContagemBeneficiarios; the reply is the
                            // matching count response class.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RequisicaoContagemBeneficiarios:
                            {
                                var requisicaoContagemBeneficiarios = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.requisicaoContagemBeneficiariosWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, requisicaoContagemBeneficiarios.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaRequisicaoContagemBeneficiarios = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.respostaRequisicaoContagemBeneficiariosWS>(this.servicoSoap.ResponseContentBody);

                                return respostaRequisicaoContagemBeneficiarios.ToXmlString();
                            }

                            // Path /ptu_V80_00/StatusTransacao; the reply is
                            // respostaStatusTransacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.StatusTransacao:
                            {
                                var statusTransacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.statusTransacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, statusTransacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaStatusTransacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.respostaStatusTransacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaStatusTransacao.ToXmlString();
                            }

                            // Path /ptu_V80_00/ComunicacaoDecursoPrazo; the reply is
                            // confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoDecursoPrazo:
                            {
                                var comunicacaoDecursoPrazo = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.comunicacaoDecursoPrazoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, comunicacaoDecursoPrazo.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaComunicacaoDecursoPrazo = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaComunicacaoDecursoPrazo.ToXmlString();
                            }

                            // Path /ptu_V80_00/OrdemServico; the reply is respostaOrdemServicoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.OrdemServico:
                            {
                                var ordemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.ordemServicoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, ordemServico.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.respostaOrdemServicoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaOrdemServico.ToXmlString();
                            }

                            // Path /ptu_V80_00/ConsultaA1100; the reply is respostaA1100WS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaA1100:
                            {
                                var consultaA1100 = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.consultaA1100WS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaA1100.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaConsultaA1100 = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.respostaA1100WS>(this.servicoSoap.ResponseContentBody);

                                return respostaConsultaA1100.ToXmlString();
                            }

                            // Path /ptu_V80_00/RespostaAuditoria; the reply is confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RespostaAuditoria:
                            {
                                var respostaAuditoria = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.respostaAuditoriaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, respostaAuditoria.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaRespostaAuditoria = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaRespostaAuditoria.ToXmlString();
                            }

                            // Path /ptu_V80_00/AutorizacaoOrdemServico; the reply is
                            // confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.AutorizacaoOrdemServico:
                            {
                                var autorizacaoOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.autorizacaoOrdemServicoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, autorizacaoOrdemServico.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaAutorizacaoOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaAutorizacaoOrdemServico.ToXmlString();
                            }

                            // For this version GetUrl gives /ptu_V80_00/comunicacaoInternacaoAlta,
                            // with a lowercase first letter, unlike V7000.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoInternacaoAlta:
                            {
                                var comunicacaoInternacaoAlta = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.comunicacaoInternacaoAltaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, comunicacaoInternacaoAlta.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaComunicacaoInternacaoAlta = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaComunicacaoInternacaoAlta.ToXmlString();
                            }

                            // An unknown method code returns an empty string with no remote call.
                            default:
                                return string.Empty;
                        }
                    }

                    #endregion

                    #region PTU V9.0

                    // V9000 changes both the endpoint base (urlWSD9000) and the certificate key
                    // (certificadoPtuSerialNumber9000), so it can be set up with its own host and
                    // certificate apart from V6000 to V8000.
                    case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V9000:
                    {
                        // V9100 and V9200 read this key as well.
                        var serialNumberCert = ConfigurationManager.AppSettings["certificadoPtuSerialNumber9000"];

                        if (!this.servicoCertificado.ValidaCertificado(serialNumberCert, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
                            return StringListTools.ToStringList(this.servicoCertificado.Mensagens);

                        // The certificate comes from the validation above, now under the V9000
                        // serial key.
                        var cert = this.servicoCertificado.GetCertificado();
                        switch (codigoMetodoPtu)
                        {
                            // Example endpoint: urlWSD9000 followed by
                            // /ptu_V90_00/PedidoAutorizacao, with the PtuV9000 classes.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoAutorizacao:
                            {
                                var pedidoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.pedidoAutorizacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.respostaPedidoAutorizacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoAutorizacao.ToXmlString();
                            }

                            // The complement request shares the PtuV9000 authorization reply
                            // class.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoComplementoAutorizacao:
                            {
                                var pedidoComplementoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.pedidoComplementoAutorizacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoComplementoAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoComplementoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.respostaPedidoAutorizacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoComplementoAutorizacao.ToXmlString();
                            }

                            // Path /ptu_V90_00/PedidoInsistencia; the reply is confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoInsistencia:
                            {
                                var pedidoInsistencia = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.pedidoInsistenciaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoInsistencia.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoInsistencia = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoInsistencia.ToXmlString();
                            }

                            // Path /ptu_V90_00/Cancelamento; the reply is confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.Cancelamento:
                            {
                                var cancelamento = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.cancelamentoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, cancelamento.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaCancelamento = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaCancelamento.ToXmlString();
                            }

                            // Path /ptu_V90_00/ConsultaDadosBeneficiario; the reply is
                            // respostaConsultaDadosBeneficiarioWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosBeneficiario:
                            {
                                var consultaDadosBeneficiario = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.consultaDadosBeneficiarioWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaDadosBeneficiario.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaCosultaDadosBeneficiario = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.respostaConsultaDadosBeneficiarioWS>(this.servicoSoap.ResponseContentBody);

                                return respostaCosultaDadosBeneficiario.ToXmlString();
                            }

                            // Path /ptu_V90_00/ConsultaDadosPrestador; the reply is
                            // respostaConsultaDadosPrestadorWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosPrestador:
                            {
                                var consultaDadosPrestador = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.consultaDadosPrestadorWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaDadosPrestador.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaConsultaDadosPrestador = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.respostaConsultaDadosPrestadorWS>(this.servicoSoap.ResponseContentBody);

                                return respostaConsultaDadosPrestador.ToXmlString();
                            }

                            // Path /ptu_V90_00/RequisicaoContagemBeneficiarios; the reply is the
                            // matching count response class.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RequisicaoContagemBeneficiarios:
                            {
                                var requisicaoContagemBeneficiarios = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.requisicaoContagemBeneficiariosWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, requisicaoContagemBeneficiarios.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaRequisicaoContagemBeneficiarios = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.respostaRequisicaoContagemBeneficiariosWS>(this.servicoSoap.ResponseContentBody);

                                return respostaRequisicaoContagemBeneficiarios.ToXmlString();
                            }

                            // Path /ptu_V90_00/StatusTransacao; the reply is
                            // respostaStatusTransacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.StatusTransacao:
                            {
                                var statusTransacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.statusTransacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, statusTransacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaStatusTransacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.respostaStatusTransacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaStatusTransacao.ToXmlString();
                            }

                            // Path /ptu_V90_00/ComunicacaoDecursoPrazo; the reply is
                            // confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoDecursoPrazo:
                            {
                                var comunicacaoDecursoPrazo = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.comunicacaoDecursoPrazoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, comunicacaoDecursoPrazo.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaComunicacaoDecursoPrazo = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaComunicacaoDecursoPrazo.ToXmlString();
                            }

                            // Path /ptu_V90_00/OrdemServico; the reply is respostaOrdemServicoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.OrdemServico:
                            {
                                var ordemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.ordemServicoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, ordemServico.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.respostaOrdemServicoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaOrdemServico.ToXmlString();
                            }

                            // Path /ptu_V90_00/ConsultaA1100; the reply is respostaA1100WS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaA1100:
                            {
                                var consultaA1100 = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.consultaA1100WS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaA1100.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaConsultaA1100 = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.respostaA1100WS>(this.servicoSoap.ResponseContentBody);

                                return respostaConsultaA1100.ToXmlString();
                            }

                            // Path /ptu_V90_00/RespostaAuditoria; the reply is confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RespostaAuditoria:
                            {
                                var respostaAuditoria = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.respostaAuditoriaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, respostaAuditoria.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaRespostaAuditoria = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaRespostaAuditoria.ToXmlString();
                            }

                            // Path /ptu_V90_00/AutorizacaoOrdemServico; the reply is
                            // confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.AutorizacaoOrdemServico:
                            {
                                var autorizacaoOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.autorizacaoOrdemServicoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, autorizacaoOrdemServico.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaAutorizacaoOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaAutorizacaoOrdemServico.ToXmlString();
                            }

                            // For V9000 the method segment is the lowercase
                            // comunicacaoInternacaoAlta, as for V8000.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoInternacaoAlta:
                            {
                                var comunicacaoInternacaoAlta = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.comunicacaoInternacaoAltaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, comunicacaoInternacaoAlta.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaComunicacaoInternacaoAlta = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaComunicacaoInternacaoAlta.ToXmlString();
                            }

                            // An unknown method code returns an empty string.
                            default:
                                return string.Empty;
                        }
                    }

                    #endregion

                    #region PTU V9.1 e V9.2

                    // V9100 and V9200 share this branch and the PtuV9100 classes, so only the URL
                    // tells them apart: /ptu_V91_00 versus /ptu_V92_00.
                    case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V9100:
                    case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V9200:
                    {
                        // Same certificate key as V9000.
                        var serialNumberCert = ConfigurationManager.AppSettings["certificadoPtuSerialNumber9000"];

                        if (!this.servicoCertificado.ValidaCertificado(serialNumberCert, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
                            return StringListTools.ToStringList(this.servicoCertificado.Mensagens);

                        // One certificate serves both versions of this branch.
                        var cert = this.servicoCertificado.GetCertificado();
                        switch (codigoMetodoPtu)
                        {
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoAutorizacao:
                            {
                                // Even under V9200 the caller's XML is parsed into the PtuV9100
                                // class, so a V9200 request has to fit that class.
                                var pedidoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.pedidoAutorizacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.respostaPedidoAutorizacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoAutorizacao.ToXmlString();
                            }

                            // The complement request shares the PtuV9100 authorization reply
                            // class.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoComplementoAutorizacao:
                            {
                                var pedidoComplementoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.pedidoComplementoAutorizacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoComplementoAutorizacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoComplementoAutorizacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.respostaPedidoAutorizacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoComplementoAutorizacao.ToXmlString();
                            }

                            // The reply is confirmacaoWS; the path segment is /ptu_V91_00 or
                            // /ptu_V92_00, depending on the version passed in.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoInsistencia:
                            {
                                var pedidoInsistencia = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.pedidoInsistenciaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, pedidoInsistencia.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaPedidoInsistencia = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaPedidoInsistencia.ToXmlString();
                            }

                            // Cancellation; the reply is confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.Cancelamento:
                            {
                                var cancelamento = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.cancelamentoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, cancelamento.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaCancelamento = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaCancelamento.ToXmlString();
                            }

                            // Beneficiary data query; the reply is
                            // respostaConsultaDadosBeneficiarioWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosBeneficiario:
                            {
                                var consultaDadosBeneficiario = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.consultaDadosBeneficiarioWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaDadosBeneficiario.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaCosultaDadosBeneficiario = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.respostaConsultaDadosBeneficiarioWS>(this.servicoSoap.ResponseContentBody);

                                return respostaCosultaDadosBeneficiario.ToXmlString();
                            }

                            // Provider data query; the reply is respostaConsultaDadosPrestadorWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosPrestador:
                            {
                                var consultaDadosPrestador = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.consultaDadosPrestadorWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaDadosPrestador.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaConsultaDadosPrestador = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.respostaConsultaDadosPrestadorWS>(this.servicoSoap.ResponseContentBody);

                                return respostaConsultaDadosPrestador.ToXmlString();
                            }

                            // Beneficiary count; the reply is
                            // respostaRequisicaoContagemBeneficiariosWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RequisicaoContagemBeneficiarios:
                            {
                                var requisicaoContagemBeneficiarios = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.requisicaoContagemBeneficiariosWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, requisicaoContagemBeneficiarios.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaRequisicaoContagemBeneficiarios = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.respostaRequisicaoContagemBeneficiariosWS>(this.servicoSoap.ResponseContentBody);

                                return respostaRequisicaoContagemBeneficiarios.ToXmlString();
                            }

                            // Transaction status; the reply is respostaStatusTransacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.StatusTransacao:
                            {
                                var statusTransacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.statusTransacaoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, statusTransacao.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaStatusTransacao = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.respostaStatusTransacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaStatusTransacao.ToXmlString();
                            }

                            // Deadline notice; the reply is confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoDecursoPrazo:
                            {
                                var comunicacaoDecursoPrazo = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.comunicacaoDecursoPrazoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, comunicacaoDecursoPrazo.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaComunicacaoDecursoPrazo = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaComunicacaoDecursoPrazo.ToXmlString();
                            }

                            // Service order; the reply is respostaOrdemServicoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.OrdemServico:
                            {
                                var ordemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.ordemServicoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, ordemServico.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.respostaOrdemServicoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaOrdemServico.ToXmlString();
                            }

                            // A1100 query; the reply is respostaA1100WS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaA1100:
                            {
                                var consultaA1100 = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.consultaA1100WS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, consultaA1100.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaConsultaA1100 = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.respostaA1100WS>(this.servicoSoap.ResponseContentBody);

                                return respostaConsultaA1100.ToXmlString();
                            }

                            // Audit answer sent, confirmacaoWS received.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RespostaAuditoria:
                            {
                                var respostaAuditoria = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.respostaAuditoriaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, respostaAuditoria.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaRespostaAuditoria = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaRespostaAuditoria.ToXmlString();
                            }

                            // Service-order authorization; the reply is confirmacaoWS.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.AutorizacaoOrdemServico:
                            {
                                var autorizacaoOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.autorizacaoOrdemServicoWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, autorizacaoOrdemServico.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaAutorizacaoOrdemServico = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaAutorizacaoOrdemServico.ToXmlString();
                            }

                            // The path differs by version: for V9100 it ends in
                            // /ptu_V91_00/ComunicacaoInternacaoAlta, and for V9200 in
                            // /ptu_V92_00/comunicacaoInternacaoAlta.
                            case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoInternacaoAlta:
                            {
                                var comunicacaoInternacaoAlta = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.comunicacaoInternacaoAltaWS>(xml);

                                if (!this.servicoSoap.SoapRequest(url, null, comunicacaoInternacaoAlta.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, cert, encoding: Encoding.GetEncoding("ISO-8859-1")))
                                    return GetFaultString(StringListTools.ToStringList(this.servicoSoap.Mensagens));

                                var respostaComunicacaoInternacaoAlta = XmlTools.XmlToObject<Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100.confirmacaoWS>(this.servicoSoap.ResponseContentBody);

                                return respostaComunicacaoInternacaoAlta.ToXmlString();
                            }

                            // An unknown method code returns an empty string.
                            default:
                                return string.Empty;
                        }
                    }

                    #endregion

                    // Any other version gets a Portuguese message built from the version's
                    // GetDescription text, without a certificate check or a remote call.
                    default:
                        return $"A versão {versaoPtu.GetDescription()} do PTU não está homologada!";
                }
            }
            catch (Exception ex)
            {
                // Returns the exception message, then ' - ', then the inner exception's message.
                // With no inner exception the null-conditional gives null, which concatenates as
                // nothing. Example: 'Bad XML' with no inner exception becomes 'Bad XML - '.
                return ex.Message + " - " + ex.InnerException?.Message;
            }

        }


        /// <summary>
        /// Queries a package in two HTTP steps. A JSON login returns a session cookie and an access
        /// token, then a JSON POST of the caller's query carries both. The caller sends XML and
        /// receives XML, or an error text.
        /// </summary>
        [WebMethod]
        public string Sispac(string consultaPacoteXml)
        {
            try
            {
                // Parsed before any request is made. If this throws, the catch returns the message
                // and nothing is sent.
                var consulta = XmlTools.XmlToObject<Consulta>(consultaPacoteXml);

                // Login URL and credentials come from appSettings. A missing URL makes new Uri
                // throw, and the method returns that exception's message.
                var urlAutenticacao = ConfigurationManager.AppSettings["sisPacUrlAutenticacao"];
                var username = ConfigurationManager.AppSettings["sisPacUsername"];
                var password = ConfigurationManager.AppSettings["sisPacPassword"];

                // Both steps use POST. This first request carries only the login body.
                var request = new HttpRequestMessage { RequestUri = new Uri(urlAutenticacao), Method = HttpMethod.Post };

                // The login body is the AuthEnvio object serialized as UTF-8 JSON.
                var authEnvio = JsonConvert.SerializeObject(new AuthEnvio(username, password));
                request.Content = new StringContent(authEnvio, Encoding.UTF8, "application/json");

                // Handler and client are disposed when the method returns, so the login cookie and
                // token last only for this one call.
                using (var handler = new HttpClientHandler())
                {
                    // Automatic cookie handling is off, so the handler does not store the login
                    // reply's Set-Cookie. The code copies it onto the second request by hand.
                    handler.UseCookies = false;

                    using (var http = new HttpClient(handler))
                    {
                        // Blocks on the async send with Result. A transport failure arrives as an
                        // AggregateException, whose Message is what the catch returns.
                        var httpResult = http.SendAsync(request).Result;

                        // Only a success status goes on to the query. Otherwise the login body is
                        // returned without parsing.
                        if (httpResult.IsSuccessStatusCode)
                        {
                            // Takes the first Set-Cookie value and splits it on ';' to drop
                            // attributes such as Path. Example: 'SID=abc123; Path=/; HttpOnly'
                            // splits into three parts, and the first, 'SID=abc123', becomes the
                            // cookie. With no Set-Cookie header the default pair has a null Value,
                            // the LINQ call throws, and the catch turns that into the result.
                            var setCookieKeyValueInHeader = httpResult.Headers.FirstOrDefault(x => x.Key == "Set-Cookie").Value.FirstOrDefault().Split(';');
                            var cookievalue = setCookieKeyValueInHeader.FirstOrDefault();
                            // The body is read from the same login response after the cookie has
                            // been taken.
                            var result = httpResult.Content.ReadAsStringAsync().Result;

                            // access_token from the login JSON becomes the bearer token. If the
                            // body maps to null, reading the token throws and the catch returns
                            // the message.
                            var authRetorno = JsonConvert.DeserializeObject<AuthRetorno>(result);

                            // If this setting is missing, the ?? below passes an empty string to
                            // new Uri, which throws UriFormatException; the catch returns its
                            // message.
                            var urlConsulta = ConfigurationManager.AppSettings["sisPacUrlConsultaPacote"];

                            // The cookie and the bearer token are set as client defaults here and
                            // again on request2 itself.
                            http.DefaultRequestHeaders.Add("Cookie", cookievalue);
                            http.DefaultRequestHeaders.Add("Authorization", $"Bearer {authRetorno.access_token}");

                            // HttpRequestHeader.Authorization.ToString() gives the header name
                            // 'Authorization', so this request carries the same bearer value as
                            // the defaults.
                            var request2 = new HttpRequestMessage
                            {
                                RequestUri = new Uri(urlConsulta ?? ""),
                                Method = HttpMethod.Post,
                                Headers =
                                {
                                    {HttpRequestHeader.Authorization.ToString(), $"Bearer {authRetorno.access_token}"},
                                    {"Cookie", cookievalue}
                                }
                            };

                            // The query is sent as JSON, so the caller's XML reaches the remote
                            // side only through Consulta's serialized properties.
                            var json = JsonConvert.SerializeObject(consulta);
                            request2.Content = new StringContent(json, Encoding.UTF8, "application/json");

                            // The query reply is read without looking at its status code. Its JSON
                            // is mapped onto Retorno and serialized to XML for the caller.
                            return JsonConvert.DeserializeObject<Retorno>(http.SendAsync(request2).Result.Content.ReadAsStringAsync().Result).ToXmlOmitXmlDeclaration(true, true, true);
                        }

                        // A failed login returns the server's body text as is, whatever its
                        // format.
                        return httpResult.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Sends a beneficiary registration movement as an HTTP POST. Login uses client credentials
        /// plus a client certificate loaded from disk. The movement then travels as JSON with a
        /// bearer token.
        /// </summary>
        [WebMethod]
        public string MovimentacaoBeneficiariosPost(string movimentacaoXml)
        {
            try
            {
                // Parsed before any request. If parsing throws, the catch returns the message and
                // nothing is sent.
                var consulta = XmlTools.XmlToObject<CadBenef.MovimentacaoCadastralEnvio>(movimentacaoXml);
                var urlAutenticacao = ConfigurationManager.AppSettings["cadBenefUrlAutenticacao"];
                var clientId = ConfigurationManager.AppSettings["cadBenefClientId"];
                var clientSecret = ConfigurationManager.AppSettings["cadBenefClientSecret"];
                // The login request is a POST. Its Authorization header and body are added below.
                var request = new HttpRequestMessage { RequestUri = new Uri(urlAutenticacao), Method = HttpMethod.Post };

                // Credentials are joined as clientId:clientSecret, taken as ISO-8859-1 bytes and
                // Base64 encoded for Basic authentication. Example: client 'a' and secret 'b' give
                // 'a:b', bytes 61 3A 62, Base64 'YTpi', header 'Basic YTpi'. A missing setting
                // interpolates as empty text, giving ':' when both are absent.
                var encodedCredentials = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes($"{clientId}:{clientSecret}"));
                request.Headers.Add("Authorization", $"Basic {encodedCredentials}");

                // The same credentials are also sent in the JSON body through AuthEnvioCB,
                // alongside the Basic header.
                var authEnvio = JsonConvert.SerializeObject(new CadBenef.AuthEnvioCB(clientId, clientSecret));
                request.Content = new StringContent(authEnvio, Encoding.UTF8, "application/json");

                using (var handler = new HttpClientHandler())
                {
                    // Manual mode makes the handler present the certificates added to
                    // ClientCertificates below rather than choosing one itself.
                    handler.ClientCertificateOptions = ClientCertificateOption.Manual;
                    // ServicePointManager.SecurityProtocol is a static, process-wide setting.
                    // Setting TLS 1.2 here also affects connections the application opens
                    // afterwards elsewhere.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    // The certificate file is expected at Cert/Cert.pfx under the application base
                    // directory. If it is absent or the password does not match, the
                    // X509Certificate2 constructor throws and the method returns that message.
                    var certPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cert", "Cert.pfx");
                    // A missing password setting falls back to an empty string rather than null.
                    var certPassword = ConfigurationManager.AppSettings["cadBenefCertPassword"] ?? "";
                    handler.ClientCertificates.Add(new X509Certificate2(certPath,
                        certPassword));

                    using (var http = new HttpClient(handler))
                    {
                        // Login call, blocking on Result like the other network calls in this
                        // method.
                        var httpResult = http.SendAsync(request).Result;

                        // Only a successful login leads to the movement request.
                        if (httpResult.IsSuccessStatusCode)
                        {
                            // Only access_token is used from the login reply. A null result makes
                            // the next use of it throw, and the catch returns the message.
                            var authRetorno =
                                JsonConvert.DeserializeObject<CadBenef.AuthRetornoCB>(httpResult.Content
                                    .ReadAsStringAsync().Result);

                            // Movement endpoint. POST uses it as configured, while PATCH and
                            // DELETE append the card number.
                            var urlConsulta = ConfigurationManager.AppSettings["cadBenefUrlMovimentacao"];

                            // The bearer token goes on the client defaults and again on request2.
                            http.DefaultRequestHeaders.Add("Authorization",
                                $"Bearer {authRetorno.access_token}");

                            var request2 = new HttpRequestMessage
                            {
                                RequestUri = new Uri(urlConsulta ?? ""),
                                Method = HttpMethod.Post,
                                Headers =
                                {
                                    {
                                        HttpRequestHeader.Authorization.ToString(),
                                        $"Bearer {authRetorno.access_token}"
                                    }
                                }
                            };

                            // The whole parsed movement is the JSON body.
                            var json = JsonConvert.SerializeObject(consulta);
                            request2.Content = new StringContent(json, Encoding.UTF8, "application/json");

                            // The reply body is mapped onto MovimentacaoCadastralRetorno whatever
                            // its status and returned as XML. Unlike the DELETE method, an empty
                            // mapping is not replaced with error details.
                            return JsonConvert.DeserializeObject<CadBenef.MovimentacaoCadastralRetorno>(http
                                .SendAsync(request2).Result.Content.ReadAsStringAsync().Result)
                                .ToXmlOmitXmlDeclaration(true, true, true);
                        }

                        // A failed login returns the raw login body.
                        return httpResult.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Same login, certificate and TLS setup as the POST method, but it updates an existing
        /// beneficiary with an HTTP PATCH addressed by card number.
        /// </summary>
        [WebMethod]
        public string MovimentacaoBeneficiariosPatch(string movimentacaoXml)
        {
            try
            {
                // Besides the body, the parsed movement supplies the card number for the URL, so
                // dadosBeneficiario has to be present.
                var consulta = XmlTools.XmlToObject<CadBenef.MovimentacaoCadastralEnvio>(movimentacaoXml);
                var urlAutenticacao = ConfigurationManager.AppSettings["cadBenefUrlAutenticacao"];
                var clientId = ConfigurationManager.AppSettings["cadBenefClientId"];
                var clientSecret = ConfigurationManager.AppSettings["cadBenefClientSecret"];
                var request = new HttpRequestMessage { RequestUri = new Uri(urlAutenticacao), Method = HttpMethod.Post };

                var encodedCredentials = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes($"{clientId}:{clientSecret}"));
                request.Headers.Add("Authorization", $"Basic {encodedCredentials}");

                var authEnvio = JsonConvert.SerializeObject(new CadBenef.AuthEnvioCB(clientId, clientSecret));
                request.Content = new StringContent(authEnvio, Encoding.UTF8, "application/json");

                using (var handler = new HttpClientHandler())
                {
                    handler.ClientCertificateOptions = ClientCertificateOption.Manual;
                    // Assigns the same process-wide protocol setting as the POST method.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    // Same certificate file and password setting as the POST method.
                    var certPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cert", "Cert.pfx");
                    var certPassword = ConfigurationManager.AppSettings["cadBenefCertPassword"] ?? "";
                    handler.ClientCertificates.Add(new X509Certificate2(certPath,
                        certPassword));

                    using (var http = new HttpClient(handler))
                    {
                        // If sending fails, the AggregateException message becomes the result.
                        var httpResult = http.SendAsync(request).Result;

                        if (httpResult.IsSuccessStatusCode)
                        {
                            var authRetorno =
                                JsonConvert.DeserializeObject<CadBenef.AuthRetornoCB>(httpResult.Content
                                    .ReadAsStringAsync().Result);

                            var urlConsulta = ConfigurationManager.AppSettings["cadBenefUrlMovimentacao"];

                            // The card number becomes the last path segment. Example: a configured
                            // base of {base}/movimentacoes and card 00123 give
                            // {base}/movimentacoes/00123. If dadosBeneficiario is null this line
                            // throws and the catch returns the message.
                            urlConsulta = $"{urlConsulta}/{consulta.dadosBeneficiario.carteirinhaBeneficiario}";

                            http.DefaultRequestHeaders.Add("Authorization",
                                $"Bearer {authRetorno.access_token}");

                            // The PATCH verb is built from its name with new HttpMethod; the
                            // bearer token is set here as well as on the client defaults.
                            var request2 = new HttpRequestMessage
                            {
                                RequestUri = new Uri(urlConsulta ?? ""),
                                Method = new HttpMethod("PATCH"),
                                Headers =
                                {
                                    {
                                        HttpRequestHeader.Authorization.ToString(),
                                        $"Bearer {authRetorno.access_token}"
                                    }
                                }
                            };

                            // The full movement, card number included, is also sent as the JSON
                            // body.
                            var json = JsonConvert.SerializeObject(consulta);
                            request2.Content = new StringContent(json, Encoding.UTF8, "application/json");

                            // The reply is mapped onto MovimentacaoCadastralRetorno and serialized
                            // to XML, as in the POST method.
                            return JsonConvert.DeserializeObject<CadBenef.MovimentacaoCadastralRetorno>(http
                                .SendAsync(request2).Result.Content.ReadAsStringAsync().Result)
                                .ToXmlOmitXmlDeclaration(true, true, true);
                        }

                        // A failed login returns the raw login body.
                        return httpResult.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Removes a beneficiary with an HTTP DELETE whose parameters travel in the query string
        /// instead of a body. If the reply does not fit the usual return shape, it is reread as an
        /// error list and turned into a status entry, so the caller still receives
        /// MovimentacaoCadastralRetorno XML.
        /// </summary>
        [WebMethod]
        public string MovimentacaoBeneficiariosDelete(string movimentacaoXml)
        {
            try
            {
                // The parsed movement supplies every query parameter. It is not sent as JSON in
                // this method.
                var consulta = XmlTools.XmlToObject<CadBenef.MovimentacaoCadastralEnvio>(movimentacaoXml);
                var urlAutenticacao = ConfigurationManager.AppSettings["cadBenefUrlAutenticacao"];
                var clientId = ConfigurationManager.AppSettings["cadBenefClientId"];
                var clientSecret = ConfigurationManager.AppSettings["cadBenefClientSecret"];
                var request = new HttpRequestMessage { RequestUri = new Uri(urlAutenticacao), Method = HttpMethod.Post };

                // Same Basic credential encoding as the POST method.
                var encodedCredentials = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes($"{clientId}:{clientSecret}"));
                request.Headers.Add("Authorization", $"Basic {encodedCredentials}");

                var authEnvio = JsonConvert.SerializeObject(new CadBenef.AuthEnvioCB(clientId, clientSecret));
                request.Content = new StringContent(authEnvio, Encoding.UTF8, "application/json");

                using (var handler = new HttpClientHandler())
                {
                    handler.ClientCertificateOptions = ClientCertificateOption.Manual;
                    // Assigns the same process-wide protocol setting as the other movement
                    // methods.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    var certPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cert", "Cert.pfx");
                    var certPassword = ConfigurationManager.AppSettings["cadBenefCertPassword"] ?? "";
                    handler.ClientCertificates.Add(new X509Certificate2(certPath,
                        certPassword));

                    using (var http = new HttpClient(handler))
                    {
                        // Login call; blocks on Result.
                        var httpResult = http.SendAsync(request).Result;

                        if (httpResult.IsSuccessStatusCode)
                        {
                            var authRetorno =
                                JsonConvert.DeserializeObject<CadBenef.AuthRetornoCB>(httpResult.Content
                                    .ReadAsStringAsync().Result);

                            var urlConsulta = ConfigurationManager.AppSettings["cadBenefUrlMovimentacao"];
                            // Path and query string are built by joining strings, each value
                            // inserted as its string form. Example: card 00123, transaction 77 and
                            // origin 0001 give
                            // {base}/00123?codigoControleTransacao=77&codigoDaldarenOrigem=0001&...
                            // and so on.
                            urlConsulta = $"{urlConsulta}/{consulta.dadosBeneficiario.carteirinhaBeneficiario}";
                            urlConsulta = $"{urlConsulta}?codigoControleTransacao={consulta.cabecalho.codigoControleTransacao}";
                            // cabecalho and its daldaren child must both be present. A null at
                            // either level throws, and the catch returns the message.
                            urlConsulta = $"{urlConsulta}&codigoDaldarenOrigem={consulta.cabecalho.daldaren.codigoDaldarenOrigem}";
                            urlConsulta = $"{urlConsulta}&codigoControleDaldarenBrasil={consulta.dadosBeneficiario.codigoControleDaldarenBrasil}";
                            // Built with '+' instead of interpolation, which gives the same text.
                            // A null value adds nothing, leaving 'motivoExclusaoBeneficiario='
                            // empty.
                            urlConsulta = $"{urlConsulta}&motivoExclusaoBeneficiario=" + consulta.dadosBeneficiario.motivoExclusaoBeneficiario;
                            urlConsulta = $"{urlConsulta}&dataExclusaoBeneficiario={consulta.dadosBeneficiario.dataExclusaoBeneficiario}";
                            // dadosPlano must be present as well. Its dataFimVigencia is the last
                            // parameter.
                            urlConsulta = $"{urlConsulta}&dataFimVigencia=" + consulta.dadosPlano.dataFimVigencia;

                            // Unlike POST and PATCH, the bearer token is set only on this request,
                            // not on the client defaults, and no content is attached.
                            var request2 = new HttpRequestMessage
                            {
                                RequestUri = new Uri(urlConsulta ?? ""),
                                Method = new HttpMethod("DELETE"),
                                Headers =
                                {
                                    {
                                        HttpRequestHeader.Authorization.ToString(),
                                        $"Bearer {authRetorno.access_token}"
                                    }
                                }
                            };

                            // Kept as a string because it may be deserialized twice: once as the
                            // normal return and, if that comes back empty, once as an error list.
                            var resultadoString = http.SendAsync(request2).Result.Content.ReadAsStringAsync().Result;

                            var result = JsonConvert.DeserializeObject<CadBenef.MovimentacaoCadastralRetorno>(resultadoString);

                            // If neither expected section is present, the body is treated as an
                            // error reply. If the body is empty, DeserializeObject returns null
                            // and this test throws, which ends in the catch.
                            if (result.dadosBeneficiario is null && result.compartilhamentoRisco is null)
                            {
                                // The same text is read again as RetornoCB to reach its errors
                                // list.
                                var retornoErro = JsonConvert.DeserializeObject<CadBenef.RetornoCB>(resultadoString);

                                // Only a non-null error object replaces dadosBeneficiario.
                                // Otherwise the empty result is serialized as it is.
                                if (retornoErro != null)
                                {
                                    // Builds one status entry marked 'E' from the first error's
                                    // code and message. The null-conditionals leave both fields
                                    // null when errors is null or empty. Example: errors
                                    // [{code:'404', message:'Not found'}] becomes status 'E',
                                    // codigoMensagem '404', descricaoMensagem 'Not found'.
                                    result.dadosBeneficiario = new CadBenef.DadosBeneficiario
                                    {
                                        statusProcessamento = new List<CadBenef.StatusProcessamento>
                                        {
                                            new CadBenef.StatusProcessamento
                                            {
                                                status = "E",
                                                codigoMensagem = retornoErro.errors?.FirstOrDefault()?.code,
                                                descricaoMensagem = retornoErro.errors?.FirstOrDefault()?.message
                                            }
                                        }
                                    };
                                }
                            }

                            // Returns either the normal reply or the one with the added error
                            // entry, serialized to XML.
                            return result.ToXmlOmitXmlDeclaration(true, true, true);
                        }

                        // A failed login returns the raw login body.
                        return httpResult.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Builds the SOAP endpoint as base/versionSegment/methodSegment. The base is urlWSD for
        /// V6000 to V8000 and urlWSD9000 for V9000, V9100 and V9200. Example: V9200 with
        /// StatusTransacao gives the urlWSD9000 value followed by /ptu_V92_00/StatusTransacao.
        /// </summary>
        private static string GetUrl(Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu versaoPtu, Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu codigoMetodoPtu)
        {
            // Stays empty for versions not listed, which gives a URL that starts with '/'.
            var url = string.Empty;

            string strVersaoPtu;

            switch (versaoPtu)
            {
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V6000:
                    // V6000's segment is written with a lowercase v; the later versions use an
                    // uppercase V.
                    strVersaoPtu = "ptu_v60_00"; url = ConfigurationManager.AppSettings["urlWSD"]; break;

                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V7000:
                    strVersaoPtu = "ptu_V70_00"; url = ConfigurationManager.AppSettings["urlWSD"]; break;

                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V8000:
                    strVersaoPtu = "ptu_V80_00"; url = ConfigurationManager.AppSettings["urlWSD"]; break;

                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V9000:
                    // From V9000 on, the base changes to the urlWSD9000 setting.
                    strVersaoPtu = "ptu_V90_00"; url = ConfigurationManager.AppSettings["urlWSD9000"]; break;

                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V9100:
                    strVersaoPtu = "ptu_V91_00"; url = ConfigurationManager.AppSettings["urlWSD9000"]; break;

                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V9200:
                    strVersaoPtu = "ptu_V92_00"; url = ConfigurationManager.AppSettings["urlWSD9000"]; break;

                // For an unknown version both base and version segment are empty, giving for
                // example '//PedidoAutorizacao'. Send never posts to it, because its own version
                // switch returns first.
                default:
                    strVersaoPtu = string.Empty; break;
            }

            string strCodigoMetodoPtu;

            // Each method segment matches the enum member's name, except
            // ComunicacaoInternacaoAlta, whose casing depends on the version.
            switch (codigoMetodoPtu)
            {
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoAutorizacao:
                    strCodigoMetodoPtu = "PedidoAutorizacao"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoComplementoAutorizacao:
                    strCodigoMetodoPtu = "PedidoComplementoAutorizacao"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.PedidoInsistencia:
                    strCodigoMetodoPtu = "PedidoInsistencia"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.Cancelamento:
                    strCodigoMetodoPtu = "Cancelamento"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosBeneficiario:
                    strCodigoMetodoPtu = "ConsultaDadosBeneficiario"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaDadosPrestador:
                    strCodigoMetodoPtu = "ConsultaDadosPrestador"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RequisicaoContagemBeneficiarios:
                    strCodigoMetodoPtu = "RequisicaoContagemBeneficiarios"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.StatusTransacao:
                    strCodigoMetodoPtu = "StatusTransacao"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoDecursoPrazo:
                    strCodigoMetodoPtu = "ComunicacaoDecursoPrazo"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.OrdemServico:
                    strCodigoMetodoPtu = "OrdemServico"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ConsultaA1100:
                    strCodigoMetodoPtu = "ConsultaA1100"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.AutorizacaoOrdemServico:
                    strCodigoMetodoPtu = "AutorizacaoOrdemServico"; break;
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.RespostaAuditoria:
                    strCodigoMetodoPtu = "RespostaAuditoria"; break;
                // V8000, V9000 and V9200 get the lowercase 'comunicacaoInternacaoAlta', while
                // V6000, V7000 and V9100 get 'ComunicacaoInternacaoAlta'. Send has no V6000 case
                // for this method.
                case Daldaren.Brasil.Ptu.Dominio.ObjetosValor.CodigoMetodoPtu.ComunicacaoInternacaoAlta:
                    strCodigoMetodoPtu = versaoPtu == Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V9200 || versaoPtu == Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V9000 || versaoPtu == Daldaren.Brasil.Ptu.Dominio.ObjetosValor.VersaoPtu.V8000 ? "comunicacaoInternacaoAlta" : "ComunicacaoInternacaoAlta"; break;
                // An unknown method code leaves the last segment empty, for example
                // '{base}/ptu_V80_00/'. Send returns an empty string for such a code before any
                // call.
                default:
                    strCodigoMetodoPtu = string.Empty; break;
            }

            // Segments are joined with '/' exactly as given, so a base configured with a trailing
            // '/' shows up as '//' in the result.
            return $"{url}/{strVersaoPtu}/{strCodigoMetodoPtu}";
        }

        /// <summary>
        /// Returns the text of the first faultstring element in an XML string, or the input
        /// unchanged when it is not XML or has no such element.
        /// </summary>
        private static string GetFaultString(string input)
        {
            try
            {
                var faultstringTags = new XmlDocument();
                // LoadXml throws on text that is not well-formed XML, such as a plain error
                // message. The catch then hands back the input.
                faultstringTags.LoadXml(input);
                // Elements are matched by qualified name, so an unprefixed faultstring is found
                // but a prefixed one such as soap:faultstring is not. When none exists the indexer
                // returns null, InnerXml throws, and the input comes back. InnerXml keeps any
                // markup nested inside the element.
                return faultstringTags.GetElementsByTagName("faultstring")[0].InnerXml;
            }
            catch (Exception )
            {
                // Any failure, whether parsing or a missing element, falls back to the original
                // text.
                return input;
            }
        }
    }
}
