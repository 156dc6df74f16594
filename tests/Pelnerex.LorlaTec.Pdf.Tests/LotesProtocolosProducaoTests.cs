/*
 * Tests the batch, protocol and production PDFs of ServicoPdfLgpl and the page stamping done by
 * GerarPaginacao. Each test fills entities or view models with marker strings and Amostras
 * samples, calls one generator, then checks the markers and, for most reports, the stamp "1 de 1".
 * The protocol theory pins down when the ANS notice appears. The last test stamps a PDF built
 * directly with iTextSharp, so numbering is checked on its own.
 */
using System;
using System.Collections.Generic;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Pelnerex.LorlaTec.Pdf.Lgpl;
using Xunit;

namespace Pelnerex.LorlaTec.Pdf.Tests
{
    /// <summary>
    /// Batches, protocols, production reports and the page numbering they get.
    /// </summary>
    public class LotesProtocolosProducaoTests
    {
        private readonly ServicoPdfLgpl _servico = new ServicoPdfLgpl();

        public LotesProtocolosProducaoTests()
        {
            Pdf.PrepararParametros();
        }

        [Fact]
        public void GerarEnvioLotePdf_mostra_o_lote_e_as_guias_com_glosa()
        {
            // A rejected batch with a batch-level denial description. Its one guide is flagged
            // TemGlosa and linked back to it.
            var envio = new EnvioLote { Contratado = Amostras.Profissional(), NumeroLote = "LOTE321", NumeroProtocolo = "PROT654", StatusEnvioLote = StatusEnvioLote.Rejeitado, NomeArquivo = "ARQUIVOTESTE", DescricaoGlosa = "GLOSALOTE", CriadoEm = new DateTime(2024, 3, 1) };
            var guia = new GuiaLote { EnvioLote = envio, NumeroGuiaPrestador = Amostras.NumeroGuia, NumeroGuiaOperadora = "OPER5566", NumeroCartaoBeneficiario = Amostras.NumeroCartao, NomeBeneficiario = Amostras.NomeBeneficiario, TemGlosa = true };
            envio.Guias = new List<GuiaLote> { guia };
            // Guide-level denials are passed separately from the guides; each refers to its guide
            // through GuiaLote.
            var glosas = new List<GlosaGuiaLote> { new GlosaGuiaLote { GuiaLote = guia, Descricao = "GLOSAGUIA" } };

            // The guides are given twice, once inside envio and once as a separate argument.
            var pdf = _servico.GerarEnvioLotePdf(envio, glosas, envio.Guias, Amostras.Convenio());

            Pdf.Mostra(pdf, "LOTE321", "PROT654", Amostras.NumeroGuia, "1 de 1");
        }

        [Fact]
        public void GerarFaturamentoLotePdf_mostra_o_lote_e_as_guias()
        {
            var faturamento = new Faturamento { DataFaturamento = new DateTime(2024, 3, 31), Convenio = Amostras.Convenio(), Contratado = Amostras.Profissional(), PeriodoInicial = new DateTime(2024, 3, 1), PeriodoFinal = new DateTime(2024, 3, 31), ValorTotal = 25.5m };
            // The batch carries the billing with its period, contractor and convênio, and the
            // guides are handed to the generator separately.
            var lote = new FaturamentoLote { Id = 7, Faturamento = faturamento, NumeroLote = "LOTE321" };

            var guia = Amostras.GuiaSpSadt();
            guia.AtendimentoClinica = Amostras.AtendimentoClinica();
            // The test expects OPERCLIN1, the operator number set on the clinic attendance, rather
            // than the number on the sample guide.
            guia.AtendimentoClinica.NumeroGuiaOperadora = "OPERCLIN1";

            var pdf = _servico.GerarFaturamentoLotePdf(lote, new List<GuiaSpSadt> { guia });

            Pdf.Mostra(pdf, "LOTE321", Amostras.NomeProfissional, "OPERCLIN1", "HEMOGRAMATESTE", "1 de 1");
        }

        /// <summary>
        /// Builds a protocol view whose requester and beneficiary type are the two inputs the
        /// notice theory varies; both accept null.
        /// </summary>
        private static ProtocoloBeneficiarioView Protocolo(TipoSolicitanteProtocolo? solicitante, TipoBeneficiario? tipoBeneficiario)
        {
            return new ProtocoloBeneficiarioView
            {
                NumeroProtocolo = "PROTOCOLO2024",
                NumeroCartaoBeneficiario = Amostras.NumeroCartao,
                NomeBeneficiario = Amostras.NomeBeneficiario,
                NumeroProtocoloOrigem = "ORIGEM1",
                RegistroAnsOrigem = "654321",
                NomeSolicitante = "SOLICITANTETESTE",
                Assunto = "ASSUNTOTESTE",
                Mensagem = "MENSAGEMTESTE",
                Resposta = "RESPOSTATESTE",
                DataInclusao = new DateTime(2024, 3, 5, 10, 0, 0),
                TipoBeneficiario = tipoBeneficiario,
                TipoProtocolo = TipoProtocolo.Solicitacao,
                CategoriaProtocolo = CategoriaProtocolo.Cadastro,
                StatusProtocolo = StatusProtocolo.Pendente,
                CpfCnpj = "12345678909",
                TipoSolicitanteProtocolo = solicitante,
                ConvenioRodapeRelatorio = "RODAPETESTE",
                ConvenioNomeLogo = "TESTE",
                ConvenioRazaoSocial = "OPERADORATESTE"
            };
        }

        [Fact]
        public void GerarProtocoloPdf_mostra_protocolo_beneficiario_e_mensagem()
        {
            Assert.True(_servico.GerarProtocoloPdf(Protocolo(TipoSolicitanteProtocolo.Beneficiario, TipoBeneficiario.Operadora), "Beneficiario", out var pdf));

            Pdf.Mostra(pdf, "ORIGEM1", Amostras.NomeBeneficiario, "MENSAGEMTESTE", "RESPOSTATESTE");
        }

        [Theory]
        [InlineData(TipoSolicitanteProtocolo.Beneficiario, TipoBeneficiario.Intercambio, true)]
        [InlineData(TipoSolicitanteProtocolo.Beneficiario, TipoBeneficiario.Operadora, false)]
        [InlineData(TipoSolicitanteProtocolo.PrestadorSaude, null, false)]
        public void Aviso_da_ANS_so_para_beneficiario_que_nao_e_da_operadora(TipoSolicitanteProtocolo solicitante, TipoBeneficiario? tipoBeneficiario, bool mostraAviso)
        {
            // Only a Beneficiario requester with an Intercambio beneficiary should get the notice,
            // found by the phrase "mera prestadora". An Operadora beneficiary, or a PrestadorSaude
            // requester with a null type, gets no notice. The bool result is ignored because only
            // the text matters here.
            _servico.GerarProtocoloPdf(Protocolo(solicitante, tipoBeneficiario), "Solicitante", out var pdf);

            Assert.Equal(mostraAviso, Pdf.Conteudo(pdf).Contains("mera prestadora"));
        }

        [Fact]
        public void GerarProtocolosPdf_lista_os_protocolos_com_o_filtro()
        {
            var protocolo = new Protocolo
            {
                Id = 1,
                UnidadeAtendimento = new UnidadeAtendimento { Convenio = Amostras.Convenio(), Descricao = "UNIDADE" },
                NumeroProtocolo = "PROTOCOLO2024",
                NomeSolicitante = "SOLICITANTETESTE",
                NumeroCartaoBeneficiario = Amostras.NumeroCartao,
                CpfCnpj = "12345678909",
                Responsavel = "RESPONSAVELTESTE",
                LoginInclusao = "LOGINTESTE",
                StatusProtocolo = StatusProtocolo.Pendente,
                DataInclusao = new DateTime(2024, 3, 5)
            };

            // The filter text passed in is expected on the report next to the protocol number.
            Assert.True(_servico.GerarProtocolosPdf(new List<Protocolo> { protocolo }, "FILTROTESTE", out var pdf));

            Pdf.Mostra(pdf, "PROTOCOLO2024", "FILTROTESTE", "1 de 1");
        }

        [Fact]
        public void GerarProducaoPdf_lista_a_producao_do_contratado()
        {
            var producao = new List<ProducaoViewModel>
            {
                new ProducaoViewModel { Id = 1, DataExecucao = new DateTime(2024, 3, 12), NumeroGuiaPrestador = Amostras.NumeroGuia, NumeroGuiaOperadora = "OPER5566", BeneficiarioConvenio = Amostras.BeneficiarioConvenio(), Procedimento = Amostras.Procedimento(), QuantidadeSolicitada = 1, QuantidadeExecutada = 1 }
            };

            // Amostras.Profissional() fills two arguments, so NomeProfissional is expected
            // whichever of them the report prints.
            Assert.True(_servico.GerarProducaoPdf(producao, Amostras.Profissional(), new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), Amostras.Profissional(), "Producao", out var pdf));

            Pdf.Mostra(pdf, Amostras.NomeProfissional, Amostras.NumeroGuia, Amostras.NomeBeneficiario, "1 de 1");
        }

        [Fact]
        public void GerarProducaoAtendimentoPdf_lista_os_atendimentos_do_periodo()
        {
            var atendimentos = new List<ProducaoAtendimentoView>
            {
                new ProducaoAtendimentoView
                {
                    // Only the view fields under test are set. Agenda is an empty AgendaView
                    // rather than null.
                    DataAtendimento = new DateTime(2024, 3, 12, 9, 30, 0),
                    ContratadoExecutante = new UsuarioMedView { Tipo = "Profissional", Nome = Amostras.NomeProfissional },
                    Beneficiario = new BeneficiarioView { Nome = Amostras.NomeBeneficiario },
                    Convenio = new ConvenioView { Nome = "CONVTESTE" },
                    Exame = new ExameView { Sinonimo = "HEMOGRAMATESTE" },
                    Agenda = new AgendaView()
                }
            };

            var pdf = _servico.GerarProducaoAtendimentoPdf(atendimentos, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "HEMOGRAMATESTE", "1 de 1");
        }

        [Fact]
        public void GerarRelatorioCirurgiasPdf_mostra_totais_e_linhas()
        {
            // Rows are keyed first by group and then by item, each holding an int array. The
            // TOTAIS group and the surgeon group use arrays of different lengths, one value and
            // two values.
            var dados = new Dictionary<string, Dictionary<string, int[]>>
            {
                ["TOTAIS"] = new Dictionary<string, int[]> { ["REALIZADAS"] = new[] { 3 } },
                ["CIRURGIAOTESTE"] = new Dictionary<string, int[]> { ["APENDICECTOMIA"] = new[] { 1, 2 } }
            };

            var pdf = _servico.GerarRelatorioCirurgiasPdf(dados, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));

            Pdf.Mostra(pdf, "REALIZADAS", "CIRURGIAOTESTE", "APENDICECTOMIA", "1 de 1");
        }

        [Fact]
        public void GerarPaginacao_numera_cada_pagina_sobre_o_total()
        {
            // Builds a plain two-page PDF in memory with iTextSharp, so any numbering found
            // afterwards can only come from GerarPaginacao.
            var documento = new iTextSharp.text.Document();
            var saida = new System.IO.MemoryStream();
            iTextSharp.text.pdf.PdfWriter.GetInstance(documento, saida);
            documento.Open();
            documento.Add(new iTextSharp.text.Paragraph("PRIMEIRA"));
            documento.NewPage();
            documento.Add(new iTextSharp.text.Paragraph("SEGUNDA"));
            // Close finishes the document. MemoryStream.ToArray still works even if the writer
            // closed the stream along with it.
            documento.Close();

            var pdf = _servico.GerarPaginacao(saida.ToArray());

            Assert.Equal(2, Pdf.Paginas(pdf));
            // Each page gets its own number over the total, here 1 de 2 and 2 de 2, and the
            // original page text stays in place.
            Assert.Contains("(1 de 2)", Pdf.Conteudo(pdf, 1));
            Assert.Contains("(2 de 2)", Pdf.Conteudo(pdf, 2));
            Assert.Contains("PRIMEIRA", Pdf.Conteudo(pdf, 1));
        }
    }
}
