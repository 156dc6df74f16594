/*
 * Routes TISS eligibility, guide, lot, cancellation and statement requests to one of seven
 * versioned Dratarel adapters, chosen by the insurer's VersaoTiss, and maps each reply back onto
 * the domain entity. Most guide methods first require SistemaIntegracao.Dratarel. An unsupported
 * system or version adds a message to Mensagens and returns before any call goes out. After a
 * reply, the sent and returned XML are passed to the ServicoXml service for that guide type, and
 * then status, numbers, dates, denials and quantities are copied over. Errors reach the caller
 * through Mensagens. The billing statement call posts SOAP through ServicoSoap instead of an
 * adapter.
 */
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Services.Protocols;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Integracao;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.Dratarel;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ViewModels;
using EquipeSadt = Pelnerex.LorlaTec.Dominio.Entidades.EquipeSadt;
using Profissional = Pelnerex.LorlaTec.Dominio.Entidades.Profissional;
using CabecalhoIntegracao = Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Cabecalho;
using ErroResposta = Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Erro;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa;

namespace Pelnerex.LorlaTec.Integracao
{
    /// <summary>
    /// Sends TISS requests to the adapter for the insurer's version. It logs each exchange through
    /// the XML services and copies the operator's reply onto the domain entities. Only insurers on
    /// the Dratarel integration are served by the guide methods.
    /// </summary>
    public class ServicoIntegracaoTiss : IServicoIntegracaoTiss
    {
        /// <summary>
        /// One adapter per TISS version. Each method picks the field whose suffix matches the
        /// VersaoTiss case. The set of cases differs by method: consultation and SpSadt
        /// authorisation cover all seven, hospitalisation guides start at V30302, and procedure
        /// authorisation, status and generic cancellation start at V30303.
        /// </summary>
        private readonly Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30201 _dratarel30201;
        private readonly Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30301 _dratarel30301;
        private readonly Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30302 _dratarel30302;
        private readonly Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30303 _dratarel30303;
        private readonly Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30401 _dratarel30401;
        private readonly Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30500 _dratarel30500;
        private readonly Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel40100 _dratarel40100;
        /// <summary>
        /// Services that receive the guide entity, the raw request and reply XML, and the user
        /// login after each operator exchange. That ties every exchange to the guide and the user
        /// who made it. One service exists per guide kind, plus one for eligibility.
        /// </summary>
        private readonly ServicoXmlElegibilidade _servicoXmlElegibilidade;
        private readonly ServicoXmlGuiaConsulta _servicoXmlGuiaConsulta;
        private readonly ServicoXmlGuiaSpSadt _servicoXmlGuiaSpSadt;
        /// <summary>
        /// Used only by SolicitacaoDemonstrativoCobranca. Its Mensagens and ResponseContentBody are
        /// read after SoapRequest returns, so the same instance carries state from the request to
        /// the reading of its result.
        /// </summary>
        private readonly ServicoSoap _servicoSoap;
        private readonly ServicoXmlGuiaInternacao _servicoXmlGuiaInternacao;

        /// <summary>
        /// Collects the outcome of every call on this instance. Each method appends entries and
        /// nothing in this class clears the list, so a caller that reuses the instance also sees
        /// earlier messages unless it resets the property through the public setter. Each entry
        /// pairs an exception with an HTTP status. The status is mostly 500, with 422 for an error
        /// body in the billing statement reply.
        /// </summary>
        public List<Retorno> Mensagens { get; set; } = new();

        /// <summary>
        /// Plain field assignment with no checks. A null dependency only surfaces when a method
        /// reaches the case that uses it. Methods with a try block then turn the
        /// NullReferenceException into a message; the two statement overloads have no try block.
        /// </summary>
        public ServicoIntegracaoTiss(
            Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30201 dratarel30201,
            Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30301 dratarel30301,
            Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30302 dratarel30302,
            Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30303 dratarel30303,
            Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30401 dratarel30401,
            Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel30500 dratarel30500,
            Pelnerex.LorlaTec.Integracao.Dratarel.Dratarel40100 dratarel40100,
            ServicoXmlElegibilidade servicoXmlElegibilidade,
            ServicoXmlGuiaConsulta servicoXmlGuiaConsulta,
            ServicoXmlGuiaSpSadt servicoXmlGuiaSpSadt,
            ServicoSoap servicoSoap,
            ServicoXmlGuiaInternacao servicoXmlGuiaInternacao)
        {
            _dratarel30201 = dratarel30201;
            _dratarel30301 = dratarel30301;
            _dratarel30302 = dratarel30302;
            _dratarel30303 = dratarel30303;
            _dratarel30401 = dratarel30401;
            _dratarel30500 = dratarel30500;
            _dratarel40100 = dratarel40100;
            _servicoXmlElegibilidade = servicoXmlElegibilidade;
            _servicoXmlGuiaConsulta = servicoXmlGuiaConsulta;
            _servicoXmlGuiaSpSadt = servicoXmlGuiaSpSadt;
            _servicoSoap = servicoSoap;
            _servicoXmlGuiaInternacao = servicoXmlGuiaInternacao;
        }

        /// <summary>
        /// Checks a beneficiary card with the operator and writes the reply back into the same
        /// XmlElegibilidade. Card number, card validity, beneficiary name, CNS number and denial
        /// reasons replace whatever the caller supplied, and the XML pair is stored with the user
        /// login. The adapter receives this instance's Mensagens list, so anything it records lands
        /// in the list the caller reads.
        /// </summary>
        public void PedidoElegibilidade(XmlElegibilidade xmlElegibilidade, ContratadoConvenio contratadoConvenio,
            string usuarioLogin)
        {
            try
            {
                // Only Dratarel insurers enter the switch. Any other integration system skips it
                // and reaches the not-homologated message after it.
                if (contratadoConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    switch (contratadoConvenio.Convenio.VersaoTiss)
                    {
                        // All seven cases run the same copy-and-store sequence and differ only in
                        // the adapter field. A new VersaoTiss value needs its own case here, or it
                        // falls to default.
                        case VersaoTiss.V30201:
                            {
                                var e = _dratarel30201.VerificaElegibilidade(xmlElegibilidade.NumeroCarteira,
                                    xmlElegibilidade.SequencialTransacao, contratadoConvenio, Mensagens);
                                // The reply is copied before Inclui, so the stored record already
                                // holds the operator's answer, including the card number as the
                                // operator returned it.
                                xmlElegibilidade.XmlEnvio = e.XmlEnvio;
                                xmlElegibilidade.XmlRetorno = e.XmlRetorno;
                                xmlElegibilidade.NumeroCarteira = e.NumeroCarteira;
                                xmlElegibilidade.ValidadeCarteira = e.ValidadeCarteira;
                                xmlElegibilidade.NomeBeneficiario = e.NomeBeneficiario;
                                xmlElegibilidade.NumeroCns = e.NumeroCns;
                                xmlElegibilidade.MotivosNegativa = e.MotivosNegativa;
                                // The record is stored only after a successful adapter call. If
                                // VerificaElegibilidade throws, nothing is stored and the catch
                                // adds the error message instead.
                                _servicoXmlElegibilidade.Inclui(xmlElegibilidade, usuarioLogin);
                                // This return is what keeps a successful check from reaching the
                                // not-homologated message that follows the switch.
                                return;
                            }
                        case VersaoTiss.V30301:
                            {
                                var e = _dratarel30301.VerificaElegibilidade(xmlElegibilidade.NumeroCarteira,
                                    xmlElegibilidade.SequencialTransacao, contratadoConvenio, Mensagens);
                                xmlElegibilidade.XmlEnvio = e.XmlEnvio;
                                xmlElegibilidade.XmlRetorno = e.XmlRetorno;
                                xmlElegibilidade.NumeroCarteira = e.NumeroCarteira;
                                xmlElegibilidade.ValidadeCarteira = e.ValidadeCarteira;
                                xmlElegibilidade.NomeBeneficiario = e.NomeBeneficiario;
                                xmlElegibilidade.NumeroCns = e.NumeroCns;
                                xmlElegibilidade.MotivosNegativa = e.MotivosNegativa;
                                _servicoXmlElegibilidade.Inclui(xmlElegibilidade, usuarioLogin);
                                return;
                            }
                        case VersaoTiss.V30302:
                            {
                                var e = _dratarel30302.VerificaElegibilidade(xmlElegibilidade.NumeroCarteira,
                                    xmlElegibilidade.SequencialTransacao, contratadoConvenio, Mensagens);
                                xmlElegibilidade.XmlEnvio = e.XmlEnvio;
                                xmlElegibilidade.XmlRetorno = e.XmlRetorno;
                                xmlElegibilidade.NumeroCarteira = e.NumeroCarteira;
                                xmlElegibilidade.ValidadeCarteira = e.ValidadeCarteira;
                                xmlElegibilidade.NomeBeneficiario = e.NomeBeneficiario;
                                xmlElegibilidade.NumeroCns = e.NumeroCns;
                                xmlElegibilidade.MotivosNegativa = e.MotivosNegativa;
                                _servicoXmlElegibilidade.Inclui(xmlElegibilidade, usuarioLogin);
                                return;
                            }
                        case VersaoTiss.V30303:
                            {
                                var e = _dratarel30303.VerificaElegibilidade(xmlElegibilidade.NumeroCarteira,
                                    xmlElegibilidade.SequencialTransacao, contratadoConvenio, Mensagens);
                                xmlElegibilidade.XmlEnvio = e.XmlEnvio;
                                xmlElegibilidade.XmlRetorno = e.XmlRetorno;
                                xmlElegibilidade.NumeroCarteira = e.NumeroCarteira;
                                xmlElegibilidade.ValidadeCarteira = e.ValidadeCarteira;
                                xmlElegibilidade.NomeBeneficiario = e.NomeBeneficiario;
                                xmlElegibilidade.NumeroCns = e.NumeroCns;
                                xmlElegibilidade.MotivosNegativa = e.MotivosNegativa;
                                _servicoXmlElegibilidade.Inclui(xmlElegibilidade, usuarioLogin);
                                return;
                            }
                        case VersaoTiss.V30401:
                            {
                                var e = _dratarel30401.VerificaElegibilidade(xmlElegibilidade.NumeroCarteira,
                                    xmlElegibilidade.SequencialTransacao, contratadoConvenio, Mensagens);
                                xmlElegibilidade.XmlEnvio = e.XmlEnvio;
                                xmlElegibilidade.XmlRetorno = e.XmlRetorno;
                                xmlElegibilidade.NumeroCarteira = e.NumeroCarteira;
                                xmlElegibilidade.ValidadeCarteira = e.ValidadeCarteira;
                                xmlElegibilidade.NomeBeneficiario = e.NomeBeneficiario;
                                xmlElegibilidade.NumeroCns = e.NumeroCns;
                                xmlElegibilidade.MotivosNegativa = e.MotivosNegativa;
                                _servicoXmlElegibilidade.Inclui(xmlElegibilidade, usuarioLogin);
                                return;
                            }
                        case VersaoTiss.V30500:
                            {
                                var e = _dratarel30500.VerificaElegibilidade(xmlElegibilidade.NumeroCarteira,
                                    xmlElegibilidade.SequencialTransacao, contratadoConvenio, Mensagens);
                                xmlElegibilidade.XmlEnvio = e.XmlEnvio;
                                xmlElegibilidade.XmlRetorno = e.XmlRetorno;
                                xmlElegibilidade.NumeroCarteira = e.NumeroCarteira;
                                xmlElegibilidade.ValidadeCarteira = e.ValidadeCarteira;
                                xmlElegibilidade.NomeBeneficiario = e.NomeBeneficiario;
                                xmlElegibilidade.NumeroCns = e.NumeroCns;
                                xmlElegibilidade.MotivosNegativa = e.MotivosNegativa;
                                _servicoXmlElegibilidade.Inclui(xmlElegibilidade, usuarioLogin);
                                return;
                            }
                        case VersaoTiss.V40100:
                            {
                                var e = _dratarel40100.VerificaElegibilidade(xmlElegibilidade.NumeroCarteira,
                                    xmlElegibilidade.SequencialTransacao, contratadoConvenio, Mensagens);
                                xmlElegibilidade.XmlEnvio = e.XmlEnvio;
                                xmlElegibilidade.XmlRetorno = e.XmlRetorno;
                                xmlElegibilidade.NumeroCarteira = e.NumeroCarteira;
                                xmlElegibilidade.ValidadeCarteira = e.ValidadeCarteira;
                                xmlElegibilidade.NomeBeneficiario = e.NomeBeneficiario;
                                xmlElegibilidade.NumeroCns = e.NumeroCns;
                                xmlElegibilidade.MotivosNegativa = e.MotivosNegativa;
                                _servicoXmlElegibilidade.Inclui(xmlElegibilidade, usuarioLogin);
                                return;
                            }
                        default:
                            Mensagens.Add(new Exception(contratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            break;
                    }
                }

                // Reached when the insurer does not use Dratarel, and also after the default case
                // above falls out of the switch.
                Mensagens.Add(new Exception(contratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                    HttpStatusCode.InternalServerError);
            }
            catch (Exception e)
            {
                // Any exception from the adapter, the field copies or Inclui ends here. Fields
                // already copied onto xmlElegibilidade stay there. The message joins the insurer
                // name and the exception text into one entry.
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio " +
                                  contratadoConvenio.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Sends a consultation guide request. On a reply it stores the XML, then copies request
        /// status, denial, operator guide number, and authorisation and validity dates onto the
        /// guide. Routing reads the contracted party's insurer (ContratadoConvenio).
        /// </summary>
        public void SolicitacaoConsulta(GuiaConsulta guiaConsulta, string usuarioLogin)
        {
            try
            {
                // Declared without a value: every switch path either assigns it or returns. That
                // satisfies definite assignment for the shared code after the if/else.
                GuiaConsultaVm consultaVm;
                if (guiaConsulta.ContratadoConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    switch (guiaConsulta.ContratadoConvenio.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30201:
                            consultaVm = _dratarel30201.SolicitacaoConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30301:
                            consultaVm = _dratarel30301.SolicitacaoConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30302:
                            consultaVm = _dratarel30302.SolicitacaoConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30303:
                            consultaVm = _dratarel30303.SolicitacaoConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30401:
                            consultaVm = _dratarel30401.SolicitacaoConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30500:
                            consultaVm = _dratarel30500.SolicitacaoConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V40100:
                            consultaVm = _dratarel40100.SolicitacaoConsulta(guiaConsulta);
                            break;
                        // An unsupported version returns without storing XML or touching the
                        // guide's status, so the guide keeps its previous state.
                        default:
                            Mensagens.Add(
                                new Exception(guiaConsulta.ContratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    // A non-Dratarel insurer gets the same not-homologated message as an unknown
                    // version, so the message text alone does not tell the two cases apart.
                    Mensagens.Add(new Exception(guiaConsulta.ContratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                // Store first, then copy. If Inclui throws, the guide's fields stay as they were
                // and the catch sets the request status to Erro.
                _servicoXmlGuiaConsulta.Inclui(guiaConsulta, consultaVm.XmlEnvio, consultaVm.XmlRetorno, usuarioLogin);
                // The reply's values replace the guide's outright, and a denied request still gets
                // whatever operator number and dates the reply carries.
                guiaConsulta.StatusGuia.StatusSolicitacao = consultaVm.StatusSolicitacao;
                guiaConsulta.StatusGlosa = consultaVm.StatusGlosa;
                guiaConsulta.NumeroGuiaOperadora = consultaVm.NumeroGuiaOperadora;
                guiaConsulta.DataAutorizacao = consultaVm.DataAutorizacao;
                guiaConsulta.DataValidade = consultaVm.DataValidade;
            }
            catch (Exception e)
            {
                // Any failure, including one from Inclui or from the copies above, leaves the
                // request status at Erro. Other guide fields keep whatever was copied before the
                // exception.
                guiaConsulta.StatusGuia.StatusSolicitacao = StatusSolicitacao.Erro;
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio " +
                                  guiaConsulta.ContratadoConvenio.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Queries the operator for the current authorisation status of a consultation guide. It
        /// applies the reply the same way SolicitacaoConsulta does: XML stored first, then status,
        /// denial, operator number and dates copied.
        /// </summary>
        public void StatusAutorizacaoGuiaConsula(GuiaConsulta guiaConsulta, string usuarioLogin)
        {
            try
            {
                GuiaConsultaVm consultaVm;
                if (guiaConsulta.ContratadoConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    switch (guiaConsulta.ContratadoConvenio.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30201:
                            consultaVm = _dratarel30201.StatusAutorizacaoGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30301:
                            consultaVm = _dratarel30301.StatusAutorizacaoGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30302:
                            consultaVm = _dratarel30302.StatusAutorizacaoGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30303:
                            consultaVm = _dratarel30303.StatusAutorizacaoGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30401:
                            consultaVm = _dratarel30401.StatusAutorizacaoGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30500:
                            consultaVm = _dratarel30500.StatusAutorizacaoGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V40100:
                            consultaVm = _dratarel40100.StatusAutorizacaoGuiaConsulta(guiaConsulta);
                            break;
                        default:
                            Mensagens.Add(
                                new Exception(guiaConsulta.ContratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(new Exception(guiaConsulta.ContratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                _servicoXmlGuiaConsulta.Inclui(guiaConsulta, consultaVm.XmlEnvio, consultaVm.XmlRetorno, usuarioLogin);
                guiaConsulta.StatusGuia.StatusSolicitacao = consultaVm.StatusSolicitacao;
                guiaConsulta.StatusGlosa = consultaVm.StatusGlosa;
                guiaConsulta.NumeroGuiaOperadora = consultaVm.NumeroGuiaOperadora;
                guiaConsulta.DataAutorizacao = consultaVm.DataAutorizacao;
                guiaConsulta.DataValidade = consultaVm.DataValidade;
            }
            catch (Exception e)
            {
                // Unlike SolicitacaoConsulta, a failure here leaves StatusSolicitacao unchanged.
                // The message names the insurer through BeneficiarioConvenio rather than
                // ContratadoConvenio.
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio " +
                                  guiaConsulta.BeneficiarioConvenio.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Asks the operator to cancel a consultation guide. The guide's StatusCancelamento changes
        /// only when the reply carries no denial, and no other guide field is written.
        /// </summary>
        public void CancelaGuiaConsulta(GuiaConsulta guiaConsulta, string usuarioLogin)
        {
            try
            {
                GuiaConsultaVm consultaVm;
                if (guiaConsulta.ContratadoConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    switch (guiaConsulta.ContratadoConvenio.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30201:
                            consultaVm = _dratarel30201.CancelaGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30301:
                            consultaVm = _dratarel30301.CancelaGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30302:
                            consultaVm = _dratarel30302.CancelaGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30303:
                            consultaVm = _dratarel30303.CancelaGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30401:
                            consultaVm = _dratarel30401.CancelaGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30500:
                            consultaVm = _dratarel30500.CancelaGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V40100:
                            consultaVm = _dratarel40100.CancelaGuiaConsulta(guiaConsulta);
                            break;
                        default:
                            Mensagens.Add(
                                new Exception(guiaConsulta.ContratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(new Exception(guiaConsulta.ContratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                // The XML pair is stored before the denial check, so a refused cancellation is on
                // record as well.
                _servicoXmlGuiaConsulta.Inclui(guiaConsulta, consultaVm.XmlEnvio, consultaVm.XmlRetorno, usuarioLogin);
                // A denial becomes one message holding the full denial description, and the
                // guide's cancellation status stays as it was.
                if (consultaVm.StatusGlosa.TemGlosa)
                {
                    Mensagens.Add(new Exception(consultaVm.StatusGlosa.DescricaoGlosaWsCompleta),
                        HttpStatusCode.InternalServerError);
                }
                else
                {
                    guiaConsulta.StatusGuia.StatusCancelamento = consultaVm.StatusCancelamento;
                }
            }
            catch (Exception e)
            {
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio " +
                                  guiaConsulta.ContratadoConvenio.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Sends a consultation guide as a lot. When the operator accepts it, the protocol number
        /// from the reply is recorded on the guide.
        /// </summary>
        public void LoteGuiaConsulta(GuiaConsulta guiaConsulta, string usuarioLogin)
        {
            try
            {
                GuiaConsultaVm consultaVm;
                if (guiaConsulta.ContratadoConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    switch (guiaConsulta.ContratadoConvenio.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30201:
                            consultaVm = _dratarel30201.LoteGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30301:
                            consultaVm = _dratarel30301.LoteGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30302:
                            consultaVm = _dratarel30302.LoteGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30303:
                            consultaVm = _dratarel30303.LoteGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30401:
                            consultaVm = _dratarel30401.LoteGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V30500:
                            consultaVm = _dratarel30500.LoteGuiaConsulta(guiaConsulta);
                            break;
                        case VersaoTiss.V40100:
                            consultaVm = _dratarel40100.LoteGuiaConsulta(guiaConsulta);
                            break;
                        default:
                            Mensagens.Add(
                                new Exception(guiaConsulta.ContratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(new Exception(guiaConsulta.ContratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                _servicoXmlGuiaConsulta.Inclui(guiaConsulta, consultaVm.XmlEnvio, consultaVm.XmlRetorno, usuarioLogin);
                // With a denial, NumeroProtocolo keeps its previous value and only the denial
                // description goes to Mensagens. Status, dates and operator number are not copied
                // in this method in either case.
                if (consultaVm.StatusGlosa.TemGlosa)
                {
                    Mensagens.Add(new Exception(consultaVm.StatusGlosa.DescricaoGlosaWsCompleta),
                        HttpStatusCode.InternalServerError);
                }
                else
                {
                    guiaConsulta.NumeroProtocolo = consultaVm.NumeroProtocolo;
                }
            }
            catch (Exception e)
            {
                // The insurer name and the exception text become two separate entries here, not
                // one combined message as in the other consultation methods.
                Mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " +
                                            guiaConsulta.ContratadoConvenio.Convenio.Nome),
                    HttpStatusCode.InternalServerError);
                Mensagens.Add(new Exception(e.Message), HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Requests authorisation of an SpSadt guide and maps the reply at two levels. A
        /// guide-level denial blanks every requested procedure. Otherwise each authorised service
        /// updates its matching requested procedure, and executed procedures receive the protocol
        /// number when an executing party is given. contratadoConvenioExecutante goes to the
        /// adapter and also switches that protocol stamping on or off.
        /// </summary>
        public void SolicitacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, ContratadoConvenio contratadoConvenioExecutante,
            string usuarioLogin)
        {
            try
            {
                GuiaSpSadtVm guiaSpSadtVm;
                // Routing reads the requesting party's insurer. The executing party's insurer is
                // not checked here.
                if (guiaSpSadt.ContratadoConvenioSolicitante.Convenio.SistemaIntegracao ==
                    SistemaIntegracao.Dratarel)
                {
                    switch (guiaSpSadt.ContratadoConvenioSolicitante.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30201:
                            guiaSpSadtVm =
                                _dratarel30201.SolicitacaoGuiaSpSadt(guiaSpSadt, contratadoConvenioExecutante);
                            break;
                        case VersaoTiss.V30301:
                            guiaSpSadtVm =
                                _dratarel30301.SolicitacaoGuiaSpSadt(guiaSpSadt, contratadoConvenioExecutante);
                            break;
                        case VersaoTiss.V30302:
                            guiaSpSadtVm =
                                _dratarel30302.SolicitacaoGuiaSpSadt(guiaSpSadt, contratadoConvenioExecutante);
                            break;
                        case VersaoTiss.V30303:
                            guiaSpSadtVm =
                                _dratarel30303.SolicitacaoGuiaSpSadt(guiaSpSadt, contratadoConvenioExecutante);
                            break;
                        case VersaoTiss.V30401:
                            guiaSpSadtVm =
                                _dratarel30401.SolicitacaoGuiaSpSadt(guiaSpSadt, contratadoConvenioExecutante);
                            break;
                        case VersaoTiss.V30500:
                            guiaSpSadtVm =
                                _dratarel30500.SolicitacaoGuiaSpSadt(guiaSpSadt, contratadoConvenioExecutante);
                            break;
                        case VersaoTiss.V40100:
                            guiaSpSadtVm =
                                _dratarel40100.SolicitacaoGuiaSpSadt(guiaSpSadt, contratadoConvenioExecutante);
                            break;
                        default:
                            Mensagens.Add(
                                new Exception(
                                    guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(
                        new Exception(guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                // Guide-level fields are copied for every reply, denied or not, before the denial
                // branch decides how the procedures are treated.
                _servicoXmlGuiaSpSadt.Inclui(guiaSpSadt, guiaSpSadtVm.XmlEnvio, guiaSpSadtVm.XmlRetorno, usuarioLogin);
                guiaSpSadt.StatusGuia.StatusSolicitacao = guiaSpSadtVm.StatusSolicitacao;
                guiaSpSadt.NumeroGuiaOperadora = guiaSpSadtVm.NumeroGuiaOperadora;
                guiaSpSadt.DataAutorizacao = guiaSpSadtVm.DataAutorizacao;
                guiaSpSadt.DataValidade = guiaSpSadtVm.DataValidade;

                // Example: a guide with three requested procedures and a guide-level denial ends
                // with all three carrying the reply's StatusGlosa and zero authorised and executed
                // quantities. The per-service loop below is then skipped.
                if (guiaSpSadtVm.StatusGlosa.TemGlosa)
                {
                    foreach (var procedimento in guiaSpSadt.ProcedimentosSolicitados)
                    {
                        procedimento.StatusGlosa = guiaSpSadtVm.StatusGlosa;
                        procedimento.QuantidadeAutorizada = 0;
                        procedimento.QuantidadeExecutada = 0;
                    }

                    return;
                }

                // Services that the reply lists but the guide did not request are ignored.
                // Requested procedures that the reply does not mention keep their previous
                // quantity and denial.
                foreach (var servicoAutorizado in guiaSpSadtVm.ServicosAutorizadosVm)
                {
                    // A match needs both the procedure code and the table code. FirstOrDefault
                    // updates only the first requested procedure with that pair, so a second
                    // request line with the same pair is not touched by this reply item.
                    var procedimento = guiaSpSadt.ProcedimentosSolicitados.Where(x =>
                            x.Procedimento.Codigo == servicoAutorizado.CodigoProcedimento &&
                            x.Procedimento.TabelaProcedimento.Codigo == servicoAutorizado.CodigoTabela)
                        .FirstOrDefault();
                    if (procedimento is not null)
                    {
                        // A per-service denial stores that service's own StatusGlosa and zeroes
                        // its authorised quantity, while the remaining services are still
                        // processed.
                        if (servicoAutorizado.StatusGlosa.TemGlosa)
                        {
                            procedimento.StatusGlosa = servicoAutorizado.StatusGlosa;
                            procedimento.QuantidadeAutorizada = 0;
                        }
                        else
                        {
                            // Convert.ToInt32 turns the reply quantity into the entity's int. A
                            // value it cannot convert throws, which sends the method to the catch:
                            // the request is set to Erro, and procedures updated earlier in the
                            // loop keep their new values.
                            procedimento.QuantidadeAutorizada =
                                Convert.ToInt32(servicoAutorizado.QuantidadeAutorizada);

                            // Executed procedures are stamped only when an executing party was
                            // supplied, and only from inside an authorised, undenied match. A
                            // reply whose services are all denied or unmatched therefore stamps
                            // nothing.
                            if (contratadoConvenioExecutante is not null)
                            {
                                // This inner loop runs once for each matching authorised service,
                                // not once per reply. After a procedure receives a non-null
                                // protocol it fails the NumeroProtocolo == null filter, so later
                                // passes leave it alone.
                                foreach (var servicoExecutadoVm in guiaSpSadtVm.ServicosExecutadosVm)
                                {
                                    // Only executed procedures with no lot and no protocol yet
                                    // qualify. They are matched through their requested
                                    // procedure's table and procedure codes against the reply's
                                    // executed service.
                                    foreach (var procedimentoExecutado in guiaSpSadt.ProcedimentosExecutados
                                                 .Where(
                                                     x =>
                                                         x.ProcedimentoSolicitado.Procedimento.TabelaProcedimento
                                                                 .Codigo ==
                                                             servicoExecutadoVm.CodigoTabela &&
                                                         x.ProcedimentoSolicitado.Procedimento.Codigo ==
                                                             servicoExecutadoVm.CodigoProcedimento &&
                                                         x.NumeroLote == null && x.NumeroProtocolo == null))
                                    {
                                        // This sets only the protocol number. NumeroLote stays
                                        // null and QuantidadeExecutada is not taken from the
                                        // reply, unlike both lot methods.
                                        procedimentoExecutado.NumeroProtocolo = guiaSpSadtVm.NumeroProtocolo;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure sets the request status to Erro. The message uses the beneficiary's
                // insurer name, while routing used the requesting party's insurer.
                guiaSpSadt.StatusGuia.StatusSolicitacao = StatusSolicitacao.Erro;
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio " +
                                  guiaSpSadt.BeneficiarioConvenio.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Sends one SpSadt guide as a lot on behalf of an executing professional and applies the
        /// authorisation reply to the requested procedures. It then stamps each matching executed
        /// procedure that has no lot or protocol yet, and builds an EquipeSadt entry for each one.
        /// The entries go back through the out parameter for the caller to use.
        /// </summary>
        public void SolicitacaoGuiaSpSadtLote(GuiaSpSadt guiaSpSadt, ContratadoConvenio contratadoConvenioExecutante,
            Profissional profissionalExecutante, string sequencialTransacao, string numeroLote, string usuarioLogin,
            out IList<EquipeSadt> equipesSadt)
        {
            // Assigned before the try, so the out parameter is always a list. It is empty after an
            // unsupported version, a non-Dratarel insurer or an early exception, and entries added
            // before a later exception stay in it.
            equipesSadt = new List<EquipeSadt>();
            try
            {
                GuiaSpSadtVm guiaSpSadtVm;
                // Routing reads the executing party's insurer here, not the requesting party's as
                // in SolicitacaoGuiaSpSadt.
                if (contratadoConvenioExecutante.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    // Only V30302 and later have this single-guide lot call; V30201 and V30301
                    // fall to default.
                    switch (contratadoConvenioExecutante.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30302:
                            guiaSpSadtVm = _dratarel30302.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                profissionalExecutante, sequencialTransacao, numeroLote, guiaSpSadt);
                            break;
                        case VersaoTiss.V30303:
                            guiaSpSadtVm = _dratarel30303.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                profissionalExecutante, sequencialTransacao, numeroLote, guiaSpSadt);
                            break;
                        case VersaoTiss.V30401:
                            guiaSpSadtVm = _dratarel30401.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                profissionalExecutante, sequencialTransacao, numeroLote, guiaSpSadt);
                            break;
                        case VersaoTiss.V30500:
                            guiaSpSadtVm = _dratarel30500.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                profissionalExecutante, sequencialTransacao, numeroLote, guiaSpSadt);
                            break;
                        case VersaoTiss.V40100:
                            guiaSpSadtVm = _dratarel40100.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                profissionalExecutante, sequencialTransacao, numeroLote, guiaSpSadt);
                            break;
                        default:
                            Mensagens.Add(new Exception(contratadoConvenioExecutante.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(new Exception(contratadoConvenioExecutante.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                // Same store-then-copy order as the authorisation request. A guide-level denial
                // below returns before any executed procedure is stamped or any team entry is
                // built.
                _servicoXmlGuiaSpSadt.Inclui(guiaSpSadt, guiaSpSadtVm.XmlEnvio, guiaSpSadtVm.XmlRetorno, usuarioLogin);
                guiaSpSadt.StatusGuia.StatusSolicitacao = guiaSpSadtVm.StatusSolicitacao;
                guiaSpSadt.NumeroGuiaOperadora = guiaSpSadtVm.NumeroGuiaOperadora;
                guiaSpSadt.DataAutorizacao = guiaSpSadtVm.DataAutorizacao;
                guiaSpSadt.DataValidade = guiaSpSadtVm.DataValidade;

                if (guiaSpSadtVm.StatusGlosa.TemGlosa)
                {
                    foreach (var procedimento in guiaSpSadt.ProcedimentosSolicitados)
                    {
                        procedimento.StatusGlosa = guiaSpSadtVm.StatusGlosa;
                        procedimento.QuantidadeAutorizada = 0;
                        procedimento.QuantidadeExecutada = 0;
                    }

                    return;
                }

                // Same code-and-table matching as SolicitacaoGuiaSpSadt, except that no
                // executed-procedure work happens inside this loop.
                foreach (var servicoAutorizado in guiaSpSadtVm.ServicosAutorizadosVm)
                {
                    var procedimento = guiaSpSadt.ProcedimentosSolicitados.Where(x =>
                            x.Procedimento.Codigo == servicoAutorizado.CodigoProcedimento &&
                            x.Procedimento.TabelaProcedimento.Codigo == servicoAutorizado.CodigoTabela)
                        .FirstOrDefault();
                    if (procedimento is not null)
                    {
                        if (servicoAutorizado.StatusGlosa.TemGlosa)
                        {
                            procedimento.StatusGlosa = servicoAutorizado.StatusGlosa;
                            procedimento.QuantidadeAutorizada = 0;
                        }
                        else
                        {
                            procedimento.QuantidadeAutorizada =
                                Convert.ToInt32(servicoAutorizado.QuantidadeAutorizada);
                        }
                    }
                }

                // Runs once after the authorised services, whether or not any of them matched or
                // was denied on its own; only a guide-level denial skips it. Reply items are
                // matched by the requested procedure's table and procedure codes.
                foreach (var servicoExecutadoVm in guiaSpSadtVm.ServicosExecutadosVm)
                {
                    foreach (var procedimentoExecutado in guiaSpSadt.ProcedimentosExecutados
                                 .Where(
                                     x =>
                                         x.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo ==
                                             servicoExecutadoVm.CodigoTabela &&
                                         x.ProcedimentoSolicitado.Procedimento.Codigo ==
                                             servicoExecutadoVm.CodigoProcedimento &&
                                         x.NumeroLote == null && x.NumeroProtocolo == null))
                    {
                        // Protocol and lot number are set together. With a non-null numeroLote, a
                        // later call will not pick this procedure again, because the filter needs
                        // both to be null.
                        procedimentoExecutado.NumeroProtocolo = guiaSpSadtVm.NumeroProtocolo;
                        procedimentoExecutado.NumeroLote = numeroLote;
                        // One team entry per stamped executed procedure, with the executing
                        // professional, the CBO from GetProfissionalCbo and participation
                        // NaoIndicado. Example: two reply lines that match two executed procedures
                        // with no lot or protocol give two entries for the same professional.
                        equipesSadt.Add(new EquipeSadt()
                        {
                            ProcedimentoExecutado = procedimentoExecutado,
                            Cbo = profissionalExecutante.GetProfissionalCbo().Cbo,
                            GrauParticipacao = GrauParticipacao.NaoIndicado,
                            Profissional = profissionalExecutante,
                        });
                    }
                }
            }
            catch (Exception e)
            {
                // The insurer name and the exception text are added as separate entries. The
                // request status is set to Erro even if some executed procedures were already
                // stamped.
                guiaSpSadt.StatusGuia.StatusSolicitacao = StatusSolicitacao.Erro;
                Mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " +
                                            contratadoConvenioExecutante.Convenio.Nome),
                    HttpStatusCode.InternalServerError);
                Mensagens.Add(new Exception(e.Message), HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Polls the operator for an SpSadt guide's authorisation status and applies the reply like
        /// SolicitacaoGuiaSpSadt, but without touching executed procedures.
        /// </summary>
        public void StatusAutorizacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, string usuarioLogin)
        {
            try
            {
                GuiaSpSadtVm guiaSpSadtVm;
                if (guiaSpSadt.ContratadoConvenioSolicitante.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    switch (guiaSpSadt.ContratadoConvenioSolicitante.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30201:
                            guiaSpSadtVm = _dratarel30201.StatusAutorizacaoGuiaSpSadt(guiaSpSadt);
                            break;
                        case VersaoTiss.V30301:
                            guiaSpSadtVm = _dratarel30301.StatusAutorizacaoGuiaSpSadt(guiaSpSadt);
                            break;
                        case VersaoTiss.V30302:
                            guiaSpSadtVm = _dratarel30302.StatusAutorizacaoGuiaSpSadt(guiaSpSadt);
                            break;
                        case VersaoTiss.V30303:
                            guiaSpSadtVm = _dratarel30303.StatusAutorizacaoGuiaSpSadt(guiaSpSadt);
                            break;
                        case VersaoTiss.V30401:
                            guiaSpSadtVm = _dratarel30401.StatusAutorizacaoGuiaSpSadt(guiaSpSadt);
                            break;
                        case VersaoTiss.V30500:
                            guiaSpSadtVm = _dratarel30500.StatusAutorizacaoGuiaSpSadt(guiaSpSadt);
                            break;
                        case VersaoTiss.V40100:
                            guiaSpSadtVm = _dratarel40100.StatusAutorizacaoGuiaSpSadt(guiaSpSadt);
                            break;
                        default:
                            Mensagens.Add(
                                new Exception(
                                    guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(
                        new Exception(guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                _servicoXmlGuiaSpSadt.Inclui(guiaSpSadt, guiaSpSadtVm.XmlEnvio, guiaSpSadtVm.XmlRetorno, usuarioLogin);
                guiaSpSadt.StatusGuia.StatusSolicitacao = guiaSpSadtVm.StatusSolicitacao;
                guiaSpSadt.NumeroGuiaOperadora = guiaSpSadtVm.NumeroGuiaOperadora;
                guiaSpSadt.DataAutorizacao = guiaSpSadtVm.DataAutorizacao;
                guiaSpSadt.DataValidade = guiaSpSadtVm.DataValidade;

                // A guide-level denial zeroes authorised and executed quantities on every
                // requested procedure, the same as in the request method.
                if (guiaSpSadtVm.StatusGlosa.TemGlosa)
                {
                    foreach (var procedimento in guiaSpSadt.ProcedimentosSolicitados)
                    {
                        procedimento.StatusGlosa = guiaSpSadtVm.StatusGlosa;
                        procedimento.QuantidadeAutorizada = 0;
                        procedimento.QuantidadeExecutada = 0;
                    }

                    return;
                }

                foreach (var servicoAutorizado in guiaSpSadtVm.ServicosAutorizadosVm)
                {
                    var procedimento = guiaSpSadt.ProcedimentosSolicitados.Where(x =>
                            x.Procedimento.Codigo == servicoAutorizado.CodigoProcedimento &&
                            x.Procedimento.TabelaProcedimento.Codigo == servicoAutorizado.CodigoTabela)
                        .FirstOrDefault();
                    if (procedimento is not null)
                    {
                        if (servicoAutorizado.StatusGlosa.TemGlosa)
                        {
                            procedimento.StatusGlosa = servicoAutorizado.StatusGlosa;
                            procedimento.QuantidadeAutorizada = 0;
                        }
                        else
                        {
                            procedimento.QuantidadeAutorizada =
                                Convert.ToInt32(servicoAutorizado.QuantidadeAutorizada);
                            // A fresh StatusGlosa clears a denial left by an earlier reply once
                            // the operator now authorises the service. The two request methods for
                            // this guide type do not reset it.
                            procedimento.StatusGlosa = new StatusGlosa();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure here leaves the request status unchanged, unlike
                // SolicitacaoGuiaSpSadt, and the message uses the beneficiary's insurer name.
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio " +
                                  guiaSpSadt.BeneficiarioConvenio.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Asks the operator to cancel an SpSadt guide. procedimentoSolicitadoId is passed to the
        /// adapter, while the result is written only to the guide-level StatusCancelamento.
        /// </summary>
        public void CancelaGuiaSpSadt(GuiaSpSadt guiaSpSadt, long procedimentoSolicitadoId, string usuarioLogin)
        {
            try
            {
                GuiaSpSadtVm guiaSpSadtVm;
                if (guiaSpSadt.ContratadoConvenioSolicitante.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    switch (guiaSpSadt.ContratadoConvenioSolicitante.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30201:
                            guiaSpSadtVm = _dratarel30201.CancelaGuiaSpSadt(guiaSpSadt, procedimentoSolicitadoId);
                            break;
                        case VersaoTiss.V30301:
                            guiaSpSadtVm = _dratarel30301.CancelaGuiaSpSadt(guiaSpSadt, procedimentoSolicitadoId);
                            break;
                        case VersaoTiss.V30302:
                            guiaSpSadtVm = _dratarel30302.CancelaGuiaSpSadt(guiaSpSadt, procedimentoSolicitadoId);
                            break;
                        case VersaoTiss.V30303:
                            guiaSpSadtVm = _dratarel30303.CancelaGuiaSpSadt(guiaSpSadt, procedimentoSolicitadoId);
                            break;
                        case VersaoTiss.V30401:
                            guiaSpSadtVm = _dratarel30401.CancelaGuiaSpSadt(guiaSpSadt, procedimentoSolicitadoId);
                            break;
                        case VersaoTiss.V30500:
                            guiaSpSadtVm = _dratarel30500.CancelaGuiaSpSadt(guiaSpSadt, procedimentoSolicitadoId);
                            break;
                        case VersaoTiss.V40100:
                            guiaSpSadtVm = _dratarel40100.CancelaGuiaSpSadt(guiaSpSadt, procedimentoSolicitadoId);
                            break;
                        default:
                            Mensagens.Add(
                                new Exception(
                                    guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(
                        new Exception(guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                // The exchange is stored before the denial check, so a refused cancellation still
                // leaves its XML on record.
                _servicoXmlGuiaSpSadt.Inclui(guiaSpSadt, guiaSpSadtVm.XmlEnvio, guiaSpSadtVm.XmlRetorno, usuarioLogin);
                if (guiaSpSadtVm.StatusGlosa.TemGlosa)
                {
                    Mensagens.Add(new Exception(guiaSpSadtVm.StatusGlosa.DescricaoGlosaWsCompleta),
                        HttpStatusCode.InternalServerError);
                }
                else
                {
                    // Only an undenied reply changes the cancellation status. Requested and
                    // executed procedures are not touched by this method.
                    guiaSpSadt.StatusGuia.StatusCancelamento = guiaSpSadtVm.StatusCancelamento;
                }
            }
            catch (Exception e)
            {
                Mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " +
                                            guiaSpSadt.ContratadoConvenioSolicitante.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Sends several SpSadt guides in one lot, with a single operator call and a single reply.
        /// It then hands the reply's executed services back to the guides by their provider guide
        /// number.
        /// </summary>
        public void LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, string sequencialTransacao,
            string numeroLote, IList<GuiaSpSadt> guiasSpSadt, string usuarioLogin)
        {
            try
            {
                GuiaSpSadtVm guiaSpSadtVm;
                // Routing reads the executing party's insurer, and the insurers on the individual
                // guides are not checked.
                if (contratadoConvenioExecutante.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    switch (contratadoConvenioExecutante.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30201:
                            guiaSpSadtVm = _dratarel30201.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                sequencialTransacao, numeroLote, guiasSpSadt);
                            break;
                        case VersaoTiss.V30301:
                            guiaSpSadtVm = _dratarel30301.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                sequencialTransacao, numeroLote, guiasSpSadt);
                            break;
                        case VersaoTiss.V30302:
                            guiaSpSadtVm = _dratarel30302.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                sequencialTransacao, numeroLote, guiasSpSadt);
                            break;
                        case VersaoTiss.V30303:
                            guiaSpSadtVm = _dratarel30303.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                sequencialTransacao, numeroLote, guiasSpSadt);
                            break;
                        case VersaoTiss.V30401:
                            guiaSpSadtVm = _dratarel30401.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                sequencialTransacao, numeroLote, guiasSpSadt);
                            break;
                        case VersaoTiss.V30500:
                            guiaSpSadtVm = _dratarel30500.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                sequencialTransacao, numeroLote, guiasSpSadt);
                            break;
                        case VersaoTiss.V40100:
                            guiaSpSadtVm = _dratarel40100.LoteGuiaSpSadt(contratadoConvenioExecutante,
                                sequencialTransacao, numeroLote, guiasSpSadt);
                            break;
                        default:
                            Mensagens.Add(new Exception(contratadoConvenioExecutante.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(new Exception(contratadoConvenioExecutante.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                // The single request/reply XML pair is stored once for each guide in the list, so
                // every guide gets its own copy; an empty list stores nothing.
                foreach (var guiaSpSadt in guiasSpSadt)
                {
                    _servicoXmlGuiaSpSadt.Inclui(guiaSpSadt, guiaSpSadtVm.XmlEnvio, guiaSpSadtVm.XmlRetorno,
                        usuarioLogin);
                }
                
                // A lot-level denial adds one message and updates no guide, so no executed
                // procedure receives a protocol or lot number.
                if (guiaSpSadtVm.StatusGlosa.TemGlosa)
                {
                    Mensagens.Add(new Exception(guiaSpSadtVm.StatusGlosa.DescricaoGlosaWsCompleta),
                        HttpStatusCode.InternalServerError);
                }
                else
                {
                    // Each executed service in the reply is matched to a guide by
                    // NumeroGuiaPrestador. If two guides share a number, FirstOrDefault always
                    // picks the first of them.
                    foreach (var servicoExecutadoVm in guiaSpSadtVm.ServicosExecutadosVm)
                    {
                        var guiaSpSadt = guiasSpSadt.FirstOrDefault(x =>
                            x.NumeroGuiaPrestador == servicoExecutadoVm.NumeroGuiaPrestador);
                        // Only executed procedures with Id 0 are matched, which limits the update
                        // to procedures not yet persisted, the ones the batch sent. The match also
                        // needs the same table code and procedure code as the reply item and no
                        // lot or protocol yet. FirstOrDefault takes one procedure per reply item,
                        // so a second reply line for the same code reaches the next unsaved
                        // procedure, the first one being stamped. The null-conditional handles a
                        // guide number the reply gives that is not in the batch.
                        var procedimentoExecutado = guiaSpSadt?.ProcedimentosExecutados.FirstOrDefault(x =>
                            x.Id == 0 && x.NumeroLote == null && x.NumeroProtocolo == null &&
                            x.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo ==
                            servicoExecutadoVm.CodigoTabela &&
                            x.ProcedimentoSolicitado.Procedimento.Codigo ==
                            servicoExecutadoVm.CodigoProcedimento);
                        if (procedimentoExecutado != null)
                        {
                            // Here the executed quantity comes from the reply, and lot number and
                            // protocol are set together, unlike SolicitacaoGuiaSpSadt.
                            procedimentoExecutado.QuantidadeExecutada = servicoExecutadoVm.QuantidadeExecutada;
                            procedimentoExecutado.NumeroProtocolo = guiaSpSadtVm.NumeroProtocolo;
                            procedimentoExecutado.NumeroLote = numeroLote;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception after Inclui leaves the stored XML and any procedures already
                // stamped in place; only messages are added.
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio " + contratadoConvenioExecutante.Convenio.Nome),
                    HttpStatusCode.InternalServerError);
                Mensagens.Add(new Exception(e.Message), HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Requests the payment statement for a date and returns the adapter's result string, or an
        /// empty string for an unsupported version. This overload does not check SistemaIntegracao
        /// and has no try block, so an adapter exception reaches the caller.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, DateTime dataPagamento)
        {
            var demonstrativoRetorno = string.Empty;

            switch (contratadoConvenio.Convenio.VersaoTiss)
            {
                // V30201 has no case of its own and is served by the V30301 adapter, so
                // _dratarel30201 is not used by either statement overload.
                case VersaoTiss.V30201 or VersaoTiss.V30301:
                    demonstrativoRetorno = _dratarel30301.SolicitacaoDemonstrativoRetorno(contratadoConvenio, dataPagamento);
                    // The adapter keeps its own string messages. Each one is wrapped as an
                    // exception with status 500 and appended to this instance's list.
                    foreach (var s in _dratarel30301.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                case VersaoTiss.V30302:
                    demonstrativoRetorno = _dratarel30302.SolicitacaoDemonstrativoRetorno(contratadoConvenio, dataPagamento);
                    foreach (var s in _dratarel30302.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                case VersaoTiss.V30303:
                    demonstrativoRetorno = _dratarel30303.SolicitacaoDemonstrativoRetorno(contratadoConvenio, dataPagamento);
                    foreach (var s in _dratarel30303.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                case VersaoTiss.V30401:
                    demonstrativoRetorno = _dratarel30401.SolicitacaoDemonstrativoRetorno(contratadoConvenio, dataPagamento);
                    foreach (var s in _dratarel30401.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                case VersaoTiss.V30500:
                    demonstrativoRetorno = _dratarel30500.SolicitacaoDemonstrativoRetorno(contratadoConvenio, dataPagamento);
                    foreach (var s in _dratarel30500.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                case VersaoTiss.V40100:
                    demonstrativoRetorno = _dratarel40100.SolicitacaoDemonstrativoRetorno(contratadoConvenio, dataPagamento);
                    foreach (var s in _dratarel40100.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                // The default adds a message and then returns an empty string, the same value an
                // empty statement would give. Callers have to check Mensagens to tell the two
                // apart.
                default:
                    Mensagens.Add(new Exception(contratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same routing and message copying as the date overload, but for a title number instead of
        /// a payment date.
        /// </summary>
        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, string numeroTitulo)
        {
            var demonstrativoRetorno = string.Empty;

            switch (contratadoConvenio.Convenio.VersaoTiss)
            {
                case VersaoTiss.V30201 or VersaoTiss.V30301:
                    demonstrativoRetorno = _dratarel30301.SolicitacaoDemonstrativoRetorno(contratadoConvenio, numeroTitulo);
                    foreach (var s in _dratarel30301.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                case VersaoTiss.V30302:
                    demonstrativoRetorno = _dratarel30302.SolicitacaoDemonstrativoRetorno(contratadoConvenio, numeroTitulo);
                    foreach (var s in _dratarel30302.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                case VersaoTiss.V30303:
                    demonstrativoRetorno = _dratarel30303.SolicitacaoDemonstrativoRetorno(contratadoConvenio, numeroTitulo);
                    foreach (var s in _dratarel30303.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                case VersaoTiss.V30401:
                    demonstrativoRetorno = _dratarel30401.SolicitacaoDemonstrativoRetorno(contratadoConvenio, numeroTitulo);
                    foreach (var s in _dratarel30401.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                case VersaoTiss.V30500:
                    demonstrativoRetorno = _dratarel30500.SolicitacaoDemonstrativoRetorno(contratadoConvenio, numeroTitulo);
                    foreach (var s in _dratarel30500.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                case VersaoTiss.V40100:
                    demonstrativoRetorno = _dratarel40100.SolicitacaoDemonstrativoRetorno(contratadoConvenio, numeroTitulo);
                    foreach (var s in _dratarel40100.Mensagens)
                        Mensagens.Add(new Exception(s), HttpStatusCode.InternalServerError);
                    return demonstrativoRetorno;
                default:
                    Mensagens.Add(new Exception(contratadoConvenio.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Asks the insurer's company endpoint for a billing statement for one title. This goes
        /// straight through ServicoSoap, not through a versioned adapter. It returns false and an
        /// empty xml for insurers that are not integrated and for integration systems other than
        /// Dratarel.
        /// </summary>
        public bool SolicitacaoDemonstrativoCobranca(Convenio convenio, string codigoContratante, string numeroTitulo,
            out string xml)
        {
            // xml starts empty, so any return that does not set it leaves an empty string; the
            // catches below put the exception text there instead.
            xml = string.Empty;

            var sistemaIntegracao = convenio.SistemaIntegracao;

            switch (sistemaIntegracao)
            {
                // An insurer without integration gets false and no message, unlike the guide
                // methods, which report a not-homologated version.
                case SistemaIntegracao.Nenhum:
                    return false;
                case SistemaIntegracao.Dratarel:
                    try
                    {
                        // The header holds the insurer's name and registration number and a fixed
                        // system name. DataTransacao is formatted with the current culture, so its
                        // text depends on the machine's culture settings.
                        var solicitacaoDemonstrativoCobranca = new SolicitacaoDemonstrativoCobranca
                        {
                            Cabecalho = new CabecalhoIntegracao
                            {
                                DataTransacao = DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture),
                                NomeOperadora = convenio.Nome,
                                NomeSistema = "AnMed",
                                RegistroANS = convenio.RegistroAns
                            },
                            CodigoContratante = codigoContratante,
                            NumeroTitulo = numeroTitulo
                        };
                        
                        // The request is serialized without an XML declaration and sent as
                        // text/xml to the company URL from RetornaUrlIntegracaoEmpresa. It goes
                        // under the SolicitacaoDemonstrativoCobranca action with the SOAP 1.2
                        // envelope namespace, and the other two arguments are null.
                        if (!_servicoSoap.SoapRequest(
                                convenio.RetornaUrlIntegracaoEmpresa(),
                                null,
                                solicitacaoDemonstrativoCobranca.ToXmlOmitXmlDeclaration(),
                                ContentType.TextXml,
                                null,
                                "SolicitacaoDemonstrativoCobranca",
                                "http://www.w3.org/2003/05/soap-envelope"))
                        {
                            // On a failed request, ServicoSoap's messages are joined into one
                            // exception and xml stays empty.
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()),
                                HttpStatusCode.InternalServerError);
                            return false;
                        }

                        // The response body is deserialized into RespostaDemonstrativoCobranca,
                        // whose Item holds either the statement content or an error element.
                        var respostaDemonstrativoCobranca =
                            _servicoSoap.ResponseContentBody.XmlToObject<RespostaDemonstrativoCobranca>();

                        // The exact-type comparison sends an error reply down this branch, and the
                        // pattern match that follows binds it to read its full description,
                        // reported with status 422.
                        if (respostaDemonstrativoCobranca.Item.GetType() == typeof(ErroResposta))
                        {
                            if (respostaDemonstrativoCobranca.Item is ErroResposta error)
                                Mensagens.Add(new Exception(error.DescricaoCompleta()), (HttpStatusCode)422);

                            return false;
                        }

                        // On success, xml holds the deserialized response serialized again, not
                        // the raw response body.
                        xml = respostaDemonstrativoCobranca.ToXmlString();

                        return true;
                    }
                    catch (SoapException e)
                    {
                        // Only the SoapException path adds to Mensagens. In all three catches xml
                        // carries the exception message, so on false the caller finds either an
                        // empty string or the error text.
                        Mensagens.Add(new Exception(e.Message), HttpStatusCode.InternalServerError);
                        xml = e.Message;
                        return false;
                    }
                    catch (System.Net.WebException e)
                    {
                        // A network failure returns false without a Mensagens entry; its text is
                        // available only through xml.
                        xml = e.Message;
                        return false;
                    }
                    catch (Exception e)
                    {
                        // Any other exception also returns false, with its message in xml and
                        // nothing in Mensagens.
                        xml = e.Message;
                        return false;
                    }

                // Any other integration system returns false, with no message and an empty xml.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Requests authorisation of a hospitalisation guide, for V30302 and later. The reply
        /// handling follows the SpSadt request, except that there are no executed procedures and a
        /// guide-level denial does not reset QuantidadeExecutada.
        /// </summary>
        public void SolicitacaoGuiaInternacao(GuiaInternacao guiaInternacao, string usuarioLogin)
        {
            try
            {
                GuiaInternacaoVm guiaInternacaoVm;
                if (guiaInternacao.ContratadoConvenioSolicitante.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    // V30201 and V30301 have no hospitalisation case and fall to default.
                    switch (guiaInternacao.ContratadoConvenioSolicitante.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30302:
                            guiaInternacaoVm = _dratarel30302.SolicitacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30303:
                            guiaInternacaoVm = _dratarel30303.SolicitacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30401:
                            guiaInternacaoVm = _dratarel30401.SolicitacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30500:
                            guiaInternacaoVm = _dratarel30500.SolicitacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V40100:
                            guiaInternacaoVm = _dratarel40100.SolicitacaoGuiaInternacao(guiaInternacao);
                            break;
                        default:
                            Mensagens.Add(
                                new Exception(
                                    guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(
                        new Exception(guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                // The exchange is stored before the copies, so an exception during the copies
                // still leaves the XML on record while the catch sets the request status to Erro.
                _servicoXmlGuiaInternacao.Inclui(guiaInternacao, guiaInternacaoVm.XmlEnvio, guiaInternacaoVm.XmlRetorno, usuarioLogin);
                guiaInternacao.StatusGuia.StatusSolicitacao = guiaInternacaoVm.StatusSolicitacao;
                guiaInternacao.NumeroGuiaOperadora = guiaInternacaoVm.NumeroGuiaOperadora;
                guiaInternacao.DataAutorizacao = guiaInternacaoVm.DataAutorizacao;
                guiaInternacao.DataValidade = guiaInternacaoVm.DataValidade;

                // A guide-level denial sets the same StatusGlosa on every procedure in
                // Procedimentos and zeroes each authorised quantity before returning.
                if (guiaInternacaoVm.StatusGlosa.TemGlosa)
                {
                    foreach (var procedimento in guiaInternacao.Procedimentos)
                    {
                        procedimento.StatusGlosa = guiaInternacaoVm.StatusGlosa;
                        procedimento.QuantidadeAutorizada = 0;
                    }

                    return;
                }

                // Procedures are matched by procedure and table code. A matched, undenied service
                // keeps any earlier StatusGlosa, because this method does not reset it.
                foreach (var servicoAutorizado in guiaInternacaoVm.ServicosAutorizadosVm)
                {
                    var procedimento = guiaInternacao.Procedimentos.Where(x =>
                            x.Procedimento.Codigo == servicoAutorizado.CodigoProcedimento &&
                            x.Procedimento.TabelaProcedimento.Codigo == servicoAutorizado.CodigoTabela)
                        .FirstOrDefault();
                    if (procedimento is not null)
                    {
                        if (servicoAutorizado.StatusGlosa.TemGlosa)
                        {
                            procedimento.StatusGlosa = servicoAutorizado.StatusGlosa;
                            procedimento.QuantidadeAutorizada = 0;
                        }
                        else
                        {
                            procedimento.QuantidadeAutorizada = Convert.ToInt32(servicoAutorizado.QuantidadeAutorizada);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure sets the request status to Erro, and the message uses the
                // beneficiary's insurer name.
                guiaInternacao.StatusGuia.StatusSolicitacao = StatusSolicitacao.Erro;
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio " +
                                  guiaInternacao.BeneficiarioConvenio.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Asks the operator to cancel a hospitalisation guide, for V30302 and later. Only
        /// StatusCancelamento is updated, and only when the reply carries no denial.
        /// </summary>
        public void CancelaGuiaInternacao(GuiaInternacao guiaInternacao, string usuarioLogin)
        {
            try
            {
                GuiaInternacaoVm guiaInternacaoVm;
                if (guiaInternacao.ContratadoConvenioSolicitante.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    switch (guiaInternacao.ContratadoConvenioSolicitante.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30302:
                            guiaInternacaoVm = _dratarel30302.CancelaGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30303:
                            guiaInternacaoVm = _dratarel30303.CancelaGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30401:
                            guiaInternacaoVm = _dratarel30401.CancelaGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30500:
                            guiaInternacaoVm = _dratarel30500.CancelaGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V40100:
                            guiaInternacaoVm = _dratarel40100.CancelaGuiaInternacao(guiaInternacao);
                            break;
                        default:
                            Mensagens.Add(
                                new Exception(
                                    guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(
                        new Exception(guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                // Stored before the denial check, as in the other cancellation methods, so a
                // refusal is on record too.
                _servicoXmlGuiaInternacao.Inclui(guiaInternacao, guiaInternacaoVm.XmlEnvio, guiaInternacaoVm.XmlRetorno, usuarioLogin);
                if (guiaInternacaoVm.StatusGlosa.TemGlosa)
                {
                    Mensagens.Add(new Exception(guiaInternacaoVm.StatusGlosa.DescricaoGlosaWsCompleta),
                        HttpStatusCode.InternalServerError);
                }
                else
                {
                    guiaInternacao.StatusGuia.StatusCancelamento = guiaInternacaoVm.StatusCancelamento;
                }
            }
            catch (Exception e)
            {
                Mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " +
                                            guiaInternacao.ContratadoConvenioSolicitante.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Polls a hospitalisation guide's authorisation status with the same flow as
        /// SolicitacaoGuiaInternacao. A failure does not set Erro here, and earlier denials are
        /// cleared on procedures that are now authorised.
        /// </summary>
        public void StatusAutorizacaoGuiaInternacao(GuiaInternacao guiaInternacao, string usuarioLogin)
        {
            try
            {
                GuiaInternacaoVm guiaInternacaoVm;
                if (guiaInternacao.ContratadoConvenioSolicitante.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    switch (guiaInternacao.ContratadoConvenioSolicitante.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30302:
                            guiaInternacaoVm = _dratarel30302.StatusAutorizacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30303:
                            guiaInternacaoVm = _dratarel30303.StatusAutorizacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30401:
                            guiaInternacaoVm = _dratarel30401.StatusAutorizacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30500:
                            guiaInternacaoVm = _dratarel30500.StatusAutorizacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V40100:
                            guiaInternacaoVm = _dratarel40100.StatusAutorizacaoGuiaInternacao(guiaInternacao);
                            break;
                        default:
                            Mensagens.Add(
                                new Exception(
                                    guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(
                        new Exception(guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                _servicoXmlGuiaInternacao.Inclui(guiaInternacao, guiaInternacaoVm.XmlEnvio, guiaInternacaoVm.XmlRetorno, usuarioLogin);
                guiaInternacao.StatusGuia.StatusSolicitacao = guiaInternacaoVm.StatusSolicitacao;
                guiaInternacao.NumeroGuiaOperadora = guiaInternacaoVm.NumeroGuiaOperadora;
                guiaInternacao.DataAutorizacao = guiaInternacaoVm.DataAutorizacao;
                guiaInternacao.DataValidade = guiaInternacaoVm.DataValidade;

                if (guiaInternacaoVm.StatusGlosa.TemGlosa)
                {
                    foreach (var procedimento in guiaInternacao.Procedimentos)
                    {
                        procedimento.StatusGlosa = guiaInternacaoVm.StatusGlosa;
                        procedimento.QuantidadeAutorizada = 0;
                    }

                    return;
                }

                foreach (var servicoAutorizado in guiaInternacaoVm.ServicosAutorizadosVm)
                {
                    var procedimento = guiaInternacao.Procedimentos.Where(x =>
                            x.Procedimento.Codigo == servicoAutorizado.CodigoProcedimento &&
                            x.Procedimento.TabelaProcedimento.Codigo == servicoAutorizado.CodigoTabela)
                        .FirstOrDefault();
                    if (procedimento is not null)
                    {
                        if (servicoAutorizado.StatusGlosa.TemGlosa)
                        {
                            procedimento.StatusGlosa = servicoAutorizado.StatusGlosa;
                            procedimento.QuantidadeAutorizada = 0;
                        }
                        else
                        {
                            procedimento.QuantidadeAutorizada = Convert.ToInt32(servicoAutorizado.QuantidadeAutorizada);
                            // A procedure denied in an earlier reply and now authorised no longer
                            // shows the old denial after this reset.
                            procedimento.StatusGlosa = new StatusGlosa();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only a message is added on failure. The request status keeps whatever value it
                // had, including fields copied before the exception.
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio " +
                                  guiaInternacao.BeneficiarioConvenio.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Sends a procedure authorisation request built as a view model and returns the operator's
        /// answer through the out parameter, for V30303 and later. There is no SistemaIntegracao
        /// check and no XML storage here. true means only that the adapter returned without
        /// throwing, whatever the returned object holds.
        /// </summary>
        public bool SolicitacaoProcedimento(SolicitacaoProcedimentoVm solicitacaoProcedimento,
            out AutorizacaoProcedimentoVm autorizacaoProcedimento)
        {
            // Null on every false path, including after an exception, so callers test the return
            // value before reading the out parameter.
            autorizacaoProcedimento = null;
            try
            {
                switch (solicitacaoProcedimento.Convenio.VersaoTiss)
                {
                    case VersaoTiss.V30303:
                        autorizacaoProcedimento =
                            _dratarel30303.SolicitacaoProcedimento(solicitacaoProcedimento);
                        return true;
                    case VersaoTiss.V30401:
                        autorizacaoProcedimento =
                            _dratarel30401.SolicitacaoProcedimento(solicitacaoProcedimento);
                        return true;
                    case VersaoTiss.V30500:
                        autorizacaoProcedimento =
                            _dratarel30500.SolicitacaoProcedimento(solicitacaoProcedimento);
                        return true;
                    case VersaoTiss.V40100:
                        autorizacaoProcedimento =
                            _dratarel40100.SolicitacaoProcedimento(solicitacaoProcedimento);
                        return true;
                    default:
                        Mensagens.Add(
                            new Exception(solicitacaoProcedimento.Convenio.RetornaVersaoNaoHomologada()),
                            HttpStatusCode.InternalServerError);
                        return false;
                }
            }
            catch (Exception e)
            {
                // Unlike the guide methods, the message carries no insurer name, only the
                // exception text.
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }

            // Reached only after the catch, because every switch path returns on its own.
            return false;
        }

        /// <summary>
        /// Same shape as SolicitacaoProcedimento: V30303 and later, no integration-system check,
        /// and a null out value on any false return.
        /// </summary>
        public bool SolicitacaoStatusAutorizacao(SolicitacaoStatusAutorizacaoVm solicitacaoStatusAutorizazacao,
            out SituacaoAutorizacaoVm situacaoAutorizacao)
        {
            situacaoAutorizacao = null;
            try
            {
                switch (solicitacaoStatusAutorizazacao.Convenio.VersaoTiss)
                {
                    case VersaoTiss.V30303:
                        situacaoAutorizacao =
                            _dratarel30303.SolicitacaoStatusAutorizacao(solicitacaoStatusAutorizazacao);
                        return true;
                    case VersaoTiss.V30401:
                        situacaoAutorizacao =
                            _dratarel30401.SolicitacaoStatusAutorizacao(solicitacaoStatusAutorizazacao);
                        return true;
                    case VersaoTiss.V30500:
                        situacaoAutorizacao =
                            _dratarel30500.SolicitacaoStatusAutorizacao(solicitacaoStatusAutorizazacao);
                        return true;
                    case VersaoTiss.V40100:
                        situacaoAutorizacao =
                            _dratarel40100.SolicitacaoStatusAutorizacao(solicitacaoStatusAutorizazacao);
                        return true;
                    default:
                        Mensagens.Add(
                            new Exception(solicitacaoStatusAutorizazacao.Convenio.RetornaVersaoNaoHomologada()),
                            HttpStatusCode.InternalServerError);
                        return false;
                }
            }
            catch (Exception e)
            {
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }

            return false;
        }

        /// <summary>
        /// Generic guide cancellation on view models, for V30303 and later. It returns true as soon
        /// as the adapter returns a receipt without throwing, and the receipt is null on any false
        /// return.
        /// </summary>
        public bool CancelaGuia(CancelaGuiaVm cancelaGuia, out ReciboCancelaGuiaVm reciboCancelaGuia)
        {
            reciboCancelaGuia = null;
            try
            {
                switch (cancelaGuia.Convenio.VersaoTiss)
                {
                    case VersaoTiss.V30303:
                        reciboCancelaGuia =
                            _dratarel30303.CancelaGuia(cancelaGuia);
                        return true;
                    case VersaoTiss.V30401:
                        reciboCancelaGuia =
                            _dratarel30401.CancelaGuia(cancelaGuia);
                        return true;
                    case VersaoTiss.V30500:
                        reciboCancelaGuia =
                            _dratarel30500.CancelaGuia(cancelaGuia);
                        return true;
                    case VersaoTiss.V40100:
                        reciboCancelaGuia =
                            _dratarel40100.CancelaGuia(cancelaGuia);
                        return true;
                    default:
                        Mensagens.Add(
                            new Exception(cancelaGuia.Convenio.RetornaVersaoNaoHomologada()),
                            HttpStatusCode.InternalServerError);
                        return false;
                }
            }
            catch (Exception e)
            {
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }

            return false;
        }

        /// <summary>
        /// Requests an extension of a hospitalisation guide, for V30303 and later. It applies the
        /// reply as SolicitacaoGuiaInternacao does, including setting Erro on failure.
        /// </summary>
        public void SolicitacaoProrrogacaoGuiaInternacao(GuiaInternacao guiaInternacao, string usuarioLogin)
        {
            try
            {
                GuiaInternacaoVm guiaInternacaoVm;
                if (guiaInternacao.ContratadoConvenioSolicitante.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
                {
                    // V30201 through V30302 have no extension case and fall to default.
                    switch (guiaInternacao.ContratadoConvenioSolicitante.Convenio.VersaoTiss)
                    {
                        case VersaoTiss.V30303:
                            guiaInternacaoVm = _dratarel30303.SolicitacaoProrrogacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30401:
                            guiaInternacaoVm = _dratarel30401.SolicitacaoProrrogacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V30500:
                            guiaInternacaoVm = _dratarel30500.SolicitacaoProrrogacaoGuiaInternacao(guiaInternacao);
                            break;
                        case VersaoTiss.V40100:
                            guiaInternacaoVm = _dratarel40100.SolicitacaoProrrogacaoGuiaInternacao(guiaInternacao);
                            break;
                        default:
                            Mensagens.Add(
                                new Exception(
                                    guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                                HttpStatusCode.InternalServerError);
                            return;
                    }
                }
                else
                {
                    Mensagens.Add(
                        new Exception(guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaVersaoNaoHomologada()),
                        HttpStatusCode.InternalServerError);
                    return;
                }

                // The extension reply overwrites the guide's status, operator number and dates, so
                // the guide then shows the extension answer.
                _servicoXmlGuiaInternacao.Inclui(guiaInternacao, guiaInternacaoVm.XmlEnvio, guiaInternacaoVm.XmlRetorno, usuarioLogin);
                guiaInternacao.StatusGuia.StatusSolicitacao = guiaInternacaoVm.StatusSolicitacao;
                guiaInternacao.NumeroGuiaOperadora = guiaInternacaoVm.NumeroGuiaOperadora;
                guiaInternacao.DataAutorizacao = guiaInternacaoVm.DataAutorizacao;
                guiaInternacao.DataValidade = guiaInternacaoVm.DataValidade;

                // A guide-level denial sets the same StatusGlosa on every procedure in
                // Procedimentos and zeroes each authorised quantity.
                if (guiaInternacaoVm.StatusGlosa.TemGlosa)
                {
                    foreach (var procedimento in guiaInternacao.Procedimentos)
                    {
                        procedimento.StatusGlosa = guiaInternacaoVm.StatusGlosa;
                        procedimento.QuantidadeAutorizada = 0;
                    }

                    return;
                }

                foreach (var servicoAutorizado in guiaInternacaoVm.ServicosAutorizadosVm)
                {
                    var procedimento = guiaInternacao.Procedimentos.Where(x =>
                            x.Procedimento.Codigo == servicoAutorizado.CodigoProcedimento &&
                            x.Procedimento.TabelaProcedimento.Codigo == servicoAutorizado.CodigoTabela)
                        .FirstOrDefault();
                    if (procedimento is not null)
                    {
                        if (servicoAutorizado.StatusGlosa.TemGlosa)
                        {
                            procedimento.StatusGlosa = servicoAutorizado.StatusGlosa;
                            procedimento.QuantidadeAutorizada = 0;
                        }
                        else
                        {
                            procedimento.QuantidadeAutorizada = Convert.ToInt32(servicoAutorizado.QuantidadeAutorizada);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure sets the request status to Erro, and the message uses the
                // beneficiary's insurer name.
                guiaInternacao.StatusGuia.StatusSolicitacao = StatusSolicitacao.Erro;
                Mensagens.Add(
                    new Exception("Erro na tentativa de integração com o convênio " +
                                  guiaInternacao.BeneficiarioConvenio.Convenio.Nome + " - " + e.Message),
                    HttpStatusCode.InternalServerError);
            }
        }
    }
}
