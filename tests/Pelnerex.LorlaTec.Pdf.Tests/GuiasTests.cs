/*
 * Exercises the TISS guide PDFs of ServicoPdfLgpl: consultation, SP/SADT, hospitalization request,
 * justification and eligibility receipt, plus authorizations and procedure receipts. Most Gerar
 * methods here return a bool and hand the PDF out through an out parameter, so tests assert the
 * bool before checking content. Helpers build guides from Amostras samples and set the
 * back-references on both sides of each relation. Expected text is the sample beneficiary, card,
 * guide number and procedure code, plus marker strings set in each test.
 */
using System;
using System.Collections.Generic;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Pdf.Lgpl;
using Xunit;

namespace Pelnerex.LorlaTec.Pdf.Tests
{
    /// <summary>
    /// TISS guides, their authorizations, receipts and justifications, and the eligibility
    /// receipt.
    /// </summary>
    public class GuiasTests
    {
        private readonly ServicoPdfLgpl _servico = new ServicoPdfLgpl();

        public GuiasTests()
        {
            Pdf.PrepararParametros();
        }

        /// <summary>
        /// Builds a first-visit consultation guide, not accident related, with operator guide
        /// number OPER5566, and returns the attendance that points to it.
        /// </summary>
        private static Atendimento AtendimentoConsulta()
        {
            var beneficiarioConvenio = Amostras.BeneficiarioConvenio();
            var guia = new GuiaConsulta
            {
                NumeroGuiaPrestador = Amostras.NumeroGuia,
                NumeroGuiaOperadora = "OPER5566",
                SequencialTransacao = "SEQ1",
                DataAutorizacao = new DateTime(2024, 3, 11),
                DataValidade = new DateTime(2024, 4, 10),
                ContratadoConvenio = Amostras.ContratadoConvenio(),
                ProfissionalExecutante = Amostras.Profissional(),
                CboProfissionalExecutante = Amostras.Cbo(),
                Beneficiario = beneficiarioConvenio.Beneficiario,
                BeneficiarioConvenio = beneficiarioConvenio,
                Procedimento = Amostras.Procedimento(),
                TipoConsulta = TipoConsulta.PrimeiraConsulta,
                IndicacaoAcidente = IndicacaoAcidente.NaoAcidente,
                Valor = 100
            };
            var atendimento = new Atendimento { GuiaConsulta = guia, DataAtendimento = new DateTime(2024, 3, 12) };
            // The guide also lists the attendance, which links the two in both directions.
            guia.Atendimentos = new List<Atendimento> { atendimento };
            return atendimento;
        }

        [Fact]
        public void GerarGuiaConsultaPdf_mostra_beneficiario_cartao_e_guia()
        {
            // The method reports success through its return value, so that value is asserted
            // before the out PDF is read.
            Assert.True(_servico.GerarGuiaConsultaPdf(AtendimentoConsulta(), out var pdf));

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, Amostras.NumeroCartao, Amostras.NumeroGuia);
        }

        [Fact]
        public void GerarAutorizacaoGuiaConsultaPdf_mostra_beneficiario_e_guia_da_operadora()
        {
            Assert.True(_servico.GerarAutorizacaoGuiaConsultaPdf(AtendimentoConsulta(), out var pdf));

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "OPER5566");
        }

        [Fact]
        public void GerarGuiaSpSadtPdf_mostra_beneficiario_procedimento_e_executante()
        {
            var guia = Amostras.GuiaSpSadt();
            // One team member, a clinician on the guide's first executed procedure, gives the
            // guide its executing professional.
            var equipe = new List<EquipeSadt> { new EquipeSadt { ProcedimentoExecutado = guia.ProcedimentosExecutados[0], GrauParticipacao = GrauParticipacao.Clinico, Profissional = Amostras.Profissional(), Cbo = Amostras.Cbo() } };

            Assert.True(_servico.GerarGuiaSpSadtPdf(guia, equipe, new List<JustificativaProcedimento>(), out var pdf));

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, Amostras.NumeroCartao, Amostras.CodigoProcedimento, "INDICACAOTESTE", "1 de 1");
        }

        [Fact]
        public void GerarGuiaSpSadtPdf_de_seis_procedimentos_poe_as_despesas_uma_vez_apos_a_ultima_pagina()
        {
            var guia = Amostras.GuiaSpSadt();
            // Items 2 to 6 are appended after the sample's first requested procedure to make the
            // six procedures of the test name, each pointing back to the guide.
            for (var i = 2; i <= 6; i++)
            {
                guia.ProcedimentosSolicitados.Add(new ProcedimentoSolicitado { GuiaSpSadt = guia, Procedimento = Amostras.Procedimento(), QuantidadeSolicitada = 1, ItemSequencialGuiaSpSadt = i });
            }
            guia.AtendimentoClinica = Amostras.AtendimentoClinica();
            // This one expense on the clinic attendance is what the other-expenses sheet is
            // expected to show.
            guia.AtendimentoClinica.Despesas.Add(new AtendimentoClinicaDespesa { AtendimentoClinica = guia.AtendimentoClinica, Despesa = new Despesa { Descricao = "SERINGATESTE" }, Quantidade = 1 });

            Assert.True(_servico.GerarGuiaSpSadtPdf(guia, new List<EquipeSadt>(), new List<JustificativaProcedimento>(), out var pdf));

            // Three pages are expected: the guide pages first, then page 3, which alone carries
            // GUIA DE OUTRAS DESPESAS, added once after the last guide page.
            Assert.Equal(3, Pdf.Paginas(pdf));
            Assert.DoesNotContain("GUIA DE OUTRAS DESPESAS", Pdf.Conteudo(pdf, 2));
            Assert.Contains("GUIA DE OUTRAS DESPESAS", Pdf.Conteudo(pdf, 3));
        }

        [Fact]
        public void GerarAutorizacaoGuiaSpSadtPdf_mostra_beneficiario_e_procedimentos_autorizados()
        {
            Assert.True(_servico.GerarAutorizacaoGuiaSpSadtPdf(Amostras.GuiaSpSadt(), out var pdf));

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "OPER5566", "HEMOGRAMATESTE");
        }

        [Fact]
        public void GerarComprovanteProcedimentoGuiaPdf_mostra_beneficiario_e_procedimento()
        {
            Assert.True(_servico.GerarComprovanteProcedimentoGuiaPdf(Amostras.GuiaSpSadt(), out var pdf));

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, Amostras.CodigoProcedimento, "1 de 1");
        }

        /// <summary>
        /// Builds an elective clinical hospitalization request with CID J189 and one procedure. The
        /// procedure is added after construction because it must reference the guide.
        /// </summary>
        private static GuiaInternacao GuiaInternacao()
        {
            var guia = new GuiaInternacao
            {
                NumeroGuiaPrestador = Amostras.NumeroGuia,
                NumeroGuiaOperadora = "OPER5566",
                BeneficiarioConvenio = Amostras.BeneficiarioConvenio(),
                ContratadoConvenioSolicitante = Amostras.ContratadoConvenio(),
                HospitalConvenioSolicitado = Amostras.ContratadoConvenio(),
                ProfissionalSolicitante = Amostras.Profissional(),
                CboProfissionalSolicitante = Amostras.Cbo(),
                CaraterAtendimento = CaraterAtendimento.Eletiva,
                TipoInternacao = TipoInternacao.Clinica,
                RegimeInternacao = RegimeInternacao.Hospitalar,
                IndicacaoAcidente = IndicacaoAcidente.NaoAcidente,
                QuantidadeDiariaSolicitada = 2,
                QuantidadeDiariaAutorizada = 2,
                TipoAcomodacaoAutorizada = TipoAcomodacao.ApartamentoSimples,
                CidPrincipal = new Cid { Codigo = "J189", Descricao = "PNEUMONIA" },
                IndicacaoClinica = "INDICACAOTESTE",
                DataSolicitacao = new DateTime(2024, 3, 10),
                DataSugeridaInternacao = new DateTime(2024, 3, 15),
                Procedimentos = new List<ProcedimentoSolicitadoInternacao>()
            };
            guia.Procedimentos.Add(new ProcedimentoSolicitadoInternacao { GuiaInternacao = guia, Procedimento = Amostras.Procedimento(), QuantidadeSolicitada = 1, QuantidadeAutorizada = 1, ItemSequencialGuiaInternacao = 1 });
            return guia;
        }

        [Fact]
        public void GerarSolicitacaoInternacaoPdf_mostra_beneficiario_cid_e_procedimento()
        {
            Assert.True(_servico.GerarSolicitacaoInternacaoPdf(GuiaInternacao(), new List<JustificativaProcedimento>(), out var pdf));

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, Amostras.NumeroCartao, "J189", Amostras.CodigoProcedimento);
        }

        [Fact]
        public void GerarGuiaJustificativaProcedimentoPdf_mostra_beneficiario_e_justificativa()
        {
            var guia = Amostras.GuiaSpSadt();
            // A justification tied to the sample guide's first requested procedure, with each text
            // field set to its own marker.
            var justificativa = new JustificativaProcedimento
            {
                ProcedimentoSolicitado = guia.ProcedimentosSolicitados[0],
                ExameFisico = "EXAMEFISICOTESTE",
                HipoteseDiagnosticada = "HIPOTESETESTE",
                Anamnese = "ANAMNESETESTE",
                ModificacaoConduta = "CONDUTATESTE",
                JustificativaUrgencia = "URGENCIATESTE",
                ParecerAuditor = "PARECERTESTE"
            };

            // Unlike the other generators in this class, this one returns the bytes directly.
            var pdf = _servico.GerarGuiaJustificativaProcedimentoPdf(justificativa);

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "HIPOTESETESTE", Amostras.CodigoProcedimento);
        }

        [Fact]
        public void GerarComprovanteElegibilidadePdf_mostra_beneficiario_e_carteira()
        {
            var xml = new XmlElegibilidade { SequencialTransacao = "SEQ42", NumeroCarteira = Amostras.NumeroCartao, ValidadeCarteira = new DateTime(2030, 1, 31), NomeBeneficiario = Amostras.NomeBeneficiario, NumeroCns = "700000000000005" };

            // Besides the PDF, the method returns a sequential number through a second out
            // parameter, which is expected to equal the XML's SequencialTransacao.
            Assert.True(_servico.GerarComprovanteElegibilidadePdf(xml, Amostras.ContratadoConvenio(), out var pdf, out var sequencial));

            Assert.Equal("SEQ42", sequencial);
            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, Amostras.NumeroCartao);
        }
    }
}
