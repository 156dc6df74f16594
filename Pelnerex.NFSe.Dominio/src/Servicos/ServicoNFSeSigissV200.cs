/*
 * Builds SOAP-encoded requests for the Sigiss v2.00 NFS-e web service and reads its replies. Each
 * public call wraps its payload in a fresh envelope from GerarEnvelope and sends it through the
 * inherited SoapRequest. The GetResponse override stores the raw reply in ResponseEnvelope. The
 * read-only properties reparse that stored reply on every access, so they reflect only the most
 * recent call. GerarNotaFiscal and CancelarNotaFiscal copy the sent and received XML onto the lot
 * view model, and copy either the results or the error text.
 */
namespace Pelnerex.NFSe.Dominio.Servicos
{
    using System;
    using System.Linq;
    using System.Xml.Linq;

    using Fenbetec.Dominio.Extensoes;
    using Fenbetec.Dominio.NFSe;
    using Entidades.Sigiss.NFSeSigissV200;

    /// <summary>
    /// Classe para execução dos métodos de chamada do WebService NFSe Sigiss v2.00
    /// </summary>
    public class ServicoNFSeSigissV200 : WebService.Dominio.Servicos.ServicoSoap
    {
        /// <summary>
        /// XMLNS referência para o namespace XMLSchema do XSI.
        /// </summary>
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// XMLNS referência para o namespace XMLSchema do XSD.
        /// </summary>
        private static readonly XNamespace Xsd = "http://www.w3.org/2001/XMLSchema";

        /// <summary>
        /// XMLNS referência para o namespace do envelope SOAP.
        /// </summary>
        private static readonly XNamespace Soapenv = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// XMLNS para o SOAP/WSDL.
        /// </summary>
        private static readonly XNamespace Urn = "urn:sigiss_ws";

        /// <summary>
        /// True only when the first element anywhere in the reply with local name Resultado holds
        /// exactly "1". A blank reply, a missing element or any other text gives false. Matching on
        /// local name ignores whatever namespace the server uses.
        /// </summary>
        public bool Resultado
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ResponseEnvelope))
                    return false;

                var elemento = XElement.Parse(ResponseEnvelope)
                    .Descendants()
                    .Where(p => p.Name.LocalName == "Resultado")
                    .FirstOrDefault();

                return elemento?.Value == "1";
            }
        }

        /// <summary>
        /// Returns an empty string when no reply is stored, but null when the reply parses and has
        /// no Nota element. Malformed reply XML throws from XElement.Parse.
        /// </summary>
        public string NumeroNotaFiscal
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ResponseEnvelope))
                    return string.Empty;

                var elemento = XElement.Parse(ResponseEnvelope)
                    .Descendants()
                    .Where(p => p.Name.LocalName == "Nota")
                    .FirstOrDefault();

                return elemento?.Value;
            }
        }

        public string LinkImpressao
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ResponseEnvelope))
                    return string.Empty;

                var elemento = XElement.Parse(ResponseEnvelope)
                    .Descendants()
                    .Where(p => p.Name.LocalName == "LinkImpressao")
                    .FirstOrDefault();

                return elemento?.Value;
            }
        }

        /// <summary>
        /// Matches the lowercase name autenticidade, case-sensitively. It has the same
        /// empty-versus-null behaviour as NumeroNotaFiscal.
        /// </summary>
        public string Autenticidade
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ResponseEnvelope))
                    return string.Empty;

                var elemento = XElement.Parse(ResponseEnvelope)
                    .Descendants()
                    .Where(p => p.Name.LocalName == "autenticidade")
                    .FirstOrDefault();

                return elemento?.Value;
            }
        }

        public string MensagemErro
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ResponseEnvelope))
                    return string.Empty;

                var root = XElement.Parse(ResponseEnvelope);

                var processo = root
                    .Descendants()
                    .Where(p => p.Name.LocalName == "DescricaoProcesso")
                    .FirstOrDefault();

                var erro = root
                    .Descendants()
                    .Where(p => p.Name.LocalName == "DescricaoErro")
                    .FirstOrDefault();

                // A missing element contributes an empty string. With neither element present the
                // result is " - ", and with only DescricaoErro "x" it is " - x".
                return processo?.Value + " - " + erro?.Value;
            }
        }

        /// <summary>
        /// Sends gerateste with dado = 1, ISO-8859-1 encoded, and returns the SoapRequest outcome.
        /// The reply stays in ResponseEnvelope for the properties.
        /// </summary>
        public bool GerarTeste(string url)
        {
            var envelope = GerarEnvelope();

            var body = envelope.Root?.Element(Soapenv + "Body");
            body?.Add(new XElement(Urn + "gerateste",
                        new XAttribute(Soapenv + "encodingStyle", "http://schemas.xmlsoap.org/soap/encoding/"),
                new XElement("dado", 1)));

            return this.SoapRequest(url, envelope, System.Text.Encoding.GetEncoding("ISO-8859-1"));
        }

        /// <summary>
        /// Issues one note from the first RPS in the lot; later RPS entries are not sent.
        /// ItemListaServico must be numeric text, or Convert.ToInt32 throws.
        /// </summary>
        public bool GerarNotaFiscal(LoteNfsViewModel loteNfsVm)
        {
            var rpsVm = loteNfsVm.ListaRps.FirstOrDefault();
            if (rpsVm == null)
            {
                this.Mensagens.Add("RPS não encontrado!");
                return false;
            }

            //// Descrição do RPS
            #region Montagem do elemento DescricaoRps

            var dadosNotaFiscal = new tcDescricaoRps
            {
                ccm = loteNfsVm.LoginWebService,
                senha = loteNfsVm.SenhaWebService,
                cnpj = loteNfsVm.Cnpj.RemoveMascara(),
                id_sis_legado = loteNfsVm.Id.ToString(),
                servico = Convert.ToInt32(rpsVm.ItemListaServico),
                situacao = rpsVm.CodigoTributacaoMunicipio,
                valor = rpsVm.ValorServicos.ToString("N", System.Globalization.CultureInfo.GetCultureInfo("pt-BR")).Replace(".", ""),
                @base = rpsVm.BaseCalculo.ToString("N", System.Globalization.CultureInfo.GetCultureInfo("pt-BR")).Replace(".", ""),
                descricaoNF = rpsVm.Discriminacao,
                tomador_tipo = GetTipoTomador(rpsVm),
                tomador_cnpj = rpsVm.TomadorCnpjCpf,
                tomador_email = rpsVm.TomadorContatoEmail,
                tomador_im = string.Empty,
                tomador_ie = string.Empty,
                tomador_razao = rpsVm.TomadorRazaoSocial,
                tomador_fantasia = rpsVm.TomadorRazaoSocial,
                tomador_endereco = rpsVm.TomadorEndereco,
                tomador_numero = rpsVm.TomadorEnderecoNumero,
                tomador_complemento = string.Empty,
                tomador_bairro = rpsVm.TomadorEnderecoBairro,
                tomador_CEP = rpsVm.TomadorEnderecoCep.ToString(),
                tomador_cod_cidade = rpsVm.TomadorEnderecoCodigoMunicipioIbge.ToString(),
                tomador_fone = rpsVm.TomadorContatoTelefone,
                tomador_ramal = string.Empty,
                tomador_fax = string.Empty,
                rps_serie = string.Empty,
                retencao_iss = rpsVm.ValorIssRetido.ToString("N", System.Globalization.CultureInfo.GetCultureInfo("pt-BR")).Replace(".", ""),
                irrf = rpsVm.ValorIr.ToString("N", System.Globalization.CultureInfo.GetCultureInfo("pt-BR")).Replace(".", ""),
                pis = rpsVm.ValorPis.ToString("N", System.Globalization.CultureInfo.GetCultureInfo("pt-BR")).Replace(".", ""),
                cofins = rpsVm.ValorCofins.ToString("N", System.Globalization.CultureInfo.GetCultureInfo("pt-BR")).Replace(".", ""),
                csll = rpsVm.ValorCsll.ToString("N", System.Globalization.CultureInfo.GetCultureInfo("pt-BR")).Replace(".", ""),
                inss = rpsVm.ValorInss.ToString("N", System.Globalization.CultureInfo.GetCultureInfo("pt-BR")).Replace(".", ""),
                aliquota_simples = loteNfsVm.AliquotaSimples > 0 ? loteNfsVm.AliquotaSimples.ToString("N").Replace(",", ".") : string.Empty
            };

            // Money fields above use pt-BR "N" with dots stripped: 1234.5 becomes "1.234,50", then
            // "1234,50". aliquota_simples instead uses the current culture with commas swapped for
            // dots, so 2.5 gives "2.50" under a comma-decimal culture; a zero or negative rate
            // gives an empty string.
            XElement dadosNotas = XElement.Parse(dadosNotaFiscal.ToXmlOmitXmlDeclaration());
            // A plain string name leaves the element unqualified inside urn:GerarNota, and the
            // xsi:type added next names its encoded type.
            dadosNotas.Name = "DescricaoRps";
            dadosNotas.Add(new XAttribute(Xsi + "type", "urn:tcDescricaoRps"));

            #endregion

            // Cria a tag  <urn:GerarNota>
            XElement notaFiscal = new XElement(Urn + "GerarNota",
                            new XAttribute(Soapenv + "encodingStyle", "http://schemas.xmlsoap.org/soap/encoding/"));
            notaFiscal.Add(dadosNotas);

            // Inicialia o XML o tipo de envelope que ira utilizar
            var envelope = GerarEnvelope();

            var body = envelope.Root?.Element(Soapenv + "Body");
            body?.Add(notaFiscal);

            // No encoding is passed here, unlike GerarTeste, but the GetResponse override still
            // decodes the reply as ISO-8859-1.
            var respostaServidor = this.SoapRequest(loteNfsVm.UrlProducao, envelope, timeOutSeg: loteNfsVm.TimeOutWebService);
            // The sent XML is recorded even on failure. XmlResposta is set only on success, so
            // after a failure it keeps its earlier value.
            loteNfsVm.XmlEnvio = this.RequestEnvelope;

            if (respostaServidor)
            {
                loteNfsVm.XmlResposta = this.ResponseEnvelope;
                
                // Only this branch fills the RPS results and moves the lot to Convertido; every
                // failure leaves StatusLote unchanged.
                if (this.Resultado)
                {
                    rpsVm.CodigoVerificacao = Autenticidade;
                    rpsVm.LinkImpressao = LinkImpressao;
                    rpsVm.NumeroNfs = NumeroNotaFiscal;
                    loteNfsVm.StatusLote = StatusLoteNfs.Convertido;

                    return true;
                }
                else
                {
                    Mensagens.Add(MensagemErro);
                    return false;
                }
                
            }

            return false;
        }

        /// <summary>
        /// Compares only the IBGE municipality codes: for example, 100 against a lot code of 200
        /// gives PessoaJuridicaOutraCidade, while equal codes give PessoaJuridica.
        /// rps.LoteNfsViewModel must be set.
        /// </summary>
        private static int GetTipoTomador(LoteNfsRpsViewModel rps)
        {
            if(rps.TomadorEnderecoCodigoMunicipioIbge != rps.LoteNfsViewModel.CodigoMunicipioIbge) // Tomador em outra cidade
                return (int)TipoPessoaTomador.PessoaJuridicaOutraCidade;

            return (int)TipoPessoaTomador.PessoaJuridica;
        }

        /// <summary>
        /// Declares the xsi, xsd, soapenv and urn prefixes on the root, so payload elements in
        /// those namespaces serialize with these short prefixes once added to Body.
        /// </summary>
        private static XDocument GerarEnvelope()
        {
            return new XDocument(
                    new XElement(Soapenv + "Envelope",
                        new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                        new XAttribute(XNamespace.Xmlns + "xsd", Xsd),
                        new XAttribute(XNamespace.Xmlns + "soapenv", Soapenv),
                        new XAttribute(XNamespace.Xmlns + "urn", Urn),
                    new XElement(Soapenv + "Header"),
                    new XElement(Soapenv + "Body")));
        }

        /// <summary>
        /// Replaces the passed encoding with ISO-8859-1 and stores the whole reply body. Errors
        /// from webRequest.GetResponse, such as a WebException for an HTTP error status, propagate
        /// instead of returning false.
        /// </summary>
        public override bool GetResponse(System.Text.Encoding encoding, System.Net.HttpWebRequest webRequest)
        {
            encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            
            using (var webResponse = webRequest.GetResponse())
            {
                using (var readStream = new System.IO.StreamReader(webResponse.GetResponseStream(), encoding))
                {
                    this.ResponseEnvelope = readStream.ReadToEnd();

                    return true;
                }
            }
        }

        /// <summary>
        /// Both LoginWebService and NumeroNfs must be numeric text, since they go through
        /// Convert.ToInt32; issuing keeps ccm as a string instead. Outcome handling mirrors
        /// GerarNotaFiscal, but success changes no RPS or lot state beyond the stored XML.
        /// </summary>
        public bool CancelarNotaFiscal(LoteNfsRpsViewModel rps)
        {
            XElement dadosNotaFiscal = XElement.Parse(new tcDadosCancelaNota
            {
                ccm = Convert.ToInt32(rps.LoteNfsViewModel.LoginWebService),
                senha = rps.LoteNfsViewModel.SenhaWebService,
                cnpj = rps.LoteNfsViewModel.Cnpj.RemoveMascara(),
                nota = Convert.ToInt32(rps.NumeroNfs),
                motivo = rps.LoteNfsViewModel.CancelamentoDescricao,
            }.ToXmlOmitXmlDeclaration());

            dadosNotaFiscal.Name = "DadosCancelaNota";
            dadosNotaFiscal.Add(new XAttribute(Xsi + "type", "urn:tcDadosCancelaNota"));

            // Cria a tag  <urn:CancelarNota>
            XElement cancelarNota = new XElement(Urn + "CancelarNota",
                            new XAttribute(Soapenv + "encodingStyle", "http://schemas.xmlsoap.org/soap/encoding/"));
            cancelarNota.Add(dadosNotaFiscal);

            // Inicialia o XML o tipo de envelope que ira utilizar
            var envelope = GerarEnvelope();

            var body = envelope.Root?.Element(Soapenv + "Body");
            body?.Add(cancelarNota);

            var respostaServidor = this.SoapRequest(rps.LoteNfsViewModel.UrlProducao, envelope, timeOutSeg: rps.LoteNfsViewModel.TimeOutWebService);
            rps.LoteNfsViewModel.XmlEnvio = this.RequestEnvelope;

            if (respostaServidor)
            {
                rps.LoteNfsViewModel.XmlResposta = this.ResponseEnvelope;

                if (this.Resultado)
                    return true;

                Mensagens.Add(MensagemErro);
                return false;
            }

            return false;
        }
    }
}
