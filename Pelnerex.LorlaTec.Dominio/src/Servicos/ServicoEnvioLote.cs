/*
 * Submits lotes of TISS guide XML to a SOAP web service, follows them up afterwards, and stores
 * each EnvioLote through the ServicoCrud base. Inclui cleans the XML, detects its TISS version and
 * checks the prestador identification. It then has the matching version service validate the XML,
 * posts it, and turns the protocol reply into a status and per-guia glosas before saving.
 * RemoverLote, VerificarStatusLote and SolicitacaoDemonstrativoRetorno start from a stored lote
 * and send a cancel, a status query or a demonstrativo request. GerarEnvioLotePdf renders a stored
 * lote together with its guias and glosas. The version services and the SOAP service keep the
 * outcome of their last call in properties such as NumeroLote, GuiasLoteVm, Mensagens and
 * ResponseContentBody, so each call is read back before the next call on the same service, and
 * errors gather in the inherited Mensagens, often with status 422.
 */
using Pelnerex.Ans.Tiss.Dominio.Servicos;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.StatusLote;
using Pelnerex.Ans.Tiss.Dominio.ViewModels;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using TissV30201 = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201;
using TissV30302 = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302;
using TissV30303 = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// CRUD service for EnvioLote that adds the SOAP exchanges with the operator. Every public
    /// method reports success as a bool or a nullable result and leaves its error text in the
    /// inherited Mensagens instead of throwing.
    /// </summary>
    public class ServicoEnvioLote : ServicoCrud<EnvioLote>
    {
        /// <summary>
        /// One service per supported TISS version, plus a general one used to detect the version
        /// and check the prestador identification. The per-version services keep results of their
        /// last call in their own properties, which this class reads right after each call.
        /// </summary>
        private readonly ServicoTiss _servicoTiss;
        private readonly ServicoTiss30201 _servicoTiss30201;
        private readonly ServicoTiss30301 _servicoTiss30301;
        private readonly ServicoTiss30302 _servicoTiss30302;
        private readonly ServicoTiss30303 _servicoTiss30303;
        private readonly ServicoTiss30401 _servicoTiss30401;
        private readonly ServicoTiss30500 _servicoTiss30500;
        private readonly ServicoTiss40100 _servicoTiss40100;
        /// <summary>
        /// Shared SOAP client. After each SoapRequest, this class reads ResponseContentBody,
        /// Mensagens and ExceptionIsTimeOut from it, so those reads describe only the most recent
        /// request made through this instance.
        /// </summary>
        private readonly ServicoSoap _servicoSoap;
        private readonly ServicoContratadoConvenio _servicoContratadoConvenio;
        private readonly ServicoConvenio _servicoConvenio;
        private readonly IServicoPdf _servicoPdf;
        private readonly ServicoGlosaGuiaLote _servicoGlosaGuiaLote;
        private readonly ServicoGuiaLote _servicoGuiaLote;

        /// <summary>
        /// All collaborators arrive through the constructor, and only repositorioHelper is passed
        /// on to the CRUD base, which supplies Retorna, Inclui, Altera, Salva and Consulta.
        /// </summary>
        public ServicoEnvioLote(
            IRepositorioHelper repositorioHelper,
            ServicoTiss servicoTiss,
            ServicoTiss30201 servicoTiss30201,
            ServicoTiss30301 servicoTiss30301,
            ServicoTiss30302 servicoTiss30302,
            ServicoTiss30303 servicoTiss30303,
            ServicoTiss30401 servicoTiss30401,
            ServicoTiss30500 servicoTiss30500,
            ServicoTiss40100 servicoTiss40100,
            ServicoSoap servicoSoap,
            ServicoContratadoConvenio servicoContratadoConvenio,
            ServicoConvenio servicoConvenio,
            IServicoPdf servicoPdf,
            ServicoGlosaGuiaLote servicoGlosaGuiaLote,
            ServicoGuiaLote servicoGuiaLote)
            : base(repositorioHelper)
        {
            _servicoTiss = servicoTiss;
            _servicoTiss30201 = servicoTiss30201;
            _servicoTiss30301 = servicoTiss30301;
            _servicoTiss30302 = servicoTiss30302;
            _servicoTiss30303 = servicoTiss30303;
            _servicoTiss30401 = servicoTiss30401;
            _servicoTiss30500 = servicoTiss30500;
            _servicoTiss40100 = servicoTiss40100;
            _servicoSoap = servicoSoap;
            _servicoContratadoConvenio = servicoContratadoConvenio;
            _servicoConvenio = servicoConvenio;
            _servicoPdf = servicoPdf;
            _servicoGlosaGuiaLote = servicoGlosaGuiaLote;
            _servicoGuiaLote = servicoGuiaLote;
        }

        /// <summary>
        /// Validates and sends a lote XML, then saves the entity. It returns false without saving
        /// when the version is unknown, the prestador identification fails or the XML is invalid.
        /// Once the XML has been sent, successfully or not, it returns the result of the base
        /// Inclui.
        /// </summary>
        public bool Inclui(EnvioLote entidade, string xml, string usuarioLogin)
        {
            // Cleaning happens first, so version detection, identification checks and version
            // validation all see the filtered text, not the raw input.
            xml = RemoveAcentosCaracteresEspeciais(xml);
            // A null version means the general TISS service could not read one. Its own messages
            // are joined into a single exception here.
            int? versaoTiss = _servicoTiss.GetVersaoTiss(xml);

            if (!versaoTiss.HasValue)
            {
                Mensagens.Add(new Exception(_servicoTiss.Mensagens.ToStringList()));
                return false;
            }

            // No range check happens here. An integer with no matching VersaoTiss member reaches
            // the default branch of the switch below and is reported with 422.
            entidade.VersaoTiss = (VersaoTiss)versaoTiss.Value;

            // entidade.Contratado must already be set, because its Id selects the contract whose
            // operator code, CNPJ or CPF must appear in the XML.
            var contratadoConvenio = _servicoContratadoConvenio.RetornaContratadoConvenioDaldaren(entidade.Contratado.Id);
            // ValidaIdentificacaoPrestador has already added its own message on failure, so this
            // line just stops without saving.
            if (!ValidaIdentificacaoPrestador(xml, contratadoConvenio)) return false;

            // Left unassigned on purpose: every switch case either assigns all four values or
            // returns, which satisfies definite assignment for the code after the switch.
            bool valido;
            string xmlEnvio;
            string retorno;
            List<GuiaLoteVm> guiasLoteVm;

            // Each case calls ValidaXmlLoteGuia on the service for that version and then reads
            // NumeroLote, Mensagens and GuiasLoteVm from the same service. Those properties hold
            // the result of that call, so they must be read before anything else uses the service.
            // xmlEnvio is the validator's output, and that output, not the cleaned input, is what
            // gets posted.
            switch (entidade.VersaoTiss)
            {
                case VersaoTiss.V30201:
                    valido = _servicoTiss30201.ValidaXmlLoteGuia(xml, out xmlEnvio);
                    entidade.NumeroLote = _servicoTiss30201.NumeroLote;
                    retorno = _servicoTiss30201.Mensagens.ToStringList();
                    guiasLoteVm = _servicoTiss30201.GuiasLoteVm;
                    break;
                case VersaoTiss.V30301:
                    valido = _servicoTiss30301.ValidaXmlLoteGuia(xml, out xmlEnvio);
                    entidade.NumeroLote = _servicoTiss30301.NumeroLote;
                    retorno = _servicoTiss30301.Mensagens.ToStringList();
                    guiasLoteVm = _servicoTiss30301.GuiasLoteVm;
                    break;
                case VersaoTiss.V30302:
                    valido = _servicoTiss30302.ValidaXmlLoteGuia(xml, out xmlEnvio);
                    entidade.NumeroLote = _servicoTiss30302.NumeroLote;
                    retorno = _servicoTiss30302.Mensagens.ToStringList();
                    guiasLoteVm = _servicoTiss30302.GuiasLoteVm;
                    break;
                case VersaoTiss.V30303:
                    valido = _servicoTiss30303.ValidaXmlLoteGuia(xml, out xmlEnvio);
                    entidade.NumeroLote = _servicoTiss30303.NumeroLote;
                    retorno = _servicoTiss30303.Mensagens.ToStringList();
                    guiasLoteVm = _servicoTiss30303.GuiasLoteVm;
                    break;
                case VersaoTiss.V30401:
                    valido = _servicoTiss30401.ValidaXmlLoteGuia(xml, out xmlEnvio);
                    entidade.NumeroLote = _servicoTiss30401.NumeroLote;
                    retorno = _servicoTiss30401.Mensagens.ToStringList();
                    guiasLoteVm = _servicoTiss30401.GuiasLoteVm;
                    break;
                case VersaoTiss.V30500:
                    valido = _servicoTiss30500.ValidaXmlLoteGuia(xml, out xmlEnvio);
                    entidade.NumeroLote = _servicoTiss30500.NumeroLote;
                    retorno = _servicoTiss30500.Mensagens.ToStringList();
                    guiasLoteVm = _servicoTiss30500.GuiasLoteVm;
                    break;
                case VersaoTiss.V40100:
                    valido = _servicoTiss40100.ValidaXmlLoteGuia(xml, out xmlEnvio);
                    entidade.NumeroLote = _servicoTiss40100.NumeroLote;
                    retorno = _servicoTiss40100.Mensagens.ToStringList();
                    guiasLoteVm = _servicoTiss40100.GuiasLoteVm;
                    break;
                // Reached for any version with no dedicated service here, including a VersaoTiss
                // value of 0.
                default:
                    Mensagens.Add(new Exception("Versão TISS não implementada!"), (HttpStatusCode)422);
                    return false;
            }

            // The guias are copied before the validity check, so the entity carries them even when
            // validation fails, though this method then returns without saving. Each GuiaLote
            // points back to entidade.
            foreach (var guia in guiasLoteVm)
            {
                entidade.Guias.Add(new GuiaLote
                {
                    EnvioLote = entidade,
                    NomeBeneficiario = guia.NomeBeneficiario,
                    NumeroCartaoBeneficiario = guia.NumeroCartaoBeneficiario,
                    NumeroGuiaOperadora = guia.NumeroGuiaOperadora,
                    NumeroGuiaPrestador = guia.NumeroGuiaPrestador
                });
            }

            // The entity is marked NaoEnviado with the validator's messages as its glosa text. The
            // caller can inspect or save it, but this method does not persist it.
            if (!valido)
            {
                entidade.StatusEnvioLote = StatusEnvioLote.NaoEnviado;
                entidade.DescricaoGlosa = retorno;
                Mensagens.Add(new Exception(retorno));
                return false;
            }

            // The destination comes from the Daldaren convenio, not from the convenio of the
            // contract loaded above. RetornaUrlTissLoteGuias chooses the endpoint by version.
            var convenioDaldaren = _servicoConvenio.RetornaConvenioDaldaren();

            // Posts the validated XML as text/xml using the SOAP 1.2 envelope namespace and no
            // SOAPAction. A false result means the request failed. The else branch below separates
            // a timeout from other failures.
            if (_servicoSoap.SoapRequest(
                host: convenioDaldaren.RetornaUrlTissLoteGuias(entidade.VersaoTiss),
                header: null,
                body: xmlEnvio,
                contentType: ContentType.TextXml,
                certificado: null,
                soapAction: null,
                xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                encoding: null,
                timeOut: 100000
            ))
            {
                // The raw reply is kept because it is both parsed below and zipped into
                // ArquivoRetorno.
                var retornoXml = _servicoSoap.ResponseContentBody;

                // The same version service that validated the lote now parses the protocol reply.
                // guiasLoteVm is replaced by the guias found in the reply. DescricaoGlosa is
                // overwritten with that service's messages, so a blank value means the reply
                // parsing produced no messages.
                switch (entidade.VersaoTiss)
                {
                    case VersaoTiss.V30201:
                        valido = _servicoTiss30201.ValidaXmlProtocoloRecebimentoWs(retornoXml);
                        guiasLoteVm = _servicoTiss30201.GuiasLoteVm;
                        entidade.NumeroProtocolo = _servicoTiss30201.NumeroProtocolo;
                        entidade.DescricaoGlosa = _servicoTiss30201.Mensagens.ToStringList();
                        break;
                    case VersaoTiss.V30301:
                        valido = _servicoTiss30301.ValidaXmlProtocoloRecebimentoWs(retornoXml);
                        guiasLoteVm = _servicoTiss30301.GuiasLoteVm;
                        entidade.NumeroProtocolo = _servicoTiss30301.NumeroProtocolo;
                        entidade.DescricaoGlosa = _servicoTiss30301.Mensagens.ToStringList();
                        break;
                    case VersaoTiss.V30302:
                        valido = _servicoTiss30302.ValidaXmlProtocoloRecebimentoWs(retornoXml);
                        guiasLoteVm = _servicoTiss30302.GuiasLoteVm;
                        entidade.NumeroProtocolo = _servicoTiss30302.NumeroProtocolo;
                        entidade.DescricaoGlosa = _servicoTiss30302.Mensagens.ToStringList();
                        break;
                    case VersaoTiss.V30303:
                        valido = _servicoTiss30303.ValidaXmlProtocoloRecebimentoWs(retornoXml);
                        guiasLoteVm = _servicoTiss30303.GuiasLoteVm;
                        entidade.NumeroProtocolo = _servicoTiss30303.NumeroProtocolo;
                        entidade.DescricaoGlosa = _servicoTiss30303.Mensagens.ToStringList();
                        break;
                    case VersaoTiss.V30401:
                        valido = _servicoTiss30401.ValidaXmlProtocoloRecebimentoWs(retornoXml);
                        guiasLoteVm = _servicoTiss30401.GuiasLoteVm;
                        entidade.NumeroProtocolo = _servicoTiss30401.NumeroProtocolo;
                        entidade.DescricaoGlosa = _servicoTiss30401.Mensagens.ToStringList();
                        break;
                    case VersaoTiss.V30500:
                        valido = _servicoTiss30500.ValidaXmlProtocoloRecebimentoWs(retornoXml);
                        guiasLoteVm = _servicoTiss30500.GuiasLoteVm;
                        entidade.NumeroProtocolo = _servicoTiss30500.NumeroProtocolo;
                        entidade.DescricaoGlosa = _servicoTiss30500.Mensagens.ToStringList();
                        break;
                    case VersaoTiss.V40100:
                        valido = _servicoTiss40100.ValidaXmlProtocoloRecebimentoWs(retornoXml);
                        guiasLoteVm = _servicoTiss40100.GuiasLoteVm;
                        entidade.NumeroProtocolo = _servicoTiss40100.NumeroProtocolo;
                        entidade.DescricaoGlosa = _servicoTiss40100.Mensagens.ToStringList();
                        break;
                    // The first switch has already returned for every version not listed, so a
                    // version that reached this point always matches one of the cases above.
                    default:
                        Mensagens.Add(new Exception("Versão TISS não implementada!"), (HttpStatusCode)422);
                        return false;
                }

                // Merges the reply into the guias added earlier. Reply guias are matched to stored
                // guias by NumeroGuiaPrestador, and reply guias with no match are ignored.
                foreach (var guia in guiasLoteVm)
                {
                    // With duplicate NumeroGuiaPrestador values in the lote, only the first stored
                    // guia with that number receives glosas or the operator number.
                    var glosa = entidade.Guias.FirstOrDefault(x => x.NumeroGuiaPrestador == guia.NumeroGuiaPrestador);

                    if (glosa != null)
                    {
                        // A guia with glosas in the reply gets each glosa added. A guia without
                        // glosas gets the operator's guia number instead, so a glosa'd guia keeps
                        // whatever NumeroGuiaOperadora it came in with.
                        if (guia.Glosas.Any())
                        {
                            foreach (var msg in guia.Glosas)
                            {
                                glosa.AddGlosa(msg);
                            }
                        } else
                        {
                            glosa.NumeroGuiaOperadora = guia.NumeroGuiaOperadora;
                        }
                    }
                }
                
                // The status is chosen in this order: invalid reply, reply messages, guia glosas,
                // success. For example, a valid reply with a blank DescricaoGlosa where one of
                // three guias received a glosa ends as Rejeitado with the text "GUIAS DO LOTE COM
                // GLOSA". The same reply with no glosas at all ends as Processado.
                if (!valido)
                {
                    Mensagens.Add(new Exception(entidade.DescricaoGlosa));
                    entidade.StatusEnvioLote = StatusEnvioLote.NaoEnviado;
                }
                else
                {
                    // A non-blank description from the reply parser takes precedence and keeps its
                    // own text, so the fixed glosa text is only used when the parser reported
                    // nothing.
                    if (!string.IsNullOrWhiteSpace(entidade.DescricaoGlosa))
                        entidade.StatusEnvioLote = StatusEnvioLote.Rejeitado;
                    else if (entidade.Guias.Any(x => x.TemGlosa))
                    {
                        entidade.StatusEnvioLote = StatusEnvioLote.Rejeitado;
                        entidade.DescricaoGlosa = "GUIAS DO LOTE COM GLOSA";
                    }
                    else
                        entidade.StatusEnvioLote = StatusEnvioLote.Processado;
                }

                // The reply is stored as a zip holding a single entry named
                // protocoloRecebimentoWs.xml. This happens for valid and invalid replies alike.
                var bytes = retornoXml.StringToByteArray();
                entidade.ArquivoRetorno = "protocoloRecebimentoWs.xml".CreateZip(bytes);
            }
            else
            {
                // On a timeout the operator may still have received the lote, so it is marked
                // EmAnalise and DescricaoGlosa is left untouched. Any other failure is marked
                // NaoEnviado with the SOAP service's messages.
                if (_servicoSoap.ExceptionIsTimeOut)
                    entidade.StatusEnvioLote = StatusEnvioLote.EmAnalise;
                else
                {
                    entidade.StatusEnvioLote = StatusEnvioLote.NaoEnviado;
                    entidade.DescricaoGlosa = _servicoSoap.Mensagens.ToStringList();
                }
            }

            // Every path that reached the send step ends here, so the lote is persisted whether it
            // was Processado, Rejeitado, NaoEnviado or EmAnalise. The caller gets the base Inclui
            // result, not the send outcome.
            return Inclui(entidade, usuarioLogin);
        }

        /// <summary>
        /// Entity rule check for the CRUD base. The only rule here is that a TISS version must be
        /// set.
        /// </summary>
        public override bool Valida(EnvioLote entidade)
        {
            var valido = true;

            // 0 is the enum's default value, meaning no version was assigned. The message is keyed
            // by the property name after FromPascalToCamelCase, so a client can attach it to the
            // matching field.
            if (entidade.VersaoTiss == 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.VersaoTiss).FromPascalToCamelCase(), "Versão TISS é obrigatória!");
                valido = false;
            }

            return valido;
        }

        /// <summary>
        /// Asks the operator to cancel a stored lote and, if no glosa comes back, marks it Removido
        /// and saves it. The id must exist and the lote's Contratado must be loaded, because both
        /// are dereferenced without a null check.
        /// </summary>
        public bool RemoverLote(long envioLoteId, string usuarioLogin)
        {
            var envioLote = Retorna(envioLoteId);
            var contratadoConvenio = _servicoContratadoConvenio.RetornaContratadoConvenioDaldaren(envioLote.Contratado.Id);

            // The cancel request identifies the lote by NumeroLote and the prestador by the
            // contract's operator code plus the contratado name.
            var solicitarCancelaLote = new SolicitarCancelaLoteWS
            {
                DadosCancelaLote = new SolicitarCancelaLote
                {
                    numeroLote = envioLote.NumeroLote,
                    DadosPrestador = new SolicitarCancelaLoteDadosPrestador
                    {
                        codigoPrestadorNaOperadora = contratadoConvenio.CodigoNaOperadora,
                        nomePrestador = envioLote.Contratado.Nome,
                    }
                }
            };

            // Unlike Inclui, this goes to the prestador integration URL of the contract's own
            // convenio, with the SOAPAction "RemoveLote".
            if (!_servicoSoap.SoapRequest(
                    host: contratadoConvenio.Convenio.RetornaUrlIntegracaoPrestador(),
                    header: null,
                    body: solicitarCancelaLote.ToXmlOmitXmlDeclaration(true, true, true),
                    contentType: ContentType.TextXml,
                    certificado: null,
                    soapAction: "RemoveLote",
                    xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                    encoding: null,
                    timeOut: 100000))
            {
                Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                return false;
            }

            // The reply is deserialized into RespostaCancelaLoteWS. A body that does not fit that
            // type surfaces as an exception from XmlToObject, because this method has no try
            // block.
            var respostaCancelaLoteWs = _servicoSoap.ResponseContentBody.XmlToObject<RespostaCancelaLoteWS>();

            // Rejection needs both a non-null erros and at least one motivoGlosa. A null erros, or
            // an erros with an empty list, is treated as success.
            if (respostaCancelaLoteWs.RetornoCancelaLote.erros != null && 
                respostaCancelaLoteWs.RetornoCancelaLote.erros.motivoGlosa.Any())
            {
                foreach (var erro in respostaCancelaLoteWs.RetornoCancelaLote.erros.motivoGlosa)
                {
                    // Each glosa becomes its own 422 message joined with a bare hyphen. For
                    // example, codigoGlosa "A" with descricaoGlosa "B" yields "A-B".
                    Mensagens.Add(new Exception(erro.codigoGlosa + "-" + erro.descricaoGlosa), (HttpStatusCode)422);
                }

                return false;
            }

            // The status changes only after the operator reported no glosa. Altera's result
            // becomes the method's result.
            envioLote.StatusEnvioLote = StatusEnvioLote.Removido;

            return Altera(envioLote, usuarioLogin);
        }

        /// <summary>
        /// Refreshes a stored lote from the operator. When the lote has no protocol number yet, it
        /// first obtains one through the StatusLote operation. It then queries the protocol status
        /// for the lote's version, marks the lote Processado and copies operator guia numbers onto
        /// its guias.
        /// </summary>
        public bool VerificarStatusLote(long envioLoteId, string usuarioLogin)
        {
            var envioLote = Retorna(envioLoteId);
            var contratadoConvenio = _servicoContratadoConvenio.RetornaContratadoConvenioDaldaren(envioLote.Contratado.Id);

            // The StatusLote call happens only when no protocol number is stored. A lote that
            // already has one goes straight to the protocol query.
            if (string.IsNullOrWhiteSpace(envioLote.NumeroProtocolo))
            {
                var solicitarLoteStatus = new SolicitarStatusLote()
                {
                    DadosPrestador = new SolicitarStatusLoteDadosPrestador { codigoPrestadorNaOperadora = contratadoConvenio.CodigoNaOperadora, nomePrestador = envioLote.Contratado.Nome}, 
                    numeroLote = envioLote.NumeroLote
                };

                if (!_servicoSoap.SoapRequest(
                        host: contratadoConvenio.Convenio.RetornaUrlIntegracaoPrestador(),
                        header: null,
                        body: solicitarLoteStatus.ToXmlOmitXmlDeclaration(true, true, true),
                        contentType: ContentType.TextXml,
                        certificado: null,
                        soapAction: "StatusLote",
                        xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                        encoding: null,
                        timeOut: 100000))
                {
                    Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                    return false;
                }

                var respostaStatusLote = _servicoSoap.ResponseContentBody.XmlToObject<RespostaStatusLote>();

                // Only the first motivoGlosa is reported, joined with " - ". If erros is present
                // but its list is empty, erro is null and the message is just " - ".
                if (respostaStatusLote.erros != null)
                {
                    var erro = respostaStatusLote.erros.motivoGlosa.FirstOrDefault();
                    Mensagens.Add(new Exception(erro?.codigoGlosa + " - " + erro?.descricaoGlosa), (HttpStatusCode)422);
                    return false;
                }

                // The protocol number is only set in memory here. It is saved only if a later
                // branch reaches Salva, so a failure below leaves the stored lote without it.
                envioLote.NumeroProtocolo = respostaStatusLote.numeroProtocolo;
            }

            // The outer catch handles exceptions outside the inner try blocks, such as from the
            // URL lookup, the request builders or ToXmlOmitXmlDeclaration, and reports only their
            // message with 422.
            try
            {
                // The endpoint is resolved once from the contract's convenio and version and then
                // shared by whichever branch runs.
                var url = contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoStatusProtocolo(envioLote.VersaoTiss);

                switch (envioLote.VersaoTiss)
                {
                    // Each version branch follows the same steps. It builds the request with that
                    // version's Util, posts it, and deserializes situacaoProtocoloWS. It stops on
                    // a protocol-level or lote-level glosa. Otherwise it saves the lote as
                    // Processado and maps operator guia numbers.
                    case VersaoTiss.V30201:
                        TissV30201.solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloV30201
                            = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.GetSolicitacaoStatusProtocolo(envioLote.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, envioLote.NumeroProtocolo);

                        // A failed request returns false with the SOAP messages, and the lote is
                        // left unchanged in storage.
                        if (!_servicoSoap.SoapRequest(
                                host: url,
                                header: null,
                                body: solicitacaoStatusProtocoloV30201.ToXmlOmitXmlDeclaration(true, true, true),
                                contentType: ContentType.TextXml, 
                                certificado: null,
                                soapAction: null,
                                xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                                encoding: null,
                                timeOut: 100000
                            ))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                            return false;
                        }

                        // The inner catch turns any parsing or mapping exception into a false
                        // result, and adds the exception itself to Mensagens without a 422 status.
                        try
                        {
                            var situacaoProtocolo = _servicoSoap.ResponseContentBody.XmlToObject<TissV30201.situacaoProtocoloWS>();

                            // situacaoProtocolo.Item holds either a ct_motivoGlosa, meaning the
                            // protocol query was rejected, or a protocol status. A null Item makes
                            // GetType throw, which the inner catch handles.
                            if (situacaoProtocolo.situacaoProtocolo.Item.GetType() == typeof(TissV30201.ct_motivoGlosa))
                            {
                                var motivoGlosa = situacaoProtocolo.situacaoProtocolo.Item as TissV30201.ct_motivoGlosa;
                                // Casting codigoGlosa to the nullable dm_tipoGlosa makes the
                                // concatenation print the enum member's name, followed by a space
                                // and the description.
                                Mensagens.Add(new Exception(((TissV30201.dm_tipoGlosa?)motivoGlosa?.codigoGlosa) + " " + motivoGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            // If Item is neither a glosa nor a ct_protocoloStatus, protocolo is
                            // null and both checks below evaluate as false through the
                            // null-conditional.
                            var protocolo = situacaoProtocolo.situacaoProtocolo.Item as TissV30201.ct_protocoloStatus;

                            if (protocolo?.lote.Item.GetType() == typeof(TissV30201.ct_motivoGlosa))
                            {
                                var loteGlosa = protocolo.lote.Item as TissV30201.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((TissV30201.dm_tipoGlosa?)loteGlosa?.codigoGlosa) + " " + loteGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            // lote is null when protocolo is null or its lote item is not a
                            // ct_loteStatus. In that case NumeroProtocolo becomes null, and the
                            // lote is still marked and saved as Processado.
                            var lote = protocolo?.lote.Item as TissV30201.ct_loteStatus;
                            envioLote.NumeroProtocolo = lote?.numeroProtocolo;
                            envioLote.StatusEnvioLote = StatusEnvioLote.Processado;
                            // Salva runs before the guia mapping. An exception during the mapping
                            // returns false, but the Processado status and protocol number are
                            // already persisted.
                            Salva(envioLote, usuarioLogin);

                            // An empty default means every stored guia gets a null
                            // NumeroGuiaOperadora when the reply carries no medical-guide entries.
                            TissV30201.ct_loteStatusGuiasTISSGuiasMedicas[] guias = new TissV30201.ct_loteStatusGuiasTISSGuiasMedicas[0];

                            // Only the first item's type decides whether the whole Items array is
                            // parsed as medical guias. An empty Items array makes the index throw,
                            // which the inner catch handles after the lote was saved.
                            if (lote?.guiasTISS.Items[0].GetType() == typeof(TissV30201.ct_loteStatusGuiasTISSGuiasMedicas))
                            {
                                guias = ((object[])lote.guiasTISS.Items).ParseArray<TissV30201.ct_loteStatusGuiasTISSGuiasMedicas>();
                            }

                            // Every stored guia is overwritten, with null when the reply has no
                            // matching NumeroGuiaPrestador. Altera runs once per guia, so a lote
                            // with no guias is persisted only by the Salva above.
                            foreach (var guiaLote in envioLote.Guias)
                            {
                                var guiaStatus = guias.FirstOrDefault(x => x.guias.numeroGuiaPrestador == guiaLote.NumeroGuiaPrestador);

                                guiaLote.NumeroGuiaOperadora = guiaStatus?.guias.numeroGuiaOperadora;
                                Altera(envioLote, usuarioLogin);
                            }

                            return true;
                        }
                        catch (Exception e)
                        {
                            Mensagens.Add(e);
                            return false;
                        }
                    // Same steps as the V30201 branch, using the TISS 3.03.01 types, which are
                    // named by their full namespace because they have no alias.
                    case VersaoTiss.V30301:
                        Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloV30301
                            = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.Util.GetSolicitacaoStatusProtocolo(envioLote.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, envioLote.NumeroProtocolo);

                        if (!_servicoSoap.SoapRequest(
                                host: url,
                                header: null,
                                body: solicitacaoStatusProtocoloV30301.ToXmlOmitXmlDeclaration(true, true, true),
                                contentType: ContentType.TextXml,
                                certificado: null,
                                soapAction: null,
                                xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                                encoding: null,
                                timeOut: 100000
                            ))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                            return false;
                        }

                        try
                        {
                            var situacaoProtocolo = _servicoSoap.ResponseContentBody.XmlToObject<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.situacaoProtocoloWS>();

                            if (situacaoProtocolo.situacaoProtocolo.Item.GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.ct_motivoGlosa))
                            {
                                var motivoGlosa = situacaoProtocolo.situacaoProtocolo.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.dm_tipoGlosa?)motivoGlosa?.codigoGlosa) + " " + motivoGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var protocolo = situacaoProtocolo.situacaoProtocolo.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.ct_protocoloStatus;

                            if (protocolo?.lote.Item.GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.ct_motivoGlosa))
                            {
                                var loteGlosa = protocolo.lote.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.dm_tipoGlosa?)loteGlosa?.codigoGlosa) + " " + loteGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var lote = protocolo?.lote.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.ct_loteStatus;
                            envioLote.NumeroProtocolo = lote?.numeroProtocolo;
                            envioLote.StatusEnvioLote = StatusEnvioLote.Processado;
                            Salva(envioLote, usuarioLogin);

                            Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.ct_loteStatusGuiasTISSGuiasMedicas[] guias = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.ct_loteStatusGuiasTISSGuiasMedicas[0];

                            if (lote?.guiasTISS.Items[0].GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.ct_loteStatusGuiasTISSGuiasMedicas))
                            {
                                guias = ((object[])lote.guiasTISS.Items).ParseArray<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.ct_loteStatusGuiasTISSGuiasMedicas>();
                            }

                            foreach (var guiaLote in envioLote.Guias)
                            {
                                var guiaStatus = guias.FirstOrDefault(x => x.guias.numeroGuiaPrestador == guiaLote.NumeroGuiaPrestador);

                                guiaLote.NumeroGuiaOperadora = guiaStatus?.guias.numeroGuiaOperadora;
                                Altera(envioLote, usuarioLogin);
                            }

                            return true;
                        }
                        catch (Exception e)
                        {
                            Mensagens.Add(e);
                            return false;
                        }
                    // Same steps as the V30201 branch, using the TissV30302 alias types.
                    case VersaoTiss.V30302:
                        TissV30302.solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloV30302
                            = TissV30302.Util.GetSolicitacaoStatusProtocolo(envioLote.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, envioLote.NumeroProtocolo);

                        if (!_servicoSoap.SoapRequest(
                                host: url,
                                header: null,
                                body: solicitacaoStatusProtocoloV30302.ToXmlOmitXmlDeclaration(true, true, true),
                                contentType: ContentType.TextXml,
                                certificado: null,
                                soapAction: null,
                                xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                                encoding: null,
                                timeOut: 100000
                            ))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                            return false;
                        }

                        try
                        {
                            var situacaoProtocolo = _servicoSoap.ResponseContentBody.XmlToObject<TissV30302.situacaoProtocoloWS>();

                            if (situacaoProtocolo.situacaoProtocolo.Item.GetType() == typeof(TissV30302.ct_motivoGlosa))
                            {
                                var motivoGlosa = situacaoProtocolo.situacaoProtocolo.Item as TissV30302.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((TissV30302.dm_tipoGlosa?)motivoGlosa?.codigoGlosa) + " " + motivoGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var protocolo = situacaoProtocolo.situacaoProtocolo.Item as TissV30302.ct_protocoloStatus;

                            if (protocolo?.lote.Item.GetType() == typeof(TissV30302.ct_motivoGlosa))
                            {
                                var loteGlosa = protocolo.lote.Item as TissV30302.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((TissV30302.dm_tipoGlosa?)loteGlosa?.codigoGlosa) + " " + loteGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var lote = protocolo?.lote.Item as TissV30302.ct_loteStatus;
                            envioLote.NumeroProtocolo = lote?.numeroProtocolo;
                            envioLote.StatusEnvioLote = StatusEnvioLote.Processado;
                            Salva(envioLote, usuarioLogin);

                            TissV30302.ct_loteStatusGuiasTISSGuiasMedicas[] guias = new TissV30302.ct_loteStatusGuiasTISSGuiasMedicas[0];

                            if (lote?.guiasTISS.Items[0].GetType() == typeof(TissV30302.ct_loteStatusGuiasTISSGuiasMedicas))
                            {
                                guias = ((object[])lote.guiasTISS.Items).ParseArray<TissV30302.ct_loteStatusGuiasTISSGuiasMedicas>();
                            }

                            foreach (var guiaLote in envioLote.Guias)
                            {
                                var guiaStatus = guias.FirstOrDefault(x => x.guias.numeroGuiaPrestador == guiaLote.NumeroGuiaPrestador);

                                guiaLote.NumeroGuiaOperadora = guiaStatus?.guias.numeroGuiaOperadora;
                                Altera(envioLote, usuarioLogin);
                            }

                            return true;
                        }
                        catch (Exception e)
                        {
                            Mensagens.Add(e);
                            return false;
                        }
                    // Same steps as the V30201 branch, using the TissV30303 alias types.
                    case VersaoTiss.V30303:
                        TissV30303.solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloV30303
                            = TissV30303.Util.GetSolicitacaoStatusProtocolo(envioLote.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, envioLote.NumeroProtocolo);

                        if (!_servicoSoap.SoapRequest(
                                host: url,
                                header: null,
                                body: solicitacaoStatusProtocoloV30303.ToXmlOmitXmlDeclaration(true, true, true),
                                contentType: ContentType.TextXml,
                                certificado: null,
                                soapAction: null,
                                xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                                encoding: null,
                                timeOut: 100000
                            ))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                            return false;
                        }

                        try
                        {
                            var situacaoProtocolo = _servicoSoap.ResponseContentBody.XmlToObject<TissV30303.situacaoProtocoloWS>();

                            if (situacaoProtocolo.situacaoProtocolo.Item.GetType() == typeof(TissV30303.ct_motivoGlosa))
                            {
                                var motivoGlosa = situacaoProtocolo.situacaoProtocolo.Item as TissV30303.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((TissV30303.dm_tipoGlosa?)motivoGlosa?.codigoGlosa) + " " + motivoGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var protocolo = situacaoProtocolo.situacaoProtocolo.Item as TissV30303.ct_protocoloStatus;

                            if (protocolo?.lote.Item.GetType() == typeof(TissV30303.ct_motivoGlosa))
                            {
                                var loteGlosa = protocolo.lote.Item as TissV30303.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((TissV30303.dm_tipoGlosa?)loteGlosa?.codigoGlosa) + " " + loteGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var lote = protocolo?.lote.Item as TissV30303.ct_loteStatus;
                            envioLote.NumeroProtocolo = lote?.numeroProtocolo;
                            envioLote.StatusEnvioLote = StatusEnvioLote.Processado;
                            Salva(envioLote, usuarioLogin);

                            TissV30303.ct_loteStatusGuiasTISSGuiasMedicas[] guias = new TissV30303.ct_loteStatusGuiasTISSGuiasMedicas[0];

                            if (lote?.guiasTISS.Items[0].GetType() == typeof(TissV30303.ct_loteStatusGuiasTISSGuiasMedicas))
                            {
                                guias = ((object[])lote.guiasTISS.Items).ParseArray<TissV30303.ct_loteStatusGuiasTISSGuiasMedicas>();
                            }

                            foreach (var guiaLote in envioLote.Guias)
                            {
                                var guiaStatus = guias.FirstOrDefault(x => x.guias.numeroGuiaPrestador == guiaLote.NumeroGuiaPrestador);

                                guiaLote.NumeroGuiaOperadora = guiaStatus?.guias.numeroGuiaOperadora;
                                Altera(envioLote, usuarioLogin);
                            }

                            return true;
                        }
                        catch (Exception e)
                        {
                            Mensagens.Add(e);
                            return false;
                        }
                    // Same steps as the V30201 branch, using the fully qualified TISS 3.04.01
                    // types.
                    case VersaoTiss.V30401:
                        Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloV30401 
                            = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.Util.GetSolicitacaoStatusProtocolo(envioLote.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, envioLote.NumeroProtocolo);

                        if (!_servicoSoap.SoapRequest(
                                host: url,
                                header: null,
                                body: solicitacaoStatusProtocoloV30401.ToXmlOmitXmlDeclaration(true, true, true),
                                contentType: ContentType.TextXml,
                                certificado: null,
                                soapAction: null,
                                xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                                encoding: null,
                                timeOut: 100000
                            ))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                            return false;
                        }

                        try
                        {
                            var situacaoProtocolo = _servicoSoap.ResponseContentBody.XmlToObject<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.situacaoProtocoloWS>();

                            if (situacaoProtocolo.situacaoProtocolo.Item.GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.ct_motivoGlosa))
                            {
                                var motivoGlosa = situacaoProtocolo.situacaoProtocolo.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.dm_tipoGlosa?)motivoGlosa?.codigoGlosa) + " " + motivoGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var protocolo = situacaoProtocolo.situacaoProtocolo.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.ct_protocoloStatus;

                            if (protocolo?.lote.Item.GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.ct_motivoGlosa))
                            {
                                var loteGlosa = protocolo.lote.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.dm_tipoGlosa?)loteGlosa?.codigoGlosa) + " " + loteGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var lote = protocolo?.lote.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.ct_loteStatus;
                            envioLote.NumeroProtocolo = lote?.numeroProtocolo;
                            envioLote.StatusEnvioLote = StatusEnvioLote.Processado;
                            Salva(envioLote, usuarioLogin);

                            Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.ct_loteStatusGuiasTISSGuiasMedicas[] guias = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.ct_loteStatusGuiasTISSGuiasMedicas[0];

                            if (lote?.guiasTISS.Items[0].GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.ct_loteStatusGuiasTISSGuiasMedicas))
                            {
                                guias = ((object[])lote.guiasTISS.Items).ParseArray<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.ct_loteStatusGuiasTISSGuiasMedicas>();
                            }

                            foreach (var guiaLote in envioLote.Guias)
                            {
                                var guiaStatus = guias.FirstOrDefault(x => x.guias.numeroGuiaPrestador == guiaLote.NumeroGuiaPrestador);

                                guiaLote.NumeroGuiaOperadora = guiaStatus?.guias.numeroGuiaOperadora;
                                Altera(envioLote, usuarioLogin);
                            }

                            return true;
                        }
                        catch (Exception e)
                        {
                            Mensagens.Add(e);
                            return false;
                        }
                    // Same steps as the V30201 branch, using the fully qualified TISS 3.05.00
                    // types.
                    case VersaoTiss.V30500:
                        Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloV30500
                            = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.Util.GetSolicitacaoStatusProtocolo(envioLote.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, envioLote.NumeroProtocolo);

                        if (!_servicoSoap.SoapRequest(
                                host: url,
                                header: null,
                                body: solicitacaoStatusProtocoloV30500.ToXmlOmitXmlDeclaration(true, true, true),
                                contentType: ContentType.TextXml,
                                certificado: null,
                                soapAction: null,
                                xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                                encoding: null,
                                timeOut: 100000
                            ))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                            return false;
                        }

                        try
                        {
                            var situacaoProtocolo = _servicoSoap.ResponseContentBody.XmlToObject<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.situacaoProtocoloWS>();

                            if (situacaoProtocolo.situacaoProtocolo.Item.GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_motivoGlosa))
                            {
                                var motivoGlosa = situacaoProtocolo.situacaoProtocolo.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.dm_tipoGlosa?)motivoGlosa?.codigoGlosa) + " " + motivoGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var protocolo = situacaoProtocolo.situacaoProtocolo.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_protocoloStatus;

                            if (protocolo?.lote.Item.GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_motivoGlosa))
                            {
                                var loteGlosa = protocolo.lote.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.dm_tipoGlosa?)loteGlosa?.codigoGlosa) + " " + loteGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var lote = protocolo?.lote.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_loteStatus;
                            envioLote.NumeroProtocolo = lote?.numeroProtocolo;
                            envioLote.StatusEnvioLote = StatusEnvioLote.Processado;
                            Salva(envioLote, usuarioLogin);

                            Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_loteStatusGuiasTISSGuiasMedicas[] guias = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_loteStatusGuiasTISSGuiasMedicas[0];

                            if (lote?.guiasTISS.Items[0].GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_loteStatusGuiasTISSGuiasMedicas))
                            {
                                guias = ((object[])lote.guiasTISS.Items).ParseArray<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ct_loteStatusGuiasTISSGuiasMedicas>();
                            }

                            foreach (var guiaLote in envioLote.Guias)
                            {
                                var guiaStatus = guias.FirstOrDefault(x => x.guias.numeroGuiaPrestador == guiaLote.NumeroGuiaPrestador);

                                guiaLote.NumeroGuiaOperadora = guiaStatus?.guias.numeroGuiaOperadora;
                                Altera(envioLote, usuarioLogin);
                            }

                            return true;
                        }
                        catch (Exception e)
                        {
                            Mensagens.Add(e);
                            return false;
                        }

                    // Same steps as the V30201 branch, except that this version's Util builds the
                    // request without the contratado name, from the operator code, ANS
                    // registration and protocol number only.
                    case VersaoTiss.V40100:
                        Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloV40100
                            = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.Util.GetSolicitacaoStatusProtocolo(contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, envioLote.NumeroProtocolo);

                        if (!_servicoSoap.SoapRequest(
                                host: url,
                                header: null,
                                body: solicitacaoStatusProtocoloV40100.ToXmlOmitXmlDeclaration(true, true, true),
                                contentType: ContentType.TextXml,
                                certificado: null,
                                soapAction: null,
                                xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                                encoding: null,
                                timeOut: 100000
                            ))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                            return false;
                        }

                        try
                        {
                            var situacaoProtocolo = _servicoSoap.ResponseContentBody.XmlToObject<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.situacaoProtocoloWS>();

                            if (situacaoProtocolo.situacaoProtocolo.Item.GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.ct_motivoGlosa))
                            {
                                var motivoGlosa = situacaoProtocolo.situacaoProtocolo.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.dm_tipoGlosa?)motivoGlosa?.codigoGlosa) + " " + motivoGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var protocolo = situacaoProtocolo.situacaoProtocolo.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.ct_protocoloStatus;

                            if (protocolo?.lote.Item.GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.ct_motivoGlosa))
                            {
                                var loteGlosa = protocolo.lote.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.ct_motivoGlosa;
                                Mensagens.Add(new Exception(((Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.dm_tipoGlosa?)loteGlosa?.codigoGlosa) + " " + loteGlosa?.descricaoGlosa), (HttpStatusCode)422);
                                return false;
                            }

                            var lote = protocolo?.lote.Item as Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.ct_loteStatus;
                            envioLote.NumeroProtocolo = lote?.numeroProtocolo;
                            envioLote.StatusEnvioLote = StatusEnvioLote.Processado;
                            Salva(envioLote, usuarioLogin);

                            Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.ct_loteStatusGuiasTISSGuiasMedicas[] guias = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.ct_loteStatusGuiasTISSGuiasMedicas[0];

                            if (lote?.guiasTISS.Items[0].GetType() == typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.ct_loteStatusGuiasTISSGuiasMedicas))
                            {
                                guias = ((object[])lote.guiasTISS.Items).ParseArray<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100.ct_loteStatusGuiasTISSGuiasMedicas>();
                            }

                            foreach (var guiaLote in envioLote.Guias)
                            {
                                var guiaStatus = guias.FirstOrDefault(x => x.guias.numeroGuiaPrestador == guiaLote.NumeroGuiaPrestador);

                                guiaLote.NumeroGuiaOperadora = guiaStatus?.guias.numeroGuiaOperadora;
                                Altera(envioLote, usuarioLogin);
                            }

                            return true;
                        }
                        catch (Exception e)
                        {
                            Mensagens.Add(e);
                            return false;
                        }
                    // A version with no branch here returns false without adding any message.
                    default:
                        return false;
                }
            }
            catch (Exception e)
            {
                // Only the exception message is kept, wrapped in a new exception with status 422.
                Mensagens.Add(new Exception(e.Message), (HttpStatusCode)422);
                return false;
            }
        }

        /// <summary>
        /// Requests the demonstrativo for a lote's protocol and returns the raw reply XML through
        /// the out parameter without parsing it. The lote's Contratado must be loaded, and its
        /// NumeroProtocolo is used as stored, without refreshing it first.
        /// </summary>
        public bool SolicitacaoDemonstrativoRetorno(EnvioLote envioLote, out string demonstrativoRetornoXml)
        {
            // The out value is set to null first, so every failing return, including an
            // unsupported version, hands back null.
            demonstrativoRetornoXml = null;

            // The contract supplies the operator code, the ANS registration and the convenio whose
            // RetornaUrlTissSolicitacaoDemonstrativoRetorno gives the endpoint for the version.
            var contratadoConvenio = _servicoContratadoConvenio.RetornaContratadoConvenioDaldaren(envioLote.Contratado.Id);

            // Only versions 3.02.01, 3.03.01 and 3.03.02 are handled here. Each branch differs
            // only in the Util used to build the request.
            switch (envioLote.VersaoTiss)
            {
                case VersaoTiss.V30201:
                    var solicitacaoDemonstrativoRetornoV30201
                        = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.GetSolicitacaoDemonstrativoRetorno(envioLote.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, envioLote.NumeroProtocolo);

                    if (!_servicoSoap.SoapRequest(
                            host: contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(envioLote.VersaoTiss),
                            header: null,
                            body: solicitacaoDemonstrativoRetornoV30201.ToXmlOmitXmlDeclaration(true, true, true),
                            contentType: ContentType.TextXml,
                            certificado: null,
                            soapAction: null,
                            xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                            encoding: null,
                            timeOut: 100000
                        ))
                    {
                        Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                        return false;
                    }

                    // The reply body is returned as received. Checking it for glosas is left to
                    // the caller.
                    demonstrativoRetornoXml = _servicoSoap.ResponseContentBody;

                    return true;
                case VersaoTiss.V30301:
                    var solicitacaoDemonstrativoRetornoV30301
                        = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.Util.GetSolicitacaoDemonstrativoRetorno(envioLote.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, envioLote.NumeroProtocolo);

                    if (!_servicoSoap.SoapRequest(
                            host: contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(envioLote.VersaoTiss),
                            header: null,
                            body: solicitacaoDemonstrativoRetornoV30301.ToXmlOmitXmlDeclaration(true, true, true),
                            contentType: ContentType.TextXml,
                            certificado: null,
                            soapAction: null,
                            xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                            encoding: null,
                            timeOut: 100000
                        ))
                    {
                        Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                        return false;
                    }

                    demonstrativoRetornoXml = _servicoSoap.ResponseContentBody;

                    return true;
                case VersaoTiss.V30302:
                    var solicitacaoDemonstrativoRetornoV30302 
                        = TissV30302.Util.GetSolicitacaoDemonstrativoRetorno(envioLote.Contratado.Nome, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, envioLote.NumeroProtocolo);

                    if (!_servicoSoap.SoapRequest(
                            host: contratadoConvenio.Convenio.RetornaUrlTissSolicitacaoDemonstrativoRetorno(envioLote.VersaoTiss),
                            header: null,
                            body: solicitacaoDemonstrativoRetornoV30302.ToXmlOmitXmlDeclaration(true, true, true),
                            contentType: ContentType.TextXml, 
                            certificado: null,
                            soapAction: null,
                            xmlnSoap: "http://www.w3.org/2003/05/soap-envelope",
                            encoding: null,
                            timeOut: 100000
                        ))
                    {
                        Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422);
                        return false;
                    }

                    demonstrativoRetornoXml = _servicoSoap.ResponseContentBody;

                    return true;
                // Any other version, 3.03.03 and later included, returns false with no message
                // added.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Prepares incoming lote XML: RemoverAcentos runs first, so the character filter below
        /// sees its output.
        /// </summary>
        private static string RemoveAcentosCaracteresEspeciais(string input)
        {
            input = input.RemoverAcentos();
            // The case-insensitive pattern removes every character outside a kept set. That set is
            // digits, ASCII letters, whitespace, < \ > ? * = ' " : - _ . ! / @ % ( ) + , ° { } ª º
            // and |. For example, "a#b[c]" becomes "abc", because #, [ and ] are not in the set.
            return Regex.Replace(input, "(?i)[^0-9a-z<\\\\>?*='\":\\-_\\.!/@%()+,°{}ªº|\\s]", "");
        }

        /// <summary>
        /// Accepts the XML if the general TISS service finds the prestador under any of three
        /// identifiers, tried in this order: the contract's operator code, the CNPJ when the
        /// contratado is a Prestador, then the CPF when it is a Profissional. The first match
        /// returns true.
        /// </summary>
        public bool ValidaIdentificacaoPrestador(string xml, ContratadoConvenio contratadoConvenio)
        {
            if (_servicoTiss.ValidaIdentificacaoPrestador(xml, contratadoConvenio.CodigoNaOperadora))
                return true;

            // When the contratado is not a Prestador, cnpj is null and that null is still passed
            // to the check. The same holds for cpf below.
            var cnpj = (contratadoConvenio.Contratado as Prestador)?.Cnpj;
            if (_servicoTiss.ValidaIdentificacaoPrestador(xml, cnpj))
                return true;

            var cpf = (contratadoConvenio.Contratado as Profissional)?.Cpf;
            if (_servicoTiss.ValidaIdentificacaoPrestador(xml, cpf))
                return true;

            // Only the first message from the TISS service is reported. If it has none, the
            // Exception is created with a null message.
            Mensagens.Add(new Exception(_servicoTiss.Mensagens.FirstOrDefault()));
            return false;
        }

        /// <summary>
        /// Builds a PDF for a stored lote and returns its bytes. It returns null with a "Nenhum
        /// dado encontrado!" message when the id does not exist, and null when the PDF service
        /// produced nothing.
        /// </summary>
        public byte[] GerarEnvioLotePdf(long envioLoteId)
        {
            var envioLote = Retorna(envioLoteId);

            if (envioLote == null)
            {
                Mensagens.Add(new Exception("Nenhum dado encontrado!"));
                return null;
            }

            var convenio = _servicoConvenio.RetornaConvenioDaldaren();
            // Glosas and guias for the lote are loaded in separate queries, each given a selector
            // on NumeroGuiaPrestador, and passed to the PDF service with the Daldaren convenio.
            var glosaGuiaLotes = _servicoGlosaGuiaLote.Consulta(x => x.GuiaLote.EnvioLote.Id == envioLote.Id, x => x.GuiaLote.NumeroGuiaPrestador);
            var guiaLotes = _servicoGuiaLote.Consulta(x => x.EnvioLote.Id == envioLote.Id, x => x.NumeroGuiaPrestador);
            var bytes = _servicoPdf.GerarEnvioLotePdf(envioLote, glosaGuiaLotes, guiaLotes, convenio);

            // A null result from the PDF service is treated as failure, and its messages are
            // copied into this service so the caller sees why.
            if (bytes == null)
            {
                Mensagens.AddRange(_servicoPdf.Mensagens);
            }

            return bytes;
        }
    }
}
