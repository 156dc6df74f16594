/*
 * Talks to a SOAP NFS-e web service for four operations: sending a lot of RPS, looking up the
 * notes issued for it, checking its processing status, and cancelling one note. Each public
 * instance method picks the production or homologation URL, builds its envelope with the matching
 * static Envelope method, and calls SoapRequest from the ServicoSoap base. It then copies
 * RequestEnvelope and ResponseEnvelope into the view model and parses the reply. Replies become
 * either an updated view model or lines added to Mensagens. Order matters: the lookup, status and
 * cancel envelopes send the NumeroProtocolo stored by RecepcionarLoteRps, and cancelling sends the
 * NumeroNfs that ConsultarLoteRps copies onto each RPS.
 */
#pragma warning disable 1591

namespace Pelnerex.NFSe.Dominio.Servicos
{
	using System;
	using System.Linq;
    using System.Collections.Generic;
	using System.Globalization;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using WebService.Dominio.Servicos;
    using Fenbetec.Dominio.Extensoes;
	using Fenbetec.Dominio.NFSe;
	using Pelnerex.NFSe.Dominio.Entidades.Simpliss.NFSeSimplissV125;

    /// <summary>
    /// Uses the base class's SoapRequest, RequestEnvelope, ResponseEnvelope and Mensagens. None of
    /// the methods here clear Mensagens, so messages from earlier calls on the same instance stay
    /// in the list.
    /// </summary>
    public class ServicoNFSeSimplissV125 : ServicoSoap
	{
		/// <summary>
		/// Sends the lot. On success it stores the protocol and sets Enviado. It returns false
		/// and sets Erro when the call fails, the response lacks a single Protocolo, or the
		/// response cannot be read.
		/// </summary>
		public bool RecepcionarLoteRps(LoteNfsViewModel loteNfsVm)
		{
            // The Producao flag alone chooses the endpoint, and the same choice is made at the
            // start of each operation.
            var url = loteNfsVm.Producao ? loteNfsVm.UrlProducao : loteNfsVm.UrlHomologacao;

		    var body = EnvelopeRecepcionarLoteRps(loteNfsVm);

            // This first value is the envelope as built. It is overwritten below by whatever the
            // base class reports as the request it sent.
            loteNfsVm.XmlEnvio = body.ToString();
		
            // The last argument is the SOAPAction for this operation. Each operation passes its
            // own action under the same service path.
            var sucessoEnvio = SoapRequest(url, body, null, null, "http://www.sistema.com.br/Sistema.Ws.Nfse/INfseService/RecepcionarLoteRps");

            // Both envelopes are copied before the success check, so the view model keeps the raw
            // exchange even when the call fails.
            loteNfsVm.XmlEnvio = RequestEnvelope;
		    loteNfsVm.XmlResposta = ResponseEnvelope;

		    if (!sucessoEnvio)
		    {
                loteNfsVm.StatusLote = StatusLoteNfs.Erro;
		        return false;
		    }

		    try
		    {
		        var xmlDoc = new XmlDocument();
		        // Parses the whole SOAP response rather than an extracted part. The Protocolo
		        // search below therefore looks through the entire envelope.
		        xmlDoc.LoadXml(ResponseEnvelope);
                var protocoloNodeList = xmlDoc.GetElementsByTagName("Protocolo");

                // Exactly one Protocolo element counts as acceptance; zero or several fall through
                // to the error-list parsing.
                if (protocoloNodeList.Count == 1)
		        {
		            var protocolo = protocoloNodeList[0].InnerText;
                    loteNfsVm.NumeroProtocolo = protocolo;
		            loteNfsVm.StatusLote = StatusLoteNfs.Enviado;
		            return true;
		        }

                var tags = new List<string>()
		        {
		            "<RecepcionarLoteRpsResult>",
		            "</RecepcionarLoteRpsResult>"
		        };

                // Is given the opening and closing tags of the result element and returns the text
                // used as the inner XML payload.
                var msg = ServicoSoap.GetEnvelopeReturn(ResponseEnvelope, tags);
                // If the payload is not a ListaMensagemRetorno, deserialization throws and the
                // catch below records the raw response instead.
                var listaMensagemRetorno = msg.XmlToObject<ListaMensagemRetorno>();

                foreach (var mr in listaMensagemRetorno.MensagemRetorno)
                {
                    // Each service message becomes one line of the form "Codigo - Mensagem -
                    // Correcao", for example "A1 - text - hint".
                    var msgRetorno = mr.Codigo + " - " + mr.Mensagem + " - " + mr.Correcao;
                    Mensagens.Add(msgRetorno);
                }

                loteNfsVm.StatusLote = StatusLoteNfs.Erro;
                return false;

            }
		    catch (Exception)
		    {
                // Any parsing or deserialization failure stores the entire response envelope as a
                // single message.
                Mensagens.Add(ResponseEnvelope);
                loteNfsVm.StatusLote = StatusLoteNfs.Erro;
                return false;
            }
        }
				
        /// <summary>
        /// Fetches the notes issued for a lot by its protocol. On a ListaNfse reply it copies each
        /// note's number and verification code onto the RPS with the same number, then returns
        /// true. Any other outcome returns false and sets Erro.
        /// </summary>
        public bool ConsultarLoteRps(LoteNfsViewModel loteNfsVm)
		{
            var url = loteNfsVm.Producao ? loteNfsVm.UrlProducao : loteNfsVm.UrlHomologacao;
            var envelope = EnvelopeConsultarLoteRps(loteNfsVm);
            loteNfsVm.XmlEnvio = envelope.ToString();

            var sucessoEnvio = SoapRequest(url, envelope, null, null, "http://www.sistema.com.br/Sistema.Ws.Nfse/INfseService/ConsultarLoteRps");

            loteNfsVm.XmlEnvio = RequestEnvelope;
		    loteNfsVm.XmlResposta = ResponseEnvelope;

		    if (!sucessoEnvio)
		    {
                loteNfsVm.StatusLote = StatusLoteNfs.Erro;
                return false;
            }

		    try
		    {
			    var tags = new List<string>()
		        {
		            "<ConsultarLoteRpsResult>",
		            "</ConsultarLoteRpsResult>"
		        };
                // Unlike RecepcionarLoteRps, this parses only the extracted result payload, so the
                // ListaNfse check sees that payload alone.
                var msg = ServicoSoap.GetEnvelopeReturn(ResponseEnvelope, tags);

                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(msg);

                // A single ListaNfse means notes were returned; otherwise the payload is read as a
                // message list.
                if (xmlDoc.GetElementsByTagName("ListaNfse").Count == 1)
                {
                    var conteudo = msg.XmlToObject<ConsultarNfseRespostaListaNfse>();

                    foreach (var compNfse in conteudo.CompNfse)
                    {
                        // Matches by RPS number. A non-numeric Numero makes Convert.ToInt32 throw,
                        // and the catch turns that into Erro. Notes whose RPS number is not in
                        // ListaRps are skipped.
                        var rps = loteNfsVm.ListaRps.FirstOrDefault(x => x.NumeroRps == Convert.ToInt32(compNfse.Nfse.InfNfse.IdentificacaoRps.Numero));

                        if (rps != null)
                        {
                            rps.NumeroNfs = compNfse.Nfse.InfNfse.Numero;
                            rps.CodigoVerificacao = compNfse.Nfse.InfNfse.CodigoVerificacao;
                        }
                    }

                    // Called only after all matched RPS have received their note numbers and
                    // verification codes, and before returning true.
                    loteNfsVm.CheckStatus();
                    return true;
                }

			    var listaMensagemRetorno = msg.XmlToObject<ListaMensagemRetorno>();
                foreach (var mr in listaMensagemRetorno.MensagemRetorno)
                {
                    var msgRetorno = mr.Codigo + " - " + mr.Mensagem + " - " + mr.Correcao;
                    Mensagens.Add(msgRetorno);
                }

				loteNfsVm.StatusLote = StatusLoteNfs.Erro;
				return false;
            }
		    catch (Exception)
		    {
                Mensagens.Add(ResponseEnvelope);
                loteNfsVm.StatusLote = StatusLoteNfs.Erro;
                return false;
            }
        }
				
        /// <summary>
        /// Asks for the lot's processing status by protocol. The numeric Situacao is cast straight
        /// into StatusLoteNfs.
        /// </summary>
        public bool ConsultarSituacaoLoteRps(LoteNfsViewModel loteNfsVm)
		{
            var url = loteNfsVm.Producao ? loteNfsVm.UrlProducao : loteNfsVm.UrlHomologacao;
            var envelope = EnvelopeConsultarSituacaoLoteRps(loteNfsVm);
		    loteNfsVm.XmlEnvio = envelope.ToString();

            var sucessoEnvio = SoapRequest(url, envelope, null, null, "http://www.sistema.com.br/Sistema.Ws.Nfse/INfseService/ConsultarSituacaoLoteRps");

		    loteNfsVm.XmlEnvio = RequestEnvelope;
		    loteNfsVm.XmlResposta = ResponseEnvelope;

		    if (!sucessoEnvio)
		    {
		        loteNfsVm.StatusLote = StatusLoteNfs.Erro;
		        return false;
            }

		    try
		    {
		        var xmlDoc = new XmlDocument();
		        xmlDoc.LoadXml(ResponseEnvelope);
                // The search runs over the full response envelope, as in RecepcionarLoteRps.
                var situacaoLoteNodeList = xmlDoc.GetElementsByTagName("Situacao");

                if (situacaoLoteNodeList.Count == 1)
		        {
		            // The cast has no range check. A Situacao of "4" becomes (StatusLoteNfs)4 even
		            // when no member has that value, and non-numeric text throws into the catch.
		            var situacaoLote = Convert.ToInt32(situacaoLoteNodeList[0].InnerText);
		            loteNfsVm.StatusLote = (StatusLoteNfs) situacaoLote;
		            return true;
		        }

			    var tags = new List<string>()
		        {
		            "<ConsultarSituacaoLoteRpsResult>",
		            "</ConsultarSituacaoLoteRpsResult>"
		        };

			    
                // Reached only when there is not exactly one Situacao element; error codes come
                // from the result payload.
                var msg = ServicoSoap.GetEnvelopeReturn(ResponseEnvelope, tags);
                var listaMensagemRetorno = msg.XmlToObject<ListaMensagemRetorno>();
                foreach (var mr in listaMensagemRetorno.MensagemRetorno)
                {
                    var msgRetorno = mr.Codigo + " - " + mr.Mensagem + " - " + mr.Correcao;
                    Mensagens.Add(msgRetorno);
                }

                loteNfsVm.StatusLote = StatusLoteNfs.Erro;
                return false;
            }
		    catch (Exception)
		    {
                Mensagens.Add(ResponseEnvelope);
                loteNfsVm.StatusLote = StatusLoteNfs.Erro;
                return false;
            }
        }
				
        /// <summary>
        /// Cancels the note whose number is in rps.NumeroNfs, using the lot's protocol and
        /// credentials. Failure paths return false without changing StatusLote; only a confirmed
        /// cancellation sets NotaCancelada.
        /// </summary>
        public bool CancelarNFSe(LoteNfsRpsViewModel rps)
        {
            var url = rps.LoteNfsViewModel.Producao ? rps.LoteNfsViewModel.UrlProducao : rps.LoteNfsViewModel.UrlHomologacao;
            var envelope = EnvelopeCancelarNfse(rps);
            rps.LoteNfsViewModel.XmlEnvio = envelope.ToString();

            var sucessoEnvio = SoapRequest(url, envelope, null, null, "http://www.sistema.com.br/Sistema.Ws.Nfse/INfseService/CancelarNfse");

            rps.LoteNfsViewModel.XmlEnvio = RequestEnvelope;
            rps.LoteNfsViewModel.XmlResposta = ResponseEnvelope;

            // Unlike the other three operations, a failed call leaves StatusLote as it was.
            if (!sucessoEnvio)
            {
                return false;
            }

            try
            {
                var tags = new List<string>()
                {
                    "<CancelarNfseResult>",
                    "</CancelarNfseResult>"
                };

                var msg = ServicoSoap.GetEnvelopeReturn(ResponseEnvelope, tags);
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(msg);

                // One Cancelamento element means a confirmation came back; anything else is read
                // as a message list.
                if (xmlDoc.GetElementsByTagName("Cancelamento").Count == 1)
                {
                    var cancelamentoNfse = msg.XmlToObject<tcCancelamentoNfse>();

                    // The confirmation is accepted only when its note number equals the one asked
                    // for. On a mismatch the whole payload is stored as a message and false is
                    // returned.
                    if (rps.NumeroNfs == cancelamentoNfse.Confirmacao.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero)
                    {
                        rps.LoteNfsViewModel.StatusLote = StatusLoteNfs.NotaCancelada;
                        return true;
                    }

                    Mensagens.Add(msg);
                    return false;
                }

                var listaMensagemRetorno = msg.XmlToObject<ListaMensagemRetorno>();
                foreach (var mr in listaMensagemRetorno.MensagemRetorno)
                {
                    var msgRetorno = mr.Codigo + " - " + mr.Mensagem + " - " + mr.Correcao;
                    Mensagens.Add(msgRetorno);
                }

                return false;
            }
            catch (Exception)
            {
                Mensagens.Add(ResponseEnvelope);
                // As elsewhere, any exception records the raw response, but the status is left
                // unchanged.
                return false;
            }
        }

        /// <summary>
        /// Builds the RecepcionarLoteRps envelope by mapping the lot and each RPS onto the
        /// serializable tc types. The lot is serialized to XML, parsed back, and placed inside
        /// EnviarLoteRpsEnvio next to the login and password parameters.
        /// </summary>
        public static XDocument EnvelopeRecepcionarLoteRps(LoteNfsViewModel loteNfsVm)
		{
            // QuantidadeRps is taken from the same ListaRps that fills the array below, so the
            // count always equals the number of RPS sent.
            var tcLoteRps = new tcLoteRps
            {
                id = "ID" + loteNfsVm.Id,
                NumeroLote = loteNfsVm.NumeroLote.ToString(),
                Cnpj = loteNfsVm.Cnpj.RemoveMascara(),
                InscricaoMunicipal = loteNfsVm.InscricaoMunicipal.RemoveMascara(),
                QuantidadeRps = loteNfsVm.ListaRps.Count
            };

            // One tcRps is built per RPS, in ListaRps order. The lot id gets an "ID" prefix with
            // no padding, while RPS ids are zero-padded to nine digits, so Id 42 becomes
            // "ID000000042". Longer ids are kept whole. A blank Serie becomes "E", and a Tipo of 0
            // becomes 1. Money values use "0.00" with the invariant culture, so 1234.5 becomes
            // "1234.50" with a dot and no grouping. Booleans map to 1 for true and 2 for false.
            var lista = new List<tcRps>();
            foreach (var rps in loteNfsVm.ListaRps)
            {
                lista.Add(new tcRps
                {
                    InfRps = new tcInfRps
                    {
                        id = "ID" + rps.Id.ToString().PadLeft(9, '0'),
                        IdentificacaoRps = new tcIdentificacaoRps
                        {
                            Numero = rps.NumeroRps.ToString(),
                            Serie = string.IsNullOrWhiteSpace(rps.Serie) ? "E" : rps.Serie,
                            Tipo = (sbyte)(rps.Tipo == (sbyte)0 ? 1 : rps.Tipo)
                        },
                        DataEmissao = rps.DataEmissao,
                        Status = (sbyte)rps.Status,
                        Servico = new tcDadosServico
                        {
                            Valores = new tcValores
                            {
                                ValorServicos = rps.ValorServicos.ToString("0.00", CultureInfo.InvariantCulture),
                                ValorDeducoes = rps.ValorDeducoes.ToString("0.00", CultureInfo.InvariantCulture),
                                ValorPis = rps.ValorPis.ToString("0.00", CultureInfo.InvariantCulture),
                                ValorCofins = rps.ValorCofins.ToString("0.00", CultureInfo.InvariantCulture),
                                ValorInss = rps.ValorInss.ToString("0.00", CultureInfo.InvariantCulture),
                                ValorIr = rps.ValorIr.ToString("0.00", CultureInfo.InvariantCulture),
                                ValorCsll = rps.ValorCsll.ToString("0.00", CultureInfo.InvariantCulture),
                                OutrasRetencoes = rps.OutrasRetencoes.ToString("0.00", CultureInfo.InvariantCulture),
                                ValorIss = rps.ValorIss.ToString("0.00", CultureInfo.InvariantCulture),
                                Aliquota = rps.Aliquota.ToString("0.00", CultureInfo.InvariantCulture),
                                DescontoIncondicionado = rps.DescontoIncondicionado.ToString("0.00", CultureInfo.InvariantCulture),
                                DescontoCondicionado = rps.DescontoCondicionado.ToString("0.00", CultureInfo.InvariantCulture),
                                IssRetido = (sbyte)(rps.IssRetido ? 1 : 2),
                                BaseCalculo = rps.BaseCalculo.ToString("0.00", CultureInfo.InvariantCulture),
                                ValorIssRetido = rps.ValorIssRetido.ToString("0.00", CultureInfo.InvariantCulture),
                                ValorLiquidoNfse = rps.ValorLiquido.ToString("0.00", CultureInfo.InvariantCulture)
                            },
                            ItemListaServico = rps.ItemListaServico,
                            CodigoCnae = (int)rps.CodigoCnae,
                            CodigoTributacaoMunicipio = rps.CodigoTributacaoMunicipio,
                            Discriminacao = rps.Discriminacao.RemoverAcentos(),
                            CodigoMunicipio = (int)loteNfsVm.CodigoMunicipioIbge,
                            ItensServico = new[]
                            {
                                new tcItemServico
                                {
                                    // The item description uses Discriminacao as entered, accents
                                    // included, while the service-level Discriminacao above has
                                    // accents removed.
                                    Descricao = rps.Discriminacao,
                                    Quantidade = 1M,
                                    ValorUnitario = rps.ValorServicos.ToString("0.00", CultureInfo.InvariantCulture),
                                    IssTributavel = 1
                                }
                            }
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
                                CpfCnpj = new tcCpfCnpj()
                                {
                                    ItemElementName = rps.TomadorCnpjCpf.ValidaCnpj() ? ItemChoiceType.Cnpj : ItemChoiceType.Cpf,
                                    Item = rps.TomadorCnpjCpf.RemoveMascara()
                                }
                            },
                            RazaoSocial = rps.TomadorRazaoSocial.RemoverAcentos(),
                            Endereco = new tcEndereco()
                            {
                                Endereco = rps.TomadorEndereco.RemoverAcentos(),
                                Numero = rps.TomadorEnderecoNumero.RemoverAcentos(),
                                Bairro = rps.TomadorEnderecoBairro.RemoverAcentos(),
                                CodigoMunicipio = (int)rps.TomadorEnderecoCodigoMunicipioIbge,
                                Uf = rps.TomadorEnderecoUf.RemoverAcentos(),
                                Cep = ((int)rps.TomadorEnderecoCep)
                            },
                            Contato = new tcContato
                            {
                                Telefone = rps.TomadorContatoTelefone.RemoveMascara(),
                                Email = rps.TomadorContatoEmail
                            }
                        },
                        OptanteSimplesNacional = (sbyte)(rps.OptanteSimplesNacional ? 1 : 2),
                        NaturezaOperacao = (sbyte)(rps.NaturezaOperacao == (sbyte)0 ? 1 : rps.NaturezaOperacao),
                        IncentivadorCultural = (sbyte)(rps.IncentivadorCultural ? 1 : 2),
                        RegimeEspecialTributacao = (sbyte)(rps.RegimeEspecialTributacao == (sbyte)0 ? 6 : rps.RegimeEspecialTributacao)
                    }
                });
		    }

		    // The array is assigned only after the loop, once every RPS has been mapped.
		    tcLoteRps.ListaRps = lista.ToArray();

            var ns = new XmlSerializerNamespaces();
            // Registers the nfse prefix so the serialized lot uses the same prefix the envelope
            // root declares below.
            ns.Add("nfse", "http://www.sistema.com.br/Nfse/arquivos/nfse_3.xsd");

            // The serialized text is parsed back with XElement.Parse so it can be nested as an
            // element inside the envelope.
            var tcLoteRpsXml = tcLoteRps.ToXmlString(ns, true, true);

            XNamespace soapenv = "http://schemas.xmlsoap.org/soap/envelope/";
            XNamespace sis = "http://www.sistema.com.br/Sistema.Ws.Nfse";
            XNamespace nfse = "http://www.sistema.com.br/Nfse/arquivos/nfse_3.xsd";
            XNamespace sis1 = "http://www.sistema.com.br/Sistema.Ws.Nfse.Cn";

            // Credentials travel in the body as pParam P1 (login) and P2 (password), beside the
            // lot. The SOAP Header element is left empty.
            var xDocument = new XDocument(
                new XDeclaration("1.0", "UTF-8", "no"),
                new XElement(
                    soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", soapenv),
                    new XAttribute(XNamespace.Xmlns + "sis", sis),
                    new XAttribute(XNamespace.Xmlns + "nfse", nfse),
                    new XAttribute(XNamespace.Xmlns + "xd", "http://www.w3.org/2000/09/xmldsig#"),
                    new XAttribute(XNamespace.Xmlns + "sis1", sis1),
                    new XElement(
                        soapenv + "Header"
                    ),
                    new XElement(
                        soapenv + "Body",
                        new XElement(
                            sis + "RecepcionarLoteRps",
                            new XElement(
                                sis + "EnviarLoteRpsEnvio",
                                XElement.Parse(tcLoteRpsXml)
                            ),
                            new XElement(
                                sis + "pParam",
                                new XElement(sis1 + "P1", loteNfsVm.LoginWebService),
                                new XElement(sis1 + "P2", loteNfsVm.SenhaWebService)
                            )
                        )
                    )
                )
            );

            // Retira as declarações de namespace do LoteRps
            foreach (var element in xDocument.Descendants().Where(p => p.Name.LocalName == "LoteRps"))
            {
                // The root Envelope already declares these prefixes, so the serialized LoteRps
                // does not need its own xmlns attributes. Only namespace declarations are removed,
                // so element and attribute names keep their namespaces.
                element.Attributes().Where(e => e.IsNamespaceDeclaration).Remove();
            }

            // RecepcionarLoteRps keeps the first ToString of this document as the provisional
            // XmlEnvio.
            return xDocument;
        }

        /// <summary>
        /// Builds the lookup request from the provider's CNPJ and municipal registration without
        /// mask characters, plus NumeroProtocolo. If RecepcionarLoteRps has not stored a protocol
        /// first, the Protocolo element goes out with whatever that property holds.
        /// </summary>
        public static XDocument EnvelopeConsultarLoteRps(LoteNfsViewModel loteNfsVm)
        {
            // The same four namespaces are declared in every envelope builder, so the prefixes
            // stay identical across operations.
            XNamespace soapenv = "http://schemas.xmlsoap.org/soap/envelope/";
            XNamespace sis = "http://www.sistema.com.br/Sistema.Ws.Nfse";
            XNamespace nfse = "http://www.sistema.com.br/Nfse/arquivos/nfse_3.xsd";
            XNamespace sis1 = "http://www.sistema.com.br/Sistema.Ws.Nfse.Cn";

            return new XDocument(
                new XDeclaration("1.0", "UTF-8", "no"),
                new XElement(
                    soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", soapenv),
                    new XAttribute(XNamespace.Xmlns + "sis", sis),
                    new XAttribute(XNamespace.Xmlns + "nfse", nfse),
                    new XAttribute(XNamespace.Xmlns + "sis1", sis1),
                    new XElement(
                        soapenv + "Header"
                    ),
                    new XElement(
                        soapenv + "Body",
                        new XElement(
                            sis + "ConsultarLoteRps",
                            new XElement(
                                sis + "ConsultarLoteRpsEnvio",
                                new XElement(
                                    nfse + "Prestador",
                                    new XElement(nfse + "Cnpj", loteNfsVm.Cnpj.RemoveMascara()),
                                    new XElement(nfse + "InscricaoMunicipal", loteNfsVm.InscricaoMunicipal.RemoveMascara())
                                ),
                                new XElement(
                                    nfse + "Protocolo",
                                    loteNfsVm.NumeroProtocolo)
                            ),
                            new XElement(sis + "pParam",
                                new XElement(sis1 + "P1", loteNfsVm.LoginWebService),
                                new XElement(sis1 + "P2", loteNfsVm.SenhaWebService)
                            )
                        )
                    )
                )
            );
        }

        /// <summary>
        /// Builds the cancel request for one note. The lot supplies the CNPJ, municipal
        /// registration, IBGE municipality code, protocol and credentials, and the RPS supplies the
        /// note number. The cancellation code is always the fixed value "1".
        /// </summary>
        public static XDocument EnvelopeCancelarNfse(LoteNfsRpsViewModel rps)
        {
            XNamespace soapenv = "http://schemas.xmlsoap.org/soap/envelope/";
            XNamespace sis = "http://www.sistema.com.br/Sistema.Ws.Nfse";
            XNamespace nfse = "http://www.sistema.com.br/Nfse/arquivos/nfse_3.xsd";
            XNamespace sis1 = "http://www.sistema.com.br/Sistema.Ws.Nfse.Cn";

            // The note number comes from rps.NumeroNfs, which ConsultarLoteRps fills, so a lot
            // that was never looked up sends whatever that property holds.
            return new XDocument(
                new XDeclaration("1.0", "UTF-8", "no"),
                new XElement(
                    soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", soapenv),
                    new XAttribute(XNamespace.Xmlns + "sis", sis),
                    new XAttribute(XNamespace.Xmlns + "nfse", nfse),
                    new XAttribute(XNamespace.Xmlns + "sis1", sis1),
                    new XElement(
                        soapenv + "Header"
                    ),
                    new XElement(
                        soapenv + "Body",
                        new XElement(
                            sis + "CancelarNfse",
                            new XElement(
                                sis + "CancelarNfseEnvio",
                                new XElement(
                                    nfse + "Pedido",
                                    new XElement(
                                        nfse + "InfPedidoCancelamento",
                                        new XElement(
                                            nfse + "IdentificacaoNfse",
                                            new XElement(nfse + "Numero", rps.NumeroNfs),
                                            new XElement(nfse + "Cnpj", rps.LoteNfsViewModel.Cnpj.RemoveMascara()),
                                            new XElement(nfse + "InscricaoMunicipal", rps.LoteNfsViewModel.InscricaoMunicipal.RemoveMascara()),
                                            new XElement(nfse + "CodigoMunicipio", rps.LoteNfsViewModel.CodigoMunicipioIbge)
                                        ),
                                        new XElement(nfse + "CodigoCancelamento", "1")
                                    )
                                ),
                                new XElement(
                                    nfse + "Protocolo", 
                                    rps.LoteNfsViewModel.NumeroProtocolo)
                            ),
                            new XElement(
                                sis + "pParam",
                                new XElement(sis1 + "P1", rps.LoteNfsViewModel.LoginWebService),
                                new XElement(sis1 + "P2", rps.LoteNfsViewModel.SenhaWebService)
                            )
                        )
                    )
                )
            );
        }

        /// <summary>
        /// Same shape as EnvelopeConsultarLoteRps; only the operation and request element names
        /// differ. The reply is read by ConsultarSituacaoLoteRps.
        /// </summary>
        public static XDocument EnvelopeConsultarSituacaoLoteRps(LoteNfsViewModel loteNfsVm)
        {
            XNamespace soapenv = "http://schemas.xmlsoap.org/soap/envelope/";
            XNamespace sis = "http://www.sistema.com.br/Sistema.Ws.Nfse";
            XNamespace nfse = "http://www.sistema.com.br/Nfse/arquivos/nfse_3.xsd";
            XNamespace sis1 = "http://www.sistema.com.br/Sistema.Ws.Nfse.Cn";

            // Prestador and Protocolo sit inside the request element, and pParam sits beside it
            // under the operation element, as in the other envelopes.
            return new XDocument(
                new XDeclaration("1.0", "UTF-8", "no"),
                new XElement(
                    soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", soapenv),
                    new XAttribute(XNamespace.Xmlns + "sis", sis),
                    new XAttribute(XNamespace.Xmlns + "nfse", nfse),
                    new XAttribute(XNamespace.Xmlns + "sis1", sis1),
                    new XElement(
                        soapenv + "Header"
                    ),
                    new XElement(
                        soapenv + "Body",
                        new XElement(
                            sis + "ConsultarSituacaoLoteRps",
                            new XElement(
                                sis + "ConsultarSituacaoLoteRpsEnvio",
                                new XElement(
                                    nfse + "Prestador",
                                    new XElement(nfse + "Cnpj", loteNfsVm.Cnpj.RemoveMascara()),
                                    new XElement(nfse + "InscricaoMunicipal", loteNfsVm.InscricaoMunicipal.RemoveMascara())
                                ),
                                new XElement(
                                    nfse + "Protocolo",
                                    loteNfsVm.NumeroProtocolo)
                            ),
                            new XElement(sis + "pParam",
                                new XElement(sis1 + "P1", loteNfsVm.LoginWebService),
                                new XElement(sis1 + "P2", loteNfsVm.SenhaWebService)
                            )
                        )
                    )
                )
            );
        }
    }
}

#pragma warning restore 1591
