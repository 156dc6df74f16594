/*
 * Exercises the NF-e Send SOAP method through the shared host fixture. Each test builds NF-e XML,
 * sends it with a tipoServico name, and reads the reply text. Recibo, Protocolo and Consulta chain
 * the calls: authorization gives a receipt number, querying the receipt gives the protocol, and
 * the situation query and the cancellation event use the access key and protocol. NovaChave gives
 * each call its own access key, so tests sharing one host do not collide.
 */
using System;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Pelnerex.Dratarel.WebService.Nf.Tests
{
    /// <summary>003's WebServiceNfe.Send through the host: 027 signs with the certificate of .ci/cert and calls the
    /// SEFAZ stand-in (stubs/SefazNfe, urlSefazNfe written by ./run).</summary>
    [Collection("host")]
    public class WebServiceNfeTests
    {
        const string Pagina = "WebServiceNfe.asmx";
        const string Ns = "http://operadora.example/integracao/schemas";
        static readonly XNamespace Nfe = "http://www.portalfiscal.inf.br/nfe";
        /// <summary>
        /// The seed comes from clock ticks modulo 100,000,000, so keys also differ between runs.
        /// Interlocked.Increment keeps them unique if tests run at the same time.
        /// </summary>
        static int sequencia = (int)(DateTime.Now.Ticks % 100000000);

        /// <summary>
        /// Host.Chamar sends the parameters in this order, as elements named exactly as given here.
        /// The version defaults to 3.10, and events pass 1.00.
        /// </summary>
        static string Send(string tipoServico, string xml, string versao = "3.10") =>
            Host.Chamar(Pagina, Ns, "Send", ("tipoAmbiente", 2), ("tipoServico", tipoServico), ("ufEmitente", 35), ("vesaoDados", versao), ("xml", xml));

        /// <summary>
        /// The key has 25 fixed digits, then 9 sequence digits zero-padded by "D9", then "1",
        /// "00000001" and "0", for 44 characters in all. Its prefix repeats cUF 35 and the issuer
        /// CNPJ used in Lote.
        /// </summary>
        static string NovaChave() =>
            "3526121234567800019555001" + Interlocked.Increment(ref sequencia).ToString("D9") + "1" + "00000001" + "0";

        /// <summary>
        /// The batch holds one unsigned NFe whose infNFe Id is "NFe" followed by the key. The
        /// service is expected to sign this element.
        /// </summary>
        static string Lote(string chave) =>
            $"<enviNFe xmlns=\"{Nfe}\" versao=\"3.10\"><idLote>1</idLote><indSinc>0</indSinc><NFe><infNFe Id=\"NFe{chave}\" versao=\"3.10\">"
            + "<ide><cUF>35</cUF><natOp>VENDA</natOp><mod>55</mod><serie>1</serie><tpAmb>2</tpAmb></ide>"
            + "<emit><CNPJ>12345678000195</CNPJ><xNome>Emitente</xNome></emit></infNFe></NFe></enviNFe>";

        /// <summary>
        /// Authorizes a new batch for the key and returns the single nRec in the reply.
        /// </summary>
        static string Recibo(string chave) => XElement.Parse(Send("NFeAutorizacao", Lote(chave))).Descendants(Nfe + "nRec").Single().Value;

        /// <summary>
        /// Authorizes the key, queries its receipt, and returns the nProt, so that later calls
        /// refer to an NF-e that already has a protocol.
        /// </summary>
        static string Protocolo(string chave) =>
            XElement.Parse(Send("NFeRetAutorizacao", $"<consReciNFe xmlns=\"{Nfe}\" versao=\"3.10\"><tpAmb>2</tpAmb><nRec>{Recibo(chave)}</nRec></consReciNFe>"))
                .Descendants(Nfe + "nProt").Single().Value;

        static string Consulta(string chave) =>
            $"<consSitNFe xmlns=\"{Nfe}\" versao=\"3.10\"><tpAmb>2</tpAmb><xServ>CONSULTAR</xServ><chNFe>{chave}</chNFe></consSitNFe>";

        [Fact]
        public void NFeAutorizacao_signs_infNFe_and_returns_the_receipt()
        {
            var retorno = XElement.Parse(Send("NFeAutorizacao", Lote(NovaChave())));

            Assert.Equal(Nfe + "retEnviNFe", retorno.Name);
            Assert.Equal("103", retorno.Element(Nfe + "cStat").Value);
            // The receipt number is expected as 15 digits starting with 35.
            Assert.Matches("^35[0-9]{13}$", retorno.Element(Nfe + "infRec").Element(Nfe + "nRec").Value);
        }

        [Fact]
        public void NFeRetAutorizacao_returns_the_protocol_of_each_NFe_of_the_receipt()
        {
            var chave = NovaChave();
            var recibo = Recibo(chave);

            var retorno = XElement.Parse(Send("NFeRetAutorizacao", $"<consReciNFe xmlns=\"{Nfe}\" versao=\"3.10\"><tpAmb>2</tpAmb><nRec>{recibo}</nRec></consReciNFe>"));

            Assert.Equal("104", retorno.Element(Nfe + "cStat").Value);
            var protocolo = retorno.Element(Nfe + "protNFe").Element(Nfe + "infProt");
            // The protocol must refer to the same key that was authorized.
            Assert.Equal(chave, protocolo.Element(Nfe + "chNFe").Value);
            Assert.Equal("100", protocolo.Element(Nfe + "cStat").Value);
            Assert.False(string.IsNullOrEmpty(protocolo.Element(Nfe + "digVal").Value));
        }

        [Fact]
        public void NfeConsultaProtocolo_returns_the_situation_of_the_NFe()
        {
            var chave = NovaChave();
            var protocolo = Protocolo(chave);

            var retorno = XElement.Parse(Send("NfeConsultaProtocolo", Consulta(chave)));

            Assert.Equal(Nfe + "retConsSitNFe", retorno.Name);
            Assert.Equal("100", retorno.Element(Nfe + "cStat").Value);
            // The situation query must return the same protocol number that Protocolo obtained.
            Assert.Equal(protocolo, retorno.Descendants(Nfe + "nProt").Single().Value);
        }

        [Fact]
        public void RecepcaoEvento_signs_infEvento_and_the_NFe_is_cancelled()
        {
            var chave = NovaChave();
            var protocolo = Protocolo(chave);
            // The event Id is "ID", then event type 110111, then the key, then the two-digit
            // sequence 01. The nProt ties the event to the authorized NF-e.
            var evento = $"<envEvento xmlns=\"{Nfe}\" versao=\"1.00\"><idLote>1</idLote><evento versao=\"1.00\"><infEvento Id=\"ID110111{chave}01\">"
                + $"<cOrgao>35</cOrgao><tpAmb>2</tpAmb><CNPJ>12345678000195</CNPJ><chNFe>{chave}</chNFe><dhEvento>2026-12-01T10:00:00-03:00</dhEvento>"
                + "<tpEvento>110111</tpEvento><nSeqEvento>1</nSeqEvento><verEvento>1.00</verEvento><detEvento versao=\"1.00\">"
                + $"<descEvento>Cancelamento</descEvento><nProt>{protocolo}</nProt><xJust>Nota emitida em duplicidade</xJust></detEvento></infEvento></evento></envEvento>";

            var retorno = XElement.Parse(Send("RecepcaoEvento", evento, "1.00"));

            Assert.Equal("128", retorno.Element(Nfe + "cStat").Value);
            Assert.Equal("135", retorno.Element(Nfe + "retEvento").Element(Nfe + "infEvento").Element(Nfe + "cStat").Value);
            // After the event, the NF-e's situation is expected to change from the 100 seen in the
            // previous test to 101.
            Assert.Equal("101", XElement.Parse(Send("NfeConsultaProtocolo", Consulta(chave))).Element(Nfe + "cStat").Value);
        }

        [Fact]
        public void An_unknown_service_name_is_a_SOAP_fault()
        {
            // A tipoServico the service does not know comes back as a SOAP fault, which
            // Host.Chamar raises as SoapFalha.
            Assert.Throws<SoapFalha>(() => Send("AutorizacaoUso", Lote(NovaChave())));
        }

        [Theory]
        [InlineData("NfeConsultaCadastro")]
        [InlineData("NfeStatusServico")]
        [InlineData("NfeInutilizacao")]
        public void A_known_service_without_a_call_is_not_implemented(string tipoServico)
        {
            // The consultation XML is only a body to send. For these known names the result is a
            // fixed text, not a fault.
            Assert.Equal("Serviço não implementado!", Send(tipoServico, Consulta(NovaChave())));
        }

        [Fact]
        public void An_NFe_without_infNFe_is_not_signed_nor_sent()
        {
            var resposta = Send("NFeAutorizacao", $"<enviNFe xmlns=\"{Nfe}\" versao=\"3.10\"><idLote>1</idLote><NFe><ide><cUF>35</cUF></ide></NFe></enviNFe>");

            // A batch without infNFe gets its error text back as the method result, not as a SOAP
            // fault.
            Assert.Equal("A tag de assinatura infNFe inexiste", resposta);
        }
    }
}
