/*
 * Builds, signs and sends NFS-e requests to a municipal SOAP web service using version 3 message
 * types, and reads the replies back into the lot and RPS view models. Each operation follows the
 * same path: map the view model to a generated request type, validate the certificate in the
 * LocalMachine store, serialize and sign the XML, wrap it with a version 3 cabecalho in a SOAP
 * envelope, post it with the certificate to the production or homologation URL, then deserialize
 * the reply. RecepcionarLoteRps stores the NumeroProtocolo that both lot queries send, and
 * ConsultarLoteRps fills the NumeroNfs that CancelarNFSe sends, so calls run in that order.
 */
using Pelnerex.NFSe.Dominio.Entidades.Ginfes.NFSeGinfesV301;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.NFSe;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

namespace Pelnerex.NFSe.Dominio.Servicos
{
    /// <summary>
    /// Each operation returns true only when the service's reply is read as accepted. Details of a
    /// false return go into the inherited Mensagens and, once a request was sent, into the view
    /// model's XmlEnvio and XmlResposta.
    /// </summary>
    public class ServicoNFsGinfesV301 : ServicoSoap
    {
        #region Construtor

        /// <summary>
        /// Each instance owns its own certificate and signing services, whose results are read back
        /// right after ValidaCertificado and Assinar.
        /// </summary>
        public ServicoNFsGinfesV301()
        {
            _servicoCertificado = new ServicoCertificado();
            _servicoAssinaturaDigital = new ServicoAssinaturaDigital();
        }

        #endregion

        #region Declaraçoes

        /// <summary>
        /// ValidaCertificado must return true before the parameterless GetCertificado is called.
        /// Every method here checks it first and stops with the certificate service's messages
        /// otherwise.
        /// </summary>
        private readonly ServicoCertificado _servicoCertificado;
        /// <summary>
        /// After a successful Assinar, XmlStringAssinado is read at once and before the next
        /// Assinar call. RecepcionarLoteRps relies on it reflecting the latest signing when it
        /// signs twice.
        /// </summary>
        private readonly ServicoAssinaturaDigital _servicoAssinaturaDigital;

        /// <summary>
        /// SOAP 1.1 envelope namespace, bound to the soapenv prefix by GerarEnvelope.
        /// </summary>
        private static readonly XNamespace Soapenv = "http://schemas.xmlsoap.org/soap/envelope/";

        #endregion

        /// <summary>
        /// Sends the whole lot for processing. On success the returned protocol goes into
        /// NumeroProtocolo and StatusLote becomes Enviado. A transport failure, an error list in
        /// the reply or an unreadable reply sets Rejeitado. Certificate or signing failures return
        /// false before anything is sent and leave StatusLote unchanged.
        /// </summary>
        internal bool RecepcionarLoteRps(LoteNfsViewModel loteNfsVm)
        {
            // The same Producao flag picks the envelope namespace in GerarEnvelope, so endpoint
            // and namespace always match.
            var uri = loteNfsVm.Producao ? loteNfsVm.UrlProducao : loteNfsVm.UrlHomologacao;

            // The lot Id gets an "ID" prefix, so lot 15 becomes "ID15". Masks are stripped from
            // CNPJ and municipal registration, and QuantidadeRps is the number of RPS in the list.
            var enviarLoteRpsEnvio = new EnviarLoteRpsEnvio
            {
                LoteRps = new tcLoteRps
                {
                    Id = $"ID{loteNfsVm.Id}",
                    NumeroLote = loteNfsVm.NumeroLote.ToString(),
                    Cnpj = loteNfsVm.Cnpj.RemoveMascara(),
                    InscricaoMunicipal = loteNfsVm.InscricaoMunicipal.RemoveMascara(),
                    QuantidadeRps = loteNfsVm.ListaRps.Count
                }
            };

            // Collected here and assigned to ListaRps as an array after the loop, with one tcRps
            // per RPS in the order of loteNfsVm.ListaRps.
            var lstTcRps = new List<tcRps>();
            // Every amount is formatted with two decimals and the invariant culture, so 1234
            // becomes "1234.00" with a dot whatever the machine's culture. Its Specified flag is
            // true only when the amount is positive, so zero amounts are marked absent. Aliquota
            // is divided by 100 and written with four decimals; its flag also depends on the value
            // being positive.
            foreach (var rps in loteNfsVm.ListaRps)
            {
                // RPS Ids are padded to nine digits, so 42 becomes "ID000000042". IssRetido,
                // OptanteSimplesNacional and IncentivadorCultural are sent as 1 for true and 2 for
                // false. A RegimeEspecialTributacao of 0 is sent as 6, and any other value is sent
                // unchanged. The tomador document goes in the Cnpj element when ValidaCnpj accepts
                // it and in Cpf otherwise, with its value as given. Text fields pass through
                // RemoverAcentos, and CodigoMunicipio of the service comes from the lot, not the
                // RPS.
                lstTcRps.Add(new tcRps
                {
                    InfRps = new tcInfRps
                    {
                        Id = $"ID{rps.Id.ToString().PadLeft(9, '0')}",
                        IdentificacaoRps = new tcIdentificacaoRps { Numero = rps.NumeroRps.ToString(), Serie = rps.Serie, Tipo = (sbyte)rps.Tipo },
                        DataEmissao = rps.DataEmissao,
                        Status = (sbyte)rps.Status,
                        Servico = new tcDadosServico
                        {
                            Valores = new tcValores
                            {
                                ValorServicos = rps.ValorServicos.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                ValorDeducoes = rps.ValorDeducoes.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                ValorDeducoesSpecified = rps.ValorDeducoes > 0,
                                ValorPis = rps.ValorPis.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                ValorPisSpecified = rps.ValorPis > 0,
                                ValorCofins = rps.ValorCofins.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                ValorCofinsSpecified = rps.ValorCofins > 0,
                                ValorInss = rps.ValorInss.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                ValorInssSpecified = rps.ValorInss > 0,
                                ValorIr = rps.ValorIr.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                ValorIrSpecified = rps.ValorIr > 0,
                                ValorCsll = rps.ValorCsll.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                ValorCsllSpecified = rps.ValorCsll > 0,
                                OutrasRetencoes = rps.OutrasRetencoes.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                OutrasRetencoesSpecified = rps.OutrasRetencoes > 0,
                                ValorIss = rps.ValorIss.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                ValorIssSpecified = rps.ValorIss > 0,
                                Aliquota = (rps.Aliquota / 100).ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture),
                                AliquotaSpecified = rps.Aliquota > 0,
                                DescontoIncondicionado = rps.DescontoIncondicionado.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                DescontoIncondicionadoSpecified = rps.DescontoIncondicionado > 0,
                                DescontoCondicionado = rps.DescontoCondicionado.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                DescontoCondicionadoSpecified = rps.DescontoCondicionado > 0,
                                IssRetido = (sbyte)(rps.IssRetido ? 1 : 2),
                                ValorIssRetidoSpecified = true,
                                BaseCalculo = rps.BaseCalculo.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                BaseCalculoSpecified = rps.BaseCalculo > 0,
                                ValorIssRetido = rps.ValorIssRetido.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                ValorLiquidoNfse = rps.ValorLiquido.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                                ValorLiquidoNfseSpecified = rps.ValorLiquido > 0
                            },
                            ItemListaServico = rps.ItemListaServico,
                            CodigoCnae = (int)rps.CodigoCnae,
                            CodigoCnaeSpecified = rps.CodigoCnae > 0,
                            CodigoTributacaoMunicipio = rps.CodigoTributacaoMunicipio,
                            Discriminacao = rps.Discriminacao.RemoverAcentos(),
                            CodigoMunicipio = (int)loteNfsVm.CodigoMunicipioIbge
                        },
                        Prestador = new tcIdentificacaoPrestador
                        {
                            Cnpj = loteNfsVm.Cnpj.RemoveMascara(),
                            InscricaoMunicipal = loteNfsVm.InscricaoMunicipal.RemoveMascara()
                        },
                        Tomador = new tcDadosTomador
                        {
                            IdentificacaoTomador = new tcIdentificacaoTomador
                            {
                                CpfCnpj = new tcCpfCnpj
                                {
                                    ItemElementName = rps.TomadorCnpjCpf.ValidaCnpj() ? ItemChoiceType.Cnpj : ItemChoiceType.Cpf,
                                    Item = rps.TomadorCnpjCpf
                                },
                                InscricaoMunicipal = rps.TomadorInscricaoMunicipal,
                                InscricaoMunicipalSpecified = !string.IsNullOrWhiteSpace(rps.TomadorInscricaoMunicipal)
                            },
                            RazaoSocial = rps.TomadorRazaoSocial.RemoverAcentos(),
                            Endereco = new tcEndereco
                            {
                                Endereco = rps.TomadorEndereco.RemoverAcentos(),
                                Numero = rps.TomadorEnderecoNumero.RemoverAcentos(),
                                Bairro = rps.TomadorEnderecoBairro.RemoverAcentos(),
                                CodigoMunicipio = (int)rps.TomadorEnderecoCodigoMunicipioIbge,
                                CodigoMunicipioSpecified = rps.TomadorEnderecoCodigoMunicipioIbge > 0,
                                Uf = rps.TomadorEnderecoUf.RemoverAcentos(),
                                Cep = (int)rps.TomadorEnderecoCep,
                                CepSpecified = rps.TomadorEnderecoCep > 0
                            },
                            Contato = new tcContato
                            {
                                Telefone = rps.TomadorContatoTelefone.RemoveMascara()
                            }
                        },
                        OptanteSimplesNacional = (sbyte)(rps.OptanteSimplesNacional ? 1 : 2),
                        NaturezaOperacao = (sbyte)rps.NaturezaOperacao,
                        IncentivadorCultural = (sbyte)(rps.IncentivadorCultural ? 1 : 2),
                        RegimeEspecialTributacao = (sbyte)((sbyte)rps.RegimeEspecialTributacao == 0 ? 6 : rps.RegimeEspecialTributacao),
                        RegimeEspecialTributacaoSpecified = true
                    }
                });
            }
            // An empty ListaRps yields an empty array here and QuantidadeRps 0 above.
            enviarLoteRpsEnvio.LoteRps.ListaRps = lstTcRps.ToArray();


            // On failure the certificate service's messages replace this service's Mensagens and
            // nothing is serialized or sent.
            if (!_servicoCertificado.ValidaCertificado(loteNfsVm.IdentificadorCertificado, StoreLocation.LocalMachine))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }

            // The signing steps below work on this serialized string, not on the object.
            var xmlFile = enviarLoteRpsEnvio.ToXmlString();
            var certificado = _servicoCertificado.GetCertificado();

            // Signing runs in two passes: first with the element name InfRps, then with LoteRps
            // over the output of the first pass. The second pass therefore receives XML that
            // already carries the first pass's signatures.
            if (!_servicoAssinaturaDigital.Assinar(xmlFile, "InfRps", certificado, false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }

            // XmlEnvio holds the first-pass XML as input to the second pass. If the second pass
            // fails, it stays there.
            loteNfsVm.XmlEnvio = _servicoAssinaturaDigital.XmlStringAssinado;

            // Second pass over the already signed XML, with the same certificate.
            if (!_servicoAssinaturaDigital.Assinar(loteNfsVm.XmlEnvio, "LoteRps", certificado, false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }

            loteNfsVm.XmlEnvio = _servicoAssinaturaDigital.XmlStringAssinado;

            // Sent as arg0 of the SOAP body. versao and versaoDados are "3" in every operation
            // here.
            var cabecalho = new cabecalho { versao = "3", versaoDados = "3" };

            // The signed lot goes into arg1 of a RecepcionarLoteRpsV3 element; see GerarEnvelope.
            var envelope = GerarEnvelope("RecepcionarLoteRpsV3", cabecalho.ToXmlString(), loteNfsVm.XmlEnvio, loteNfsVm.Producao);

            // The client certificate and the view model's timeout are passed along, and the
            // SOAPAction is derived from the URL by GerarAction. On failure the lot keeps both
            // envelopes for diagnosis and is marked Rejeitado.
            if (!SoapRequest(uri, envelope, null, null, GerarAction(uri, "RecepcionarLoteRpsV3Request"), certificado, loteNfsVm.TimeOutWebService))
            {
                loteNfsVm.XmlEnvio = RequestEnvelope;
                loteNfsVm.XmlResposta = ResponseEnvelope;
                loteNfsVm.StatusLote = StatusLoteNfs.Rejeitado;
                return false;
            }

            // From here XmlEnvio holds the full request envelope rather than the signed lot.
            loteNfsVm.XmlEnvio = RequestEnvelope;
            loteNfsVm.XmlResposta = ResponseEnvelope;

            try
            {
                // Any exception from extracting or deserializing the reply until the return is
                // handled by the catch below.
                var xmlResposta = GetEnvelopeReturn(ResponseEnvelope);
                var enviarLoteRpsResposta = xmlResposta.XmlToObject<EnviarLoteRpsResposta>();

                // When the first deserialization yields no Items, every ListaMensagemRetorno
                // occurrence is prefixed with ns2 and the reply is deserialized again. String
                // Replace changes opening and closing tags alike.
                if (enviarLoteRpsResposta?.Items == null)
                {
                    xmlResposta = xmlResposta.Replace("ListaMensagemRetorno", "ns2:ListaMensagemRetorno");
                    enviarLoteRpsResposta = xmlResposta.XmlToObject<EnviarLoteRpsResposta>();
                }

                // An error list, when present, is expected as the first item.
                var respostaDoServidor = enviarLoteRpsResposta?.Items.FirstOrDefault();

                if (respostaDoServidor is ListaMensagemRetorno)
                {
                    // Each message becomes one "Codigo - Mensagem - Correcao" line appended to
                    // Mensagens.
                    foreach (tcMensagemRetorno mensagemRetorno in (respostaDoServidor as ListaMensagemRetorno).MensagemRetorno)
                    {
                        var msg = $"{mensagemRetorno.Codigo} - {mensagemRetorno.Mensagem} - {mensagemRetorno.Correcao}";
                        Mensagens.Add(msg);
                    }

                    loteNfsVm.StatusLote = StatusLoteNfs.Rejeitado;
                    return false;
                }

                // Otherwise the last item is taken as the protocol. If it is not a string,
                // NumeroProtocolo becomes null while the status is still set to Enviado and true
                // is returned.
                var retorno = enviarLoteRpsResposta?.Items.LastOrDefault();
                loteNfsVm.NumeroProtocolo = retorno as string;
                loteNfsVm.StatusLote = StatusLoteNfs.Enviado;
                return true;
            }
            catch (Exception)
            {
                // The raw response envelope is recorded so the unreadable reply can be inspected.
                Mensagens.Add(ResponseEnvelope);
                loteNfsVm.StatusLote = StatusLoteNfs.Rejeitado;
                return false;
            }
        }

        /// <summary>
        /// Asks for the processing status of a lot already sent, identified by the prestador and
        /// the NumeroProtocolo saved by RecepcionarLoteRps. An error list in the reply returns
        /// false without touching StatusLote.
        /// </summary>
        internal bool ConsultarSituacaoLoteRps(LoteNfsViewModel loteNfsVm)
        {
            var uri = loteNfsVm.Producao ? loteNfsVm.UrlProducao : loteNfsVm.UrlHomologacao;

            var consultarSituacaoLoteRpsEnvio = new ConsultarSituacaoLoteRpsEnvio
            {
                Id = $"ID{loteNfsVm.Id}",
                Prestador = new tcIdentificacaoPrestador
                {
                    Cnpj = loteNfsVm.Cnpj.RemoveMascara(),
                    InscricaoMunicipal = loteNfsVm.InscricaoMunicipal.RemoveMascara()
                },
                Protocolo = loteNfsVm.NumeroProtocolo
            };

            if (!_servicoCertificado.ValidaCertificado(loteNfsVm.IdentificadorCertificado, StoreLocation.LocalMachine))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }

            var xmlFile = consultarSituacaoLoteRpsEnvio.ToXmlString();
            var certificado = _servicoCertificado.GetCertificado();

            // The whole ConsultarSituacaoLoteRpsEnvio element is signed in a single pass, with
            // true as the last argument where lot submission passes false.
            if (!_servicoAssinaturaDigital.Assinar(xmlFile, "ConsultarSituacaoLoteRpsEnvio", certificado, true))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }

            // Kept until the envelopes stored after sending overwrite it.
            loteNfsVm.XmlEnvio = _servicoAssinaturaDigital.XmlStringAssinado;

            var cabecalho = new cabecalho { versao = "3", versaoDados = "3" };

            var envelope = GerarEnvelope("ConsultarSituacaoLoteRpsV3", cabecalho.ToXmlString(), loteNfsVm.XmlEnvio, loteNfsVm.Producao);

            var sucesso = SoapRequest(uri, envelope, null, null, GerarAction(uri, "ConsultarSituacaoLoteRpsV3Request"), certificado, loteNfsVm.TimeOutWebService);

            // Both envelopes are stored before the result is checked, so they are available either
            // way. Unlike RecepcionarLoteRps, a failed request here leaves StatusLote unchanged.
            loteNfsVm.XmlEnvio = RequestEnvelope;
            loteNfsVm.XmlResposta = ResponseEnvelope;

            if (!sucesso)
            {
                Mensagens.ToStringList();
                return false;
            }

            try
            {
                var xmlResposta = GetEnvelopeReturn(ResponseEnvelope);
                var response = xmlResposta.XmlToObject<ConsultarSituacaoLoteRpsResposta>();

                if (response?.Items == null)
                {
                    // Same ns2 retry as in RecepcionarLoteRps.
                    xmlResposta = xmlResposta?.Replace("ListaMensagemRetorno", "ns2:ListaMensagemRetorno");
                    response = xmlResposta.XmlToObject<ConsultarSituacaoLoteRpsResposta>();
                }

                var respostaDoServidor = response.Items.FirstOrDefault();
                if (respostaDoServidor is ListaMensagemRetorno)
                {
                    foreach (tcMensagemRetorno mensagemRetorno in (respostaDoServidor as ListaMensagemRetorno).MensagemRetorno)
                    {
                        var msg = $"{mensagemRetorno.Codigo} - {mensagemRetorno.Mensagem} - {mensagemRetorno.Correcao}";
                        Mensagens.Add(msg);
                    }

                    return false;
                }

                var retorno = response.Items.LastOrDefault()?.ToString();
                // The last item is read through ToString and int.Parse and cast to StatusLoteNfs,
                // so "3" becomes (StatusLoteNfs)3. No item gives null, and a non-numeric value
                // throws into the catch, which sets Rejeitado.
                loteNfsVm.StatusLote = retorno != null ? (StatusLoteNfs?)int.Parse(retorno) : null;
                return true;
            }
            catch (Exception)
            {
                // Same fallback as lot submission: raw reply into Mensagens and status Rejeitado.
                Mensagens.Add(ResponseEnvelope);
                loteNfsVm.StatusLote = StatusLoteNfs.Rejeitado;
                return false;
            }
        }

        /// <summary>
        /// Consulta Servico NFSe
        /// </summary>
        /// <param name="loteNfsVm"></param>
        /// <returns></returns>
        public bool ConsultarLoteRps(LoteNfsViewModel loteNfsVm)
        {
            // Fetches the NFS-e generated for a processed lot, using the same Id, prestador and
            // protocol as the status query.
            var consultarLoteRpsEnvio = new ConsultarLoteRpsEnvio
            {
                Id = $"ID{loteNfsVm.Id}",
                Prestador = new tcIdentificacaoPrestador
                {
                    Cnpj = loteNfsVm.Cnpj.RemoveMascara(),
                    InscricaoMunicipal = loteNfsVm.InscricaoMunicipal.RemoveMascara()
                },
                Protocolo = loteNfsVm.NumeroProtocolo
            };

            #region Certificado

            var uri = loteNfsVm.Producao ? loteNfsVm.UrlProducao : loteNfsVm.UrlHomologacao;

            if (!_servicoCertificado.ValidaCertificado(loteNfsVm.IdentificadorCertificado, StoreLocation.LocalMachine))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }

            var xmlFile = consultarLoteRpsEnvio.ToXmlString();
            var certificado = _servicoCertificado.GetCertificado();

            // Signed as a whole element in one pass, like the status query.
            if (!_servicoAssinaturaDigital.Assinar(xmlFile, "ConsultarLoteRpsEnvio", certificado, true))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }

            loteNfsVm.XmlEnvio = _servicoAssinaturaDigital.XmlStringAssinado;
            #endregion

            var cabecalho = new cabecalho { versao = "3", versaoDados = "3" };

            var envelope = GerarEnvelope("ConsultarLoteRpsV3", cabecalho.ToXmlString(), loteNfsVm.XmlEnvio, loteNfsVm.Producao);

            // On failure only the envelopes are kept; StatusLote is not changed here.
            var sucesso = SoapRequest(uri, envelope, null, null, GerarAction(uri, "ConsultarLoteRpsV3Request"), certificado, loteNfsVm.TimeOutWebService);

            loteNfsVm.XmlEnvio = RequestEnvelope;
            loteNfsVm.XmlResposta = ResponseEnvelope;

            if (!sucesso)
                return false;

            try
            {
                var xmlResposta = GetEnvelopeReturn(ResponseEnvelope);
                var response = xmlResposta.XmlToObject<ConsultarLoteRpsResposta>();

                // This reply carries a single Item, and the retry prefix is ns4 rather than ns2.
                if (response?.Item == null)
                {
                    xmlResposta = xmlResposta.Replace("ListaMensagemRetorno", "ns4:ListaMensagemRetorno");
                    response = xmlResposta.XmlToObject<ConsultarLoteRpsResposta>();
                }

                if (response.Item is ListaMensagemRetorno)
                {
                    foreach (tcMensagemRetorno mensagemRetorno in (response.Item as ListaMensagemRetorno).MensagemRetorno)
                    {
                        var msg = $"{mensagemRetorno.Codigo} - {mensagemRetorno.Mensagem} - {mensagemRetorno.Correcao}";
                        Mensagens.Add(msg);
                    }

                    // An error list marks the lot DadosIncorretos, not Rejeitado.
                    loteNfsVm.StatusLote = StatusLoteNfs.DadosIncorretos;
                    return false;
                }
                else
                {
                    // Otherwise the item is taken as the list of issued NFS-e.
                    var listaNfse = response.Item as ConsultarLoteRpsRespostaListaNfse;

                    foreach (tcCompNfse compNfse in listaNfse.CompNfse)
                    {
                        // Each NFS-e is matched to the lot's RPS by converting its RPS number with
                        // Convert.ToInt32 and comparing it with NumeroRps; the first match wins. A
                        // non-numeric RPS number throws into the catch.
                        var rpsDoLote = loteNfsVm.ListaRps.FirstOrDefault(x => x.NumeroRps == Convert.ToInt32(compNfse.Nfse.InfNfse.IdentificacaoRps.Numero));

                        // NFS-e whose RPS is not in this lot are skipped.
                        if (null == rpsDoLote)
                            continue;

                        rpsDoLote.NumeroNfs = compNfse.Nfse.InfNfse.Numero;
                        rpsDoLote.CodigoVerificacao = compNfse.Nfse.InfNfse.CodigoVerificacao;
                        // The print link carries the verification code and the NFS-e number as
                        // query parameters.
                        rpsDoLote.LinkImpressao = $"http://visualizar.ginfes.com.br/report/consultarNota?__report=nfs_ver9&cdVerificacao={compNfse.Nfse.InfNfse.CodigoVerificacao}&numNota={compNfse.Nfse.InfNfse.Numero}";
                    }
                    // CheckStatus is called only after every matched RPS has received its NFS-e
                    // number and verification code.
                    loteNfsVm.CheckStatus();
                }

                return true;

            }
            catch (Exception)
            {
                // Same fallback as the other queries: raw reply into Mensagens and status
                // Rejeitado.
                Mensagens.Add(ResponseEnvelope);
                loteNfsVm.StatusLote = StatusLoteNfs.Rejeitado;
                return false;
            }
        }

        /// <summary>
        /// Cancels the NFS-e of one RPS. Identity, municipality, cancellation code, endpoint,
        /// certificate and timeout come from the parent lot, and the NFS-e number comes from the
        /// RPS. ConsultarLoteRps must therefore have filled NumeroNfs first.
        /// </summary>
        public bool CancelarNFSe(LoteNfsRpsViewModel rps)
        {
            // The request Id reuses the parent lot's Id with the "ID" prefix, not a value specific
            // to the RPS.
            var cancelarNfseEnvio = new CancelarNfseEnvio
            {
                Pedido = new tcPedidoCancelamento
                {
                    InfPedidoCancelamento = new tcInfPedidoCancelamento
                    {
                        Id = $"ID{rps.LoteNfsViewModel.Id}",
                        CodigoCancelamento = rps.LoteNfsViewModel.CancelamentoCodigo,
                        IdentificacaoNfse = new tcIdentificacaoNfse
                        {
                            Cnpj = rps.LoteNfsViewModel.Cnpj.RemoveMascara(),
                            InscricaoMunicipal = rps.LoteNfsViewModel.InscricaoMunicipal.RemoveMascara(),
                            CodigoMunicipio = (int)rps.LoteNfsViewModel.CodigoMunicipioIbge,
                            Numero = rps.NumeroNfs
                        }
                    }
                }
            };

            var uri = rps.LoteNfsViewModel.Producao ? rps.LoteNfsViewModel.UrlProducao : rps.LoteNfsViewModel.UrlHomologacao;


            // Serialized before the certificate check; if the check fails, false is returned and
            // this XML is discarded.
            var xmlFile = cancelarNfseEnvio.ToXmlString();

            if (!_servicoCertificado.ValidaCertificado(rps.LoteNfsViewModel.IdentificadorCertificado, StoreLocation.LocalMachine))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }

            var certificado = _servicoCertificado.GetCertificado();

            // Only InfPedidoCancelamento is signed, in one pass.
            if (!_servicoAssinaturaDigital.Assinar(xmlFile, "InfPedidoCancelamento", certificado, false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }

            // Unlike the other operations, the signed XML is not stored on the lot before sending.
            // XmlEnvio receives only the request envelope afterwards.
            var xmlEnviar = _servicoAssinaturaDigital.XmlStringAssinado;

            var cabecalho = new cabecalho { versao = "3", versaoDados = "3" };

            var envelope = GerarEnvelope("CancelarNfseV3", cabecalho.ToXmlString(), xmlEnviar, rps.LoteNfsViewModel.Producao);

            var sucesso = SoapRequest(uri, envelope, null, null, GerarAction(uri, "CancelarNfseV3Request"), certificado, rps.LoteNfsViewModel.TimeOutWebService);

            // The envelopes land on the parent lot, replacing whatever an earlier operation on
            // that lot left there.
            rps.LoteNfsViewModel.XmlEnvio = RequestEnvelope;
            rps.LoteNfsViewModel.XmlResposta = ResponseEnvelope;

            if (!sucesso)
                return false;

            try
            {
                var xmlResposta = GetEnvelopeReturn(ResponseEnvelope);
                var response = xmlResposta.XmlToObject<CancelarNfseResposta>();

                if (response?.Item == null)
                {
                    // Same ns4 retry as in ConsultarLoteRps.
                    xmlResposta = xmlResposta.Replace("ListaMensagemRetorno", "ns4:ListaMensagemRetorno");
                    response = xmlResposta.XmlToObject<CancelarNfseResposta>();
                }

                var listaMensagemRetorno = response.Item as ListaMensagemRetorno;

                if (listaMensagemRetorno != null)
                {
                    var mensagensRetorno = listaMensagemRetorno.MensagemRetorno;

                    foreach (tcMensagemRetorno mensagemRetorno in mensagensRetorno)
                    {
                        var msg = $"{mensagemRetorno.Codigo} - {mensagemRetorno.Mensagem} - {mensagemRetorno.Correcao}";
                        Mensagens.Add(msg);
                    }

                    // An error list marks the whole parent lot DadosIncorretos and falls through
                    // to return false.
                    rps.LoteNfsViewModel.StatusLote = StatusLoteNfs.DadosIncorretos;
                }
                else
                {
                    var tcCancelamentoNfse = response.Item as tcCancelamentoNfse;
                    // True only when the item is a tcCancelamentoNfse whose confirmation reports
                    // Sucesso true; any other item type gives false.
                    return tcCancelamentoNfse?.Confirmacao.InfConfirmacaoCancelamento.Sucesso == true;
                }

                return false;
            }
            catch (Exception)
            {
                // The raw reply is recorded, and unlike the other operations no status is changed.
                Mensagens.Add(ResponseEnvelope);
                return false;
            }
        }

        #region Métodos

        /// <summary>
        /// Builds the SOAP envelope: soapenv for the envelope namespace, a "prod" or "hom" prefix
        /// for the environment namespace, an empty Header, and a Body with one element named metodo
        /// in that namespace. That element holds arg0 with the cabecalho and arg1 with the data,
        /// both in no namespace. Both strings go through XElement.Parse, so malformed XML throws
        /// XmlException here.
        /// </summary>
        private static XDocument GerarEnvelope(string metodo, string xmlCabecalho, string xmlDados, bool producao)
        {
            string sufixo;
            XNamespace schema;

            // The flag picks both prefix and namespace together; callers pass the same Producao
            // that chose the URL.
            if (producao)
            {
                sufixo = "prod";
                schema = "http://producao.ginfes.com.br";
            }
            else
            {
                sufixo = "hom";
                schema = "http://homologacao.ginfes.com.br";
            }

            return new XDocument(
                new XElement(Soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", Soapenv),
                    new XAttribute(XNamespace.Xmlns + sufixo, schema),
                    new XElement(Soapenv + "Header"),
                    new XElement(Soapenv + "Body",
                        new XElement(schema + metodo,
                            new XElement("arg0", XElement.Parse(xmlCabecalho)),
                            new XElement("arg1", XElement.Parse(xmlDados))))));
        }

        /// <summary>
        /// The action is the URL with every "https" replaced by "http", since string Replace
        /// changes all occurrences, followed by "/" and the action name, as in the endpoint URL
        /// plus "/RecepcionarLoteRpsV3Request".
        /// </summary>
        private static string GerarAction(string uri, string action)
        {
            return uri.Replace("https", "http") + "/" + action;
        }

        #endregion
    }
}
