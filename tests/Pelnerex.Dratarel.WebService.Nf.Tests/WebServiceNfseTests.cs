/*
 * Drives the NFS-e SOAP page through the shared host fixture for the Sistema4rIss, Siap, Fiorilli
 * and Rlz provider methods and for Teste. Each test builds an XML message, either
 * ABRASF-namespaced or plain, and sends it through Chamar, which picks the provider's default
 * version and adds Fiorilli's credentials before delegating to Host.Chamar. The test then parses
 * the returned text and checks the reply element. Every test takes a fresh RPS number from NovoRps
 * so it sends numbers no other test in the run has used. The query and cancel tests first send a
 * lot through Enviar and reuse the NFS-e number it returns. The last two theories check the
 * plain-text answers for an unknown version and for a document of the wrong shape.
 */
using System;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Pelnerex.Dratarel.WebService.Nf.Tests
{
    /// <summary>003's WebServiceNfse through the host, with uri = the municipal NFS-e stand-in (stubs/NfseMunicipal);
    /// 4rIss, Siap and Fiorilli sign with the certificate of .ci/cert and the stand-in checks the signatures.</summary>
    [Collection("host")]
    public class WebServiceNfseTests
    {
        /// <summary>
        /// Page and SOAP namespace every call goes to; Host.Chamar also builds the SOAPAction and
        /// the expected Result element name from Ns.
        /// </summary>
        const string Pagina = "WebServiceNfse.asmx";
        const string Ns = "http://sistemas.example/integracao/schemas";
        /// <summary>
        /// Namespace every ABRASF message is built in and every reply element is looked up by, so a
        /// reply in another namespace makes Resposta fail.
        /// </summary>
        const string Abrasf = "http://www.abrasf.org.br/nfse.xsd";
        /// <summary>
        /// Shared by Lote and by the query messages, so the queries name the same CNPJ and
        /// municipal registration the lot was sent with.
        /// </summary>
        const string Prestador = "<Prestador><CpfCnpj><Cnpj>12345678000195</Cnpj></CpfCnpj><InscricaoMunicipal>123</InscricaoMunicipal></Prestador>";
        /// <summary>
        /// Sent as the uri parameter of every provider call; Host.Porta is the port of the shared
        /// host.
        /// </summary>
        static readonly string Uri = $"http://127.0.0.1:{Host.Porta}/NfseMunicipal/ws";
        /// <summary>
        /// Seed for NovoRps, taken from the clock modulo 100000000 so that it fits an int. For
        /// example, Ticks ending in 12345678 start the sequence there, and the first RPS is then
        /// 12345679.
        /// </summary>
        static int sequencia = (int)(DateTime.Now.Ticks % 100000000);

        /// <summary>Calls {provedor}{metodo}: versao of the provider, uri of the stand-in, the message, and user and
        /// password for Fiorilli. Returns the reply element of the ABRASF namespace (or the text when not XML).</summary>
        static string Chamar(string provedor, string metodo, string xml, string versao = null)
        {
            // Default version when none is given: 2.02 for Sistema4rIss and Siap, 2.01 for
            // Fiorilli, and 1.00 for any other provider (Rlz here). A test passes 2.03 to reach
            // the not-implemented answer.
            versao = versao ?? (provedor == "Sistema4rIss" || provedor == "Siap" ? "2.02" : provedor == "Fiorilli" ? "2.01" : "1.00");
            // Host.Chamar writes the parameters as child elements in array order, so the order
            // versao, uri, xmlDados is the order sent.
            var parametros = new[] { ("versao", (object)versao), ("uri", Uri), ("xmlDados", xml) }.ToList();
            // Only Fiorilli methods get username and password, appended after the message.
            if (provedor == "Fiorilli")
                parametros.AddRange(new[] { ("username", (object)"prestador"), ("password", "senha") });
            // The SOAP method is the provider name followed by the method name; for example, Siap
            // with CancelarNfse gives SiapCancelarNfse.
            return Host.Chamar(Pagina, Ns, provedor + metodo, parametros.ToArray());
        }

        /// <summary>
        /// Parses the reply text and returns the single element with this local name in the ABRASF
        /// namespace, at the root or below. When there is none, the assert fails and shows the
        /// whole text. Text that is not XML throws in XElement.Parse, and two matches throw in
        /// SingleOrDefault.
        /// </summary>
        static XElement Resposta(string texto, string nome)
        {
            var resposta = XElement.Parse(texto).DescendantsAndSelf(XName.Get(nome, Abrasf)).SingleOrDefault();
            Assert.True(resposta != null, texto);
            return resposta;
        }

        /// <summary>
        /// Returns the first match in document order and throws when there is none. Callers
        /// therefore narrow the parent when several elements carry the name, as with the RPS Numero
        /// inside IdentificacaoRps.
        /// </summary>
        static string Valor(XElement pai, string nome) => pai.Descendants(XName.Get(nome, Abrasf)).First().Value;

        /// <summary>
        /// Next number of the shared sequence; Interlocked keeps each value unique across threads.
        /// </summary>
        static int NovoRps() => Interlocked.Increment(ref sequencia);

        /// <summary>
        /// Builds a lot holding one RPS whose lot number, RPS number and Id attributes all come
        /// from rps; for example, rps 42 gives LoteRps Id L42 and InfDeclaracaoPrestacaoServico Id
        /// R42. raiz names the root: the synchronous envelope by default, or EnviarLoteRpsEnvio for
        /// Fiorilli's asynchronous call. discriminacao is inserted unescaped, so callers pass
        /// entities already escaped.
        /// </summary>
        static string Lote(int rps, string raiz = "EnviarLoteRpsSincronoEnvio", string discriminacao = "Consulta médica") =>
            $"<{raiz} xmlns=\"{Abrasf}\"><LoteRps Id=\"L{rps}\" versao=\"2.02\"><NumeroLote>{rps}</NumeroLote><CpfCnpj><Cnpj>12345678000195</Cnpj></CpfCnpj>"
            + "<InscricaoMunicipal>123</InscricaoMunicipal><QuantidadeRps>1</QuantidadeRps><ListaRps><Rps>"
            + $"<InfDeclaracaoPrestacaoServico Id=\"R{rps}\"><Rps><IdentificacaoRps><Numero>{rps}</Numero><Serie>A</Serie><Tipo>1</Tipo></IdentificacaoRps>"
            + "<DataEmissao>2026-12-01</DataEmissao><Status>1</Status></Rps><Competencia>2026-12-01</Competencia><Servico><Valores>"
            + "<ValorServicos>100.00</ValorServicos></Valores><IssRetido>2</IssRetido><ItemListaServico>4.01</ItemListaServico>"
            + $"<Discriminacao>{discriminacao}</Discriminacao><CodigoMunicipio>3550308</CodigoMunicipio><ExigibilidadeISS>1</ExigibilidadeISS></Servico>"
            + Prestador + $"<OptanteSimplesNacional>2</OptanteSimplesNacional><IncentivoFiscal>2</IncentivoFiscal></InfDeclaracaoPrestacaoServico></Rps></ListaRps></LoteRps></{raiz}>";

        /// <summary>
        /// Sends a one-RPS lot and returns the first Numero of the synchronous reply, which the
        /// query, cancel and range tests use as the NFS-e number. Sistema4rIss uses
        /// RecepcionarLoteRps and the others the synchronous method; both reply with
        /// EnviarLoteRpsSincronoResposta.
        /// </summary>
        static string Enviar(string provedor, int rps)
        {
            var metodo = provedor == "Sistema4rIss" ? "RecepcionarLoteRps" : "RecepcionarLoteRpsSincrono";
            return Valor(Resposta(Chamar(provedor, metodo, Lote(rps)), "EnviarLoteRpsSincronoResposta"), "Numero");
        }

        [Theory]
        [InlineData("Sistema4rIss", "RecepcionarLoteRps")]
        [InlineData("Siap", "RecepcionarLoteRpsSincrono")]
        [InlineData("Fiorilli", "RecepcionarLoteRpsSincrono")]
        public void The_lote_returns_an_NFSe_for_its_RPS(string provedor, string metodo)
        {
            var rps = NovoRps();

            var resposta = Resposta(Chamar(provedor, metodo, Lote(rps)), "EnviarLoteRpsSincronoResposta");

            // The lot number must echo the RPS, a protocol must be present, and exactly one
            // InfNfse must come back whose IdentificacaoRps holds the number sent.
            Assert.Equal(rps.ToString(), Valor(resposta, "NumeroLote"));
            Assert.False(string.IsNullOrEmpty(Valor(resposta, "Protocolo")));
            var nfse = resposta.Descendants(XName.Get("InfNfse", Abrasf)).Single();
            Assert.Equal(rps.ToString(), Valor(nfse.Descendants(XName.Get("IdentificacaoRps", Abrasf)).Single(), "Numero"));
        }

        [Theory]
        [InlineData("Sistema4rIss", "RecepcionarLoteRps")]
        [InlineData("Siap", "RecepcionarLoteRpsSincrono")]
        [InlineData("Fiorilli", "RecepcionarLoteRpsSincrono")]
        public void An_ampersand_or_angle_brackets_in_the_RPS_come_back_in_its_NFSe(string provedor, string metodo)
        {
            // The ampersand and angle brackets go in as entities, so the request stays
            // well-formed. The reply's Discriminacao, read through Value, must equal the raw
            // characters.
            var resposta = Resposta(Chamar(provedor, metodo, Lote(NovoRps(), discriminacao: "Consulta &amp; retorno &lt;30 dias&gt;")), "EnviarLoteRpsSincronoResposta");

            Assert.Equal("Consulta & retorno <30 dias>", Valor(resposta, "Discriminacao"));
        }

        [Theory]
        [InlineData("Sistema4rIss")]
        [InlineData("Siap")]
        [InlineData("Fiorilli")]
        public void ConsultarNfsePorRps_returns_the_NFSe_of_the_RPS(string provedor)
        {
            var rps = NovoRps();
            // The lot is sent first so that an NFS-e exists for the RPS queried below.
            var numero = Enviar(provedor, rps);

            var resposta = Resposta(Chamar(provedor, "ConsultarNfsePorRps", $"<ConsultarNfseRpsEnvio xmlns=\"{Abrasf}\"><IdentificacaoRps><Numero>{rps}</Numero>"
                + $"<Serie>A</Serie><Tipo>1</Tipo></IdentificacaoRps>{Prestador}</ConsultarNfseRpsEnvio>"), "ConsultarNfseRpsResposta");

            // The first Numero of the query reply must be the NFS-e number the lot reply gave.
            Assert.Equal(numero, Valor(resposta, "Numero"));
        }

        [Theory]
        [InlineData("Sistema4rIss")]
        [InlineData("Siap")]
        [InlineData("Fiorilli")]
        public void CancelarNfse_returns_the_cancellation(string provedor)
        {
            var numero = Enviar(provedor, NovoRps());

            // The cancellation request's Id is built from the NFS-e number; for example, NFS-e 17
            // gives C17.
            var resposta = Resposta(Chamar(provedor, "CancelarNfse", $"<CancelarNfseEnvio xmlns=\"{Abrasf}\"><Pedido><InfPedidoCancelamento Id=\"C{numero}\">"
                + $"<IdentificacaoNfse><Numero>{numero}</Numero><CpfCnpj><Cnpj>12345678000195</Cnpj></CpfCnpj><InscricaoMunicipal>123</InscricaoMunicipal>"
                + "<CodigoMunicipio>3550308</CodigoMunicipio></IdentificacaoNfse><CodigoCancelamento>1</CodigoCancelamento></InfPedidoCancelamento></Pedido>"
                + "</CancelarNfseEnvio>"), "CancelarNfseResposta");

            // Exactly one Confirmacao must come back, and it must name the cancelled NFS-e.
            var confirmacao = resposta.Descendants(XName.Get("Confirmacao", Abrasf)).Single();
            Assert.Equal(numero, Valor(confirmacao, "Numero"));
        }

        /// <summary>
        /// Only Siap and Fiorilli are run for the range query.
        /// </summary>
        [Theory]
        [InlineData("Siap")]
        [InlineData("Fiorilli")]
        public void ConsultarNfsePorFaixa_returns_the_NFSe_of_the_range(string provedor)
        {
            var numero = Enviar(provedor, NovoRps());

            // The range starts and ends at the NFS-e just issued and asks for page 1, so exactly
            // one note should match.
            var resposta = Resposta(Chamar(provedor, "ConsultarNfsePorFaixa", $"<ConsultarNfseFaixaEnvio xmlns=\"{Abrasf}\">{Prestador}<Faixa>"
                + $"<NumeroNfseInicial>{numero}</NumeroNfseInicial><NumeroNfseFinal>{numero}</NumeroNfseFinal></Faixa><Pagina>1</Pagina></ConsultarNfseFaixaEnvio>"),
                "ConsultarNfseFaixaResposta");

            // Reads the Numero that is a direct child of InfNfse rather than any nested Numero.
            Assert.Equal(numero, resposta.Descendants(XName.Get("InfNfse", Abrasf)).Single().Element(XName.Get("Numero", Abrasf)).Value);
        }

        [Fact]
        public void Fiorilli_RecepcionarLoteRps_returns_the_protocol()
        {
            // The asynchronous Fiorilli call uses the EnviarLoteRpsEnvio root and must answer a
            // protocol with no ListaNfse.
            var resposta = Resposta(Chamar("Fiorilli", "RecepcionarLoteRps", Lote(NovoRps(), "EnviarLoteRpsEnvio")), "EnviarLoteRpsResposta");

            Assert.False(string.IsNullOrEmpty(Valor(resposta, "Protocolo")));
            Assert.Empty(resposta.Descendants(XName.Get("ListaNfse", Abrasf)));
        }

        [Fact]
        public void Fiorilli_ConsultarLoteRps_returns_the_NFSe_of_the_lote()
        {
            var rps = NovoRps();
            // The protocol from the asynchronous send is the key ConsultarLoteRps is asked with.
            var protocolo = Valor(Resposta(Chamar("Fiorilli", "RecepcionarLoteRps", Lote(rps, "EnviarLoteRpsEnvio")), "EnviarLoteRpsResposta"), "Protocolo");

            var resposta = Resposta(Chamar("Fiorilli", "ConsultarLoteRps", $"<ConsultarLoteRpsEnvio xmlns=\"{Abrasf}\">{Prestador}<Protocolo>{protocolo}</Protocolo>"
                + "</ConsultarLoteRpsEnvio>"), "ConsultarLoteRpsResposta");

            // The lot's single IdentificacaoRps must carry the RPS number sent.
            Assert.Equal(rps.ToString(), Valor(resposta.Descendants(XName.Get("IdentificacaoRps", Abrasf)).Single(), "Numero"));
        }

        /// <summary>
        /// Builds the Rlz GravaNota parameters for one taxpayer: one service of 2 units at 50,
        /// totalling 100, with a rate of 2. From these the test expects valor 100.00 and
        /// valorimposto 2.00.
        /// </summary>
        static string Nota(string cpfcnpj) =>
            $"<paramsGravaNota><cpfcnpj>{cpfcnpj}</cpfcnpj><inscricao>123</inscricao><chave>chave-teste</chave><data>2026-12-01T00:00:00</data>"
            + "<modelo>1</modelo><serie>A</serie><vencimento>2026-12-10T00:00:00</vencimento><tipo>Valor</tipo><aliquota>2</aliquota>"
            + "<servicos><servico><quantidade>2</quantidade><atividade>Consulta</atividade><valor>50</valor><total>100</total></servico></servicos>"
            + "<tomador><nome>Tomador</nome><cpfcnpj>98765432000198</cpfcnpj></tomador></paramsGravaNota>";

        [Fact]
        public void Rlz_GravaNota_returns_the_recorded_note()
        {
            // A fresh number padded to 14 digits serves as cpfcnpj; for example, 12345679 becomes
            // 00000012345679. Rlz replies are plain elements without a namespace.
            var resposta = XElement.Parse(Chamar("Rlz", "GravaNota", Nota(NovoRps().ToString("D14"))));

            var nota = resposta.Element("return");
            // A codigo of 0 in return is what the test treats as a recorded note.
            Assert.Equal("0", nota.Element("codigo").Value);
            Assert.Equal("100.00", nota.Element("valor").Value);
            Assert.Equal("2.00", nota.Element("valorimposto").Value);
        }

        [Fact]
        public void Rlz_ListarNotas_returns_the_notes_of_the_month()
        {
            var cpfcnpj = NovoRps().ToString("D14");
            // Records a note under a fresh cpfcnpj and keeps its number, so the list for that
            // cpfcnpj must hold exactly this one item.
            var numero = XElement.Parse(Chamar("Rlz", "GravaNota", Nota(cpfcnpj))).Element("return").Element("numero").Value;

            // Asks for the same year and month as the note's data field.
            var resposta = XElement.Parse(Chamar("Rlz", "ListarNotas",
                $"<paramsListarNotas><ano>2026</ano><mes>12</mes><cpfcnpj>{cpfcnpj}</cpfcnpj><inscricao>123</inscricao><chave>chave-teste</chave></paramsListarNotas>"));

            Assert.Equal(numero, resposta.Element("return").Elements("item").Single().Element("numero").Value);
        }

        [Fact]
        public void Teste_returns_the_date()
        {
            // Teste takes no parameters, and its answer must parse as a date.
            Assert.True(DateTime.TryParse(Host.Chamar(Pagina, Ns, "Teste"), out _));
        }

        [Theory]
        [InlineData("Sistema4rIss", "RecepcionarLoteRps")]
        [InlineData("Siap", "RecepcionarLoteRpsSincrono")]
        [InlineData("Rlz", "GravaNota")]
        [InlineData("Fiorilli", "RecepcionarLoteRpsSincrono")]
        public void A_version_without_a_case_is_not_implemented(string provedor, string metodo)
        {
            // Version 2.03 matches no case for any of these providers, and the page answers with
            // the not-implemented text instead of a fault.
            Assert.Equal("Versão não implementada!", Chamar(provedor, metodo, Lote(NovoRps()), "2.03"));
        }

        [Theory]
        [InlineData("Sistema4rIss", "CancelarNfse")]
        [InlineData("Siap", "CancelarNfse")]
        [InlineData("Rlz", "ListarNotas")]
        [InlineData("Fiorilli", "CancelarNfse")]
        public void A_document_that_does_not_deserialise_is_refused_before_the_call(string provedor, string metodo)
        {
            // A lot is sent to methods that expect another document, so deserialisation fails. The
            // page then answers with the serialisation error text instead of calling the provider.
            Assert.StartsWith("Erro na serialização do xml: ", Chamar(provedor, metodo, Lote(NovoRps())));
        }
    }
}
