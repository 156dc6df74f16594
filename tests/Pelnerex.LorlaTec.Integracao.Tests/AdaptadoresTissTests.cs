/*
 * Integration tests of the version-specific Dratarel TISS adapters and of ServicoIntegracaoTiss.
 * Most tests reach the shared host's TISS apps by appending an app name from Apps to Host.Base.
 * Others use localhost port 1 to check how transport failures are reported, or use
 * ServicoSoapFalso, which records addresses and returns a canned envelope. Helpers build a
 * contractor with its Convenio and a consultation or SP/SADT guide. Each test then calls an
 * adapter or the service and inspects the XML sent and returned, the status and the messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Fenbetec.Dominio.ViewModels;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS;
using Pelnerex.LorlaTec.Integracao.Dratarel;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Xunit;

namespace Pelnerex.LorlaTec.Integracao.Tests
{
    /// <summary>The TISS adapters against the gateway's TISS apps 006-010 on ./run's host (eligibility touches no database).</summary>
    [Collection("host")]
    public class AdaptadoresTissTests
    {
        /// <summary>
        /// Maps each version run against the host to the app name appended to Host.Base. V30401 has
        /// no entry, so it is only used with ServicoSoapFalso.
        /// </summary>
        static readonly Dictionary<VersaoTiss, string> Apps = new Dictionary<VersaoTiss, string>
        {
            [VersaoTiss.V30201] = "WsTiss30201", [VersaoTiss.V30301] = "WsTiss30301", [VersaoTiss.V30302] = "WsTiss30302",
            [VersaoTiss.V30303] = "WsTiss30303", [VersaoTiss.V30500] = "WsTiss30500",
        };

        /// <summary>
        /// Builds the provider with operator code P1 and a Convenio on the Dratarel integration,
        /// using the given version and base URL. The header and batch tests later expect P1 to
        /// appear in the sent XML.
        /// </summary>
        static ContratadoConvenio Contratado(VersaoTiss versao, string urlWebServiceTiss) => new ContratadoConvenio
        {
            CodigoNaOperadora = "P1",
            Contratado = new UsuarioMed { Nome = "Clinica Teste" },
            Convenio = new Convenio
            {
                Nome = "Operadora Teste", RegistroAns = "123456", SistemaIntegracao = SistemaIntegracao.Dratarel,
                VersaoTiss = versao, UrlWebServiceTiss = urlWebServiceTiss,
            },
        };

        /// <summary>An adult's consultation guide (one procedure) for the contractor.</summary>
        static GuiaConsulta GuiaConsulta(ContratadoConvenio contratado, string numeroGuia)
        {
            // The same Beneficiario instance is set on the guide and on its BeneficiarioConvenio,
            // so both refer to one person.
            var beneficiario = new Beneficiario { Nome = "Maria da Silva" };
            return new GuiaConsulta
            {
                NumeroGuiaPrestador = numeroGuia, SequencialTransacao = "77", ContratadoConvenio = contratado, Beneficiario = beneficiario,
                BeneficiarioConvenio = new BeneficiarioConvenio { NumeroCartao = "0032000067890", Beneficiario = beneficiario, Convenio = contratado.Convenio },
                ProfissionalExecutante = new Profissional
                {
                    Nome = "Ana Souza", ConselhoProfissional = new ConselhoProfissional { Codigo = 6 }, NumeroConselhoProfissional = "12345",
                    UfConselho = new Uf { Codigo = 35 },
                },
                CboProfissionalExecutante = new Cbo { Codigo = 225125 },
                Procedimento = new Procedimento { TabelaProcedimento = new TabelaProcedimento { Codigo = 22 }, Codigo = "10101012", Descricao = "CONSULTA EM CONSULTORIO" },
            };
        }

        /// <summary>The adapter of the version, as ServicoIntegracaoTiss picks it (no glosa or database service on this path).</summary>
        static VerificaElegibilidadeVm VerificaElegibilidade(VersaoTiss versao, string numeroCarteira, string url, List<Retorno> mensagens)
        {
            // Each version has its own adapter class. V30201 is built without a SOAP service while
            // the others get a real ServicoSoap, and any unmapped version throws.
            var contratado = Contratado(versao, url);
            switch (versao)
            {
                case VersaoTiss.V30201: return new Dratarel30201(null, null).VerificaElegibilidade(numeroCarteira, "77", contratado, mensagens);
                case VersaoTiss.V30301: return new Dratarel30301(null, new ServicoSoap()).VerificaElegibilidade(numeroCarteira, "77", contratado, mensagens);
                case VersaoTiss.V30302: return new Dratarel30302(null, new ServicoSoap()).VerificaElegibilidade(numeroCarteira, "77", contratado, mensagens);
                case VersaoTiss.V30303: return new Dratarel30303(null, new ServicoSoap()).VerificaElegibilidade(numeroCarteira, "77", contratado, mensagens);
                case VersaoTiss.V30500: return new Dratarel30500(null, new ServicoSoap()).VerificaElegibilidade(numeroCarteira, "77", contratado, mensagens);
                default: throw new ArgumentOutOfRangeException(nameof(versao));
            }
        }

        /// <summary>
        /// Runs once for each version that has an app in Apps.
        /// </summary>
        [Theory]
        [InlineData(VersaoTiss.V30201)]
        [InlineData(VersaoTiss.V30301)]
        [InlineData(VersaoTiss.V30302)]
        [InlineData(VersaoTiss.V30303)]
        [InlineData(VersaoTiss.V30500)]
        public void VerificaElegibilidade_DevolveARespostaDoGateway(VersaoTiss versao)
        {
            var mensagens = new List<Retorno>();

            // Sends a 17-digit card number. The gateway is expected to echo it back, and the
            // request envelope must carry it in a numeroCarteira element.
            var vm = VerificaElegibilidade(versao, "12345678901234567", $"{Host.Base}/{Apps[versao]}", mensagens);

            // Selecting the message texts makes a failure show what was reported, not just a list
            // of Retorno objects.
            Assert.Empty(mensagens.Select(m => m.Mensagem));
            Assert.Equal("12345678901234567", vm.NumeroCarteira);
            // A null MotivosNegativa means the card was not refused.
            Assert.Null(vm.MotivosNegativa);
            // XmlEnvio and XmlRetorno hold the full envelopes exchanged. They are checked by
            // substring for the TISS message names and the eligibility situation tag.
            Assert.Contains("pedidoElegibilidadeWS", vm.XmlEnvio);
            Assert.Contains("<numeroCarteira>12345678901234567</numeroCarteira>", vm.XmlEnvio);
            Assert.Contains("respostaElegibilidadeWS", vm.XmlRetorno);
            Assert.Contains("SITUACAO_ELEGIBILIDADE", vm.XmlRetorno);
        }

        /// <summary>The back office refuses a card that is not all digits; the refusal comes back as text, through the thin client and the raw envelope.</summary>
        [Theory]
        [InlineData(VersaoTiss.V30301)]
        [InlineData(VersaoTiss.V30500)]
        public void VerificaElegibilidade_CarteiraInvalida_MotivosNegativaTrazARecusa(VersaoTiss versao)
        {
            var mensagens = new List<Retorno>();

            // 12AB contains letters, so the back office refuses it. The transport still succeeds,
            // which is why mensagens stays empty while the refusal lands in MotivosNegativa.
            var vm = VerificaElegibilidade(versao, "12AB", $"{Host.Base}/{Apps[versao]}", mensagens);

            Assert.Empty(mensagens.Select(m => m.Mensagem));
            // The refusal text must contain 1001 and the word CARTEIRA, both taken from the
            // gateway's reply.
            Assert.Contains("1001", vm.MotivosNegativa);
            Assert.Contains("CARTEIRA", vm.MotivosNegativa);
        }

        /// <summary>The back office authorizes the consultation and remembers the guide: its status gives the same operator number.</summary>
        [Fact]
        public void SolicitacaoConsulta30303_Autorizada_StatusDaGuiaDevolveOMesmoNumeroDaOperadora()
        {
            // Uses the live 3.03.03 app, so the test relies on the back office keeping the guide
            // between the request and the status query.
            var contratado = Contratado(VersaoTiss.V30303, $"{Host.Base}/WsTiss30303");
            // The yyyyMMddHHmmssfff format gives a new 17-character guide number on each run
            // (4+2+2+2+2+2+3), so the back office does not see a number it already stored.
            var numeroGuia = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            var guia = GuiaConsulta(contratado, numeroGuia);
            guia.AddAtendimento(CaraterAtendimento.Eletiva);
            var dratarel = new Dratarel30303(null, new ServicoSoap());

            var solicitacao = dratarel.SolicitacaoConsulta(guia);
            // The status query uses the same adapter and the same guide right after the request.
            var status = dratarel.StatusAutorizacaoGuiaConsulta(guia);

            // the stand-in's operator number: 9 and the last 11 digits of the provider's guide number
            var numeroOperadora = "9" + numeroGuia.Substring(numeroGuia.Length - 11);
            Assert.Equal(StatusSolicitacao.Autorizado, solicitacao.StatusSolicitacao);
            Assert.Equal(numeroOperadora, solicitacao.NumeroGuiaOperadora);
            // The echoed procedure code shows that the reply lists the guide's procedure.
            Assert.Contains("<codigoProcedimento>10101012</codigoProcedimento>", solicitacao.XmlRetorno);
            Assert.Equal(StatusSolicitacao.Autorizado, status.StatusSolicitacao);
            Assert.Equal(numeroOperadora, status.NumeroGuiaOperadora);
        }

        [Fact]
        public void VerificaElegibilidade30201_PortaFechada_FalhaVaiParaMensagens()
        {
            var mensagens = new List<Retorno>();

            // Port 1 on localhost is expected to refuse the connection, so the request is built
            // but never answered.
            var vm = VerificaElegibilidade(VersaoTiss.V30201, "12345678901234567", "http://localhost:1/WsTiss30201", mensagens);

            // The failure becomes exactly one Retorno whose text names the Convenio. XmlEnvio is
            // still filled and XmlRetorno stays null.
            var mensagem = Assert.Single(mensagens).Mensagem;
            Assert.Contains("Operadora Teste", mensagem);
            Assert.Contains("pedidoElegibilidadeWS", vm.XmlEnvio);
            Assert.Null(vm.XmlRetorno);
        }

        /// <summary>A cancellation that cannot reach the operator comes back with the transport error as its glosa text.</summary>
        [Fact]
        public void CancelaGuia30303_PortaFechada_FalhaVaiParaStatusGlosa()
        {
            // Only the Convenio from the helper is used, because the cancellation is built from an
            // attendance rather than a guide.
            var convenio = Contratado(VersaoTiss.V30303, "http://localhost:1/WsTiss30303").Convenio;
            var atendimento = new AtendimentoClinica
            {
                BeneficiarioConvenio = new BeneficiarioConvenio { NumeroCartao = "0032000067890", Convenio = convenio },
                ProfissionalSolicitante = new Profissional("Ana Souza", "P1", convenio), NumeroGuiaPrestador = "123", NumeroGuiaOperadora = "9123",
            };

            // CancelaGuiaVm wraps the attendance with sequence 77 and a reason text. The closed
            // port makes the transport fail.
            var recibo = new Dratarel30303(null, new ServicoSoap()).CancelaGuia(new CancelaGuiaVm(atendimento, "77", "teste"));

            Assert.Contains("cancelaGuiaWS", recibo.XmlEnvio);
            Assert.Null(recibo.XmlRetorno);
            // Here the failure lands in StatusGlosa.GlosaDescricaoWs, not in a message list. The
            // null-conditional turns a missing StatusGlosa into a failed assertion instead of an
            // exception.
            Assert.False(string.IsNullOrWhiteSpace(recibo.StatusGlosa?.GlosaDescricaoWs));
        }

        /// <summary>Records the address of each request and answers with Resposta, or fails it without one, as a server that cannot be reached would.</summary>
        class ServicoSoapFalso : ServicoSoap
        {
            /// <summary>
            /// Request addresses in call order, compared as a sequence by the version test.
            /// </summary>
            public readonly List<string> Enderecos = new List<string>();
            /// <summary>
            /// Body content to wrap in an envelope. Null makes every call fail the way an
            /// unreachable server would.
            /// </summary>
            public string Resposta;

            /// <summary>
            /// Replaces the whole transport: nothing goes on the network, and every argument except
            /// host and xmlnSoap is ignored.
            /// </summary>
            public override bool SoapRequest(string host, string header, string body, ContentType contentType, X509Certificate2 certificado = null,
                string soapAction = null, string xmlnSoap = "http://www.w3.org/2003/05/soap-envelope", Encoding encoding = null, int timeOut = 100000)
            {
                Enderecos.Add(host);
                if (Resposta == null)
                {
                    // Mimics a failed call by adding a text to Mensagens and returning false,
                    // leaving ResponseEnvelope unset.
                    Mensagens.Add("sem rede");
                    return false;
                }
                // The envelope uses the namespace the caller passed, so the caller reads the reply
                // as if a server had sent it.
                ResponseEnvelope = $"<soap:Envelope xmlns:soap=\"{xmlnSoap}\"><soap:Body>{Resposta}</soap:Body></soap:Envelope>";
                return true;
            }
        }

        /// <summary>Keeps the guide's XML pair nowhere (no database on this path).</summary>
        class ServicoXmlGuiaSpSadtSemBanco : ServicoXmlGuiaSpSadt
        {
            /// <summary>
            /// The base receives null. Inclui is overridden below, so calls to it do not reach the
            /// base.
            /// </summary>
            public ServicoXmlGuiaSpSadtSemBanco() : base(null)
            {
            }

            /// <summary>
            /// Reports success without storing anything.
            /// </summary>
            public override bool Inclui(XmlGuiaSpSadt entidade, string loginUsuario) => true;
        }

        /// <summary>The eligibility request and the cancellation of the 3.04.01 and 3.05.00 adapters go to their own version's address.</summary>
        [Theory]
        [InlineData(VersaoTiss.V30401)]
        [InlineData(VersaoTiss.V30500)]
        public void PedidoElegibilidadeECancelaGuia_VaoAoEnderecoDaVersao(VersaoTiss versao)
        {
            // This host is never contacted; only the addresses that ServicoSoapFalso records
            // matter.
            var contratado = Contratado(versao, "http://operadora.example/tiss");
            var atendimento = new AtendimentoClinica
            {
                BeneficiarioConvenio = new BeneficiarioConvenio { NumeroCartao = "0032000067890", Convenio = contratado.Convenio },
                ProfissionalSolicitante = new Profissional("Ana Souza", "P1", contratado.Convenio), NumeroGuiaPrestador = "123", NumeroGuiaOperadora = "9123",
            };
            var cancelaGuia = new CancelaGuiaVm(atendimento, "77", "teste");
            var soap = new ServicoSoapFalso();

            // Each adapter gets the same ServicoSoapFalso and is called for eligibility, then for
            // cancellation. That records exactly two addresses, in that order.
            switch (versao)
            {
                case VersaoTiss.V30401:
                    var dratarel30401 = new Dratarel30401(null, soap);
                    dratarel30401.PedidoElegibilidade("12345678901234567", "77", contratado, new List<Retorno>());
                    dratarel30401.CancelaGuia(cancelaGuia);
                    break;
                case VersaoTiss.V30500:
                    var dratarel30500 = new Dratarel30500(null, soap);
                    dratarel30500.PedidoElegibilidade("12345678901234567", "77", contratado, new List<Retorno>());
                    dratarel30500.CancelaGuia(cancelaGuia);
                    break;
            }

            // Both addresses append to the base a segment of Tiss, the version's integer value and
            // Ws, then the page for that operation.
            Assert.Equal(new[]
            {
                $"http://operadora.example/tiss/Tiss{(int)versao}Ws/tissVerificaElegibilidade.asmx",
                $"http://operadora.example/tiss/Tiss{(int)versao}Ws/tissCancelaGuia.asmx",
            }, soap.Enderecos);
        }

        /// <summary>A batch reply that lists one procedure twice for a guide gives both new executions of it the protocol and the lot.</summary>
        [Fact]
        public void LoteGuiaSpSadt_MesmoProcedimentoDuasVezes_AsDuasExecucoesRecebemProtocoloELote()
        {
            var contratado = Contratado(VersaoTiss.V30303, "http://operadora.example/tiss");
            var beneficiario = new Beneficiario { Nome = "Maria da Silva" };
            var guia = new GuiaSpSadt
            {
                NumeroGuiaPrestador = "123", NumeroGuiaOperadora = "9123", ContratadoConvenioSolicitante = contratado, Beneficiario = beneficiario,
                BeneficiarioConvenio = new BeneficiarioConvenio { NumeroCartao = "0032000067890", Beneficiario = beneficiario, Convenio = contratado.Convenio },
                ProfissionalSolicitante = new Profissional
                {
                    Nome = "Ana Souza", ConselhoProfissional = new ConselhoProfissional { Codigo = 6 }, NumeroConselhoProfissional = "12345",
                    UfConselho = new Uf { Codigo = 35 },
                },
                CboProfissionalSolicitante = new Cbo { Codigo = 225125 }, CaraterAtendimento = CaraterAtendimento.Eletiva,
                TipoAtendimento = TipoAtendimento.Terapias, IndicacaoAcidente = IndicacaoAcidente.NaoAcidente,
            };
            // One procedure code is both requested and executed twice, with quantities 1 and 2.
            // This gives two executions of the same code that the reply must both reach.
            var procedimento = new Procedimento { TabelaProcedimento = new TabelaProcedimento { Codigo = 22 }, Codigo = "40301010" };
            // Each executed entry is tied to the requested entry that AddProcedimentoSolicitado
            // returns.
            foreach (var quantidade in new[] { 1m, 2m })
                guia.AddProcedimentoExecutado(guia.AddProcedimentoSolicitado(procedimento, quantidade), contratado, quantidade, DateTime.Now, DateTime.Now);
            // Local function that builds a procedimentoRealizado element for code 40301010 with
            // the given executed quantity. The reply lists it for 1 and for 2.
            string Realizado(int quantidade) => "<procedimentoRealizado><dataExecucao>2024-01-02</dataExecucao><procedimento><codigoTabela>22</codigoTabela>" +
                $"<codigoProcedimento>40301010</codigoProcedimento></procedimento><quantidadeExecutada>{quantidade}</quantidadeExecutada></procedimentoRealizado>";
            // Canned protocol reply in the TISS schema namespace: lot 7, protocol 900000000007,
            // and guide 123 with both executions.
            var soap = new ServicoSoapFalso
            {
                Resposta = "<protocoloRecebimentoWS xmlns=\"http://www.ans.gov.br/padroes/tiss/schemas\"><recebimentoLote><protocoloRecebimento>" +
                           "<numeroLote>7</numeroLote><detalheProtocolo><numeroProtocolo>900000000007</numeroProtocolo><valorTotalProtocolo>0</valorTotalProtocolo>" +
                           "<dadosGuiasProtocolo><dadosGuias><numeroGuiaPrestador>123</numeroGuiaPrestador><procedimentosRealizados>" + Realizado(1) + Realizado(2) +
                           "</procedimentosRealizados></dadosGuias></dadosGuiasProtocolo></detalheProtocolo></protocoloRecebimento></recebimentoLote></protocoloRecebimentoWS>",
            };
            // The adapter and the service are given the same ServicoSoapFalso instance, so any
            // call either makes gets the canned reply. The XML pair goes to the storeless
            // subclass.
            var servico = new ServicoIntegracaoTiss(null, null, null, new Dratarel30303(null, soap), null, null, null, null, null,
                new ServicoXmlGuiaSpSadtSemBanco(), soap, null);

            servico.LoteGuiaSpSadt(contratado, "77", "7", new List<GuiaSpSadt> { guia }, "teste");

            Assert.Empty(servico.Mensagens.Select(m => m.Mensagem));
            // Both executions, in the order they were added, must get lot 7 and protocol
            // 900000000007 and keep their quantities 1 and 2.
            Assert.Equal(new[] { ("7", "900000000007", 1m), ("7", "900000000007", 2m) },
                guia.ProcedimentosExecutados.Select(p => (p.NumeroLote, p.NumeroProtocolo, p.QuantidadeExecutada)));
        }

        /// <summary>
        /// Builds an SP/SADT guide with a new timestamp number and one requested procedure of
        /// quantity 2, with nothing executed yet.
        /// </summary>
        static GuiaSpSadt GuiaSpSadt(ContratadoConvenio contratado)
        {
            var beneficiario = new Beneficiario { Nome = "Maria da Silva" };
            var guia = new GuiaSpSadt
            {
                NumeroGuiaPrestador = DateTime.Now.ToString("yyyyMMddHHmmssfff"), SequencialTransacao = "77", ContratadoConvenioSolicitante = contratado,
                Beneficiario = beneficiario,
                BeneficiarioConvenio = new BeneficiarioConvenio { NumeroCartao = "0032000067890", Beneficiario = beneficiario, Convenio = contratado.Convenio },
                ProfissionalSolicitante = new Profissional
                {
                    Nome = "Ana Souza", ConselhoProfissional = new ConselhoProfissional { Codigo = 6 }, NumeroConselhoProfissional = "12345",
                    UfConselho = new Uf { Codigo = 35 },
                },
                CboProfissionalSolicitante = new Cbo { Codigo = 225125 }, CaraterAtendimento = CaraterAtendimento.Eletiva,
            };
            // Quantity 2 is the value the authorized quantity is later compared with.
            guia.AddProcedimentoSolicitado(new Procedimento { TabelaProcedimento = new TabelaProcedimento { Codigo = 22 }, Codigo = "40301010", Descricao = "HEMOGRAMA" }, 2m);
            return guia;
        }

        /// <summary>An SP/SADT request for an insurer on 3.03.02 goes through that version's adapter and comes back authorized.</summary>
        [Fact]
        public void SolicitacaoGuiaSpSadt30302_ProcedimentoVoltaAutorizado()
        {
            var guia = GuiaSpSadt(Contratado(VersaoTiss.V30302, $"{Host.Base}/WsTiss30302"));
            // Only the 3.03.02 adapter and the storeless XML service are given; every other
            // dependency is null. Unlike the batch test, no SOAP service is passed to the
            // integration service itself.
            var servico = new ServicoIntegracaoTiss(null, null, new Dratarel30302(null, new ServicoSoap()), null, null, null, null, null, null,
                new ServicoXmlGuiaSpSadtSemBanco(), null, null);

            servico.SolicitacaoGuiaSpSadt(guia, null, "teste");

            Assert.Empty(servico.Mensagens.Select(m => m.Mensagem));
            Assert.Equal(StatusSolicitacao.Autorizado, guia.StatusGuia.StatusSolicitacao);
            // The single requested procedure must come back authorized for its full quantity of 2.
            Assert.Equal(2m, Assert.Single(guia.ProcedimentosSolicitados).QuantidadeAutorizada);
        }

        /// <summary>The status query of an adult's consultation says it is no newborn attendance, as the request did.</summary>
        [Theory]
        [InlineData(VersaoTiss.V30201)]
        [InlineData(VersaoTiss.V30500)]
        public void StatusAutorizacaoGuiaConsulta_Adulto_AtendimentoRnComoNaSolicitacao(VersaoTiss versao)
        {
            var contratado = Contratado(versao, $"{Host.Base}/{Apps[versao]}");
            var guia = GuiaConsulta(contratado, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            guia.AddAtendimento(CaraterAtendimento.Eletiva);
            GuiaConsultaVm solicitacao, status;
            // As in VerificaElegibilidade, V30201 is built without a ServicoSoap, while V30500
            // gets a real one.
            if (versao == VersaoTiss.V30201)
            {
                var dratarel = new Dratarel30201(null, null);
                solicitacao = dratarel.SolicitacaoConsulta(guia);
                status = dratarel.StatusAutorizacaoGuiaConsulta(guia);
            }
            else
            {
                var dratarel = new Dratarel30500(null, new ServicoSoap());
                solicitacao = dratarel.SolicitacaoConsulta(guia);
                status = dratarel.StatusAutorizacaoGuiaConsulta(guia);
            }

            // Local function that parses an envelope and returns the single atendimentoRN value.
            // It matches by local name, so the namespace does not matter, and Single fails if the
            // element is missing or repeated.
            string AtendimentoRn(string xml) => System.Xml.Linq.XElement.Parse(xml).Descendants().Single(e => e.Name.LocalName == "atendimentoRN").Value;
            // N in both the request and the status query means this adult guide is not a newborn
            // attendance.
            Assert.Equal("N", AtendimentoRn(solicitacao.XmlEnvio));
            Assert.Equal("N", AtendimentoRn(status.XmlEnvio));
            Assert.Equal(StatusSolicitacao.Autorizado, status.StatusSolicitacao);
        }

        /// <summary>The 3.03.03 SP/SADT status query and cancellation name the provider in their header by its code at the operator, not as a CPF.</summary>
        [Fact]
        public void StatusECancelamentoSpSadt30303_CabecalhoIdentificaOPrestadorPeloCodigoNaOperadora()
        {
            var guia = GuiaSpSadt(Contratado(VersaoTiss.V30303, $"{Host.Base}/WsTiss30303"));
            var dratarel = new Dratarel30303(null, new ServicoSoap());
            // The request runs first, so the status query and the cancellation that follow concern
            // a guide already sent.
            dratarel.SolicitacaoGuiaSpSadt(guia, null);

            // Both envelopes are checked the same way: identificacaoPrestador must hold a single
            // child, codigoPrestadorNaOperadora, with the value P1 from the helper.
            foreach (var vm in new[] { dratarel.StatusAutorizacaoGuiaSpSadt(guia), dratarel.CancelaGuiaSpSadt(guia, 0) })
            {
                var prestador = System.Xml.Linq.XElement.Parse(vm.XmlEnvio).Descendants().Single(e => e.Name.LocalName == "identificacaoPrestador");
                Assert.Equal("codigoPrestadorNaOperadora", prestador.Elements().Single().Name.LocalName);
                Assert.Equal("P1", prestador.Value);
            }
        }

        /// <summary>The consultation batch names the executing provider by its code at the operator, as the header does, not as a CPF.</summary>
        [Fact]
        public void LoteGuiaConsulta30500_ContratadoExecutanteVaiPeloCodigoNaOperadora()
        {
            var contratado = Contratado(VersaoTiss.V30500, $"{Host.Base}/WsTiss30500");
            var guia = GuiaConsulta(contratado, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            // Sets the lot number the batch is sent under.
            guia.NumeroLote = "1";

            var lote = new Dratarel30500(null, new ServicoSoap()).LoteGuiaConsulta(guia);

            var executante = System.Xml.Linq.XElement.Parse(lote.XmlEnvio).Descendants().Single(e => e.Name.LocalName == "contratadoExecutante");
            // Only the first child of contratadoExecutante is checked, and it must be the operator
            // code holding P1. A non-null NumeroProtocolo shows the lot got a protocol back.
            Assert.Equal("codigoPrestadorNaOperadora", executante.Elements().First().Name.LocalName);
            Assert.Equal("P1", executante.Elements().First().Value);
            Assert.NotNull(lote.NumeroProtocolo);
        }
    }
}
