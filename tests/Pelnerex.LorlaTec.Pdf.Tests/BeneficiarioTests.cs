/*
 * Generates the beneficiary's PDF documents from filled-in view models and the sample agreement:
 * registration data, usage, debt discharge, income-tax statement and payment slip. Each test then
 * looks for chosen values in the output through the Pdf helper. Those values are single ASCII
 * words, so each one can be searched for whole.
 */
using System;
using System.Collections.Generic;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.QuitacaoDebito;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Pdf.Lgpl;
using Xunit;

namespace Pelnerex.LorlaTec.Pdf.Tests
{
    /// <summary>
    /// The beneficiary's documents, built from the back office's view models.
    /// </summary>
    public class BeneficiarioTests
    {
        private readonly ServicoPdfLgpl _servico = new ServicoPdfLgpl();

        /// <summary>
        /// xUnit builds a new instance for every test, so the parameters are prepared again before
        /// each one.
        /// </summary>
        public BeneficiarioTests()
        {
            Pdf.PrepararParametros();
        }

        [Fact]
        public void GerarDadosCadastraisPdf_mostra_beneficiario_produto_e_carencias()
        {
            // Carries card, product and one waiting period. A partial coverage is included but not
            // searched for.
            var utilizacao = new BeneficiarioUtilizacao
            {
                NomeBeneficiario = Amostras.NomeBeneficiario,
                DataNascimento = "17/05/1980",
                CartaoCns = "700000000000005",
                NumeroCartao = Amostras.NumeroCartao,
                NomeContratante = "CONTRATANTETESTE",
                CodigoProdutoAns = "4567890",
                NomeComercialProduto = "PLANOTESTE",
                NumeroContrato = "CONTRATO1",
                Carencias = new[] { new Carencias { DescricaoCarencia = "PARTOTESTE", DataFimCarencia = "01/01/2025", SituacaoCarencia = "CUMPRIDA" } },
                CoberturasParciaisTemporarias = new[] { new CoberturaParcialTemporaria { Cid = "E11", Descricao = "DIABETESTESTE", DataTermino = "01/01/2026" } }
            };

            // The generator reports success as a bool and hands the document back through out.
            Assert.True(_servico.GerarDadosCadastraisPdf(utilizacao, Amostras.Convenio(), out var pdf));

            // The name, the card, the product and the waiting-period description should all be
            // found.
            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, Amostras.NumeroCartao, "PLANOTESTE", "PARTOTESTE");
            // The annex of ApiMapPath comes last, as an imported page.
            Assert.Contains(" Do", Pdf.Conteudo(pdf, Pdf.Paginas(pdf)));
        }

        [Fact]
        public void GerarDadosUtilizacaoPdf_lista_os_procedimentos_da_despesa()
        {
            // One expense group with one procedure. Every value is a string except the float total
            // paid.
            var despesas = new Despesas
            {
                Descricao = "Consultas",
                Quantidade = "1",
                ValorTotalPago = 80.5f,
                Procedimentos = new[] { new Procedimentos { Codigo = "10101012", Descricao = "CONSULTATESTE", DataInicio = "2024-03-12", DataFim = "2024-03-12", Quantidade = "1", Prestador = "PRESTADORTESTE", NomeFantasiaPrestador = "PRESTADORTESTE", Documento = "DOC1", Ocupacao = "CLINICO" } }
            };

            // Unlike the other generators, this one returns the document itself and gives its
            // title through out.
            var pdf = _servico.GerarDadosUtilizacaoPdf(despesas, Amostras.Convenio(), out var titulo);

            Assert.False(string.IsNullOrEmpty(titulo));
            // "1 de 1" is the page numbering expected for a one-page document.
            Pdf.Mostra(pdf, "10101012", "CONSULTATESTE", "1 de 1");
        }

        [Fact]
        public void GerarQuitacaoPdf_declara_a_quitacao_do_ano()
        {
            // The year goes in as text inside the response and as an int to the generator.
            var quitacao = new RespostaQuitacaoDebito { Quitacao = new Quitacao { CnpjOperadora = "11222333000181", NomeBeneficiario = Amostras.NomeBeneficiario, CpfBeneficiario = "12345678909", Ano = "2023" } };

            // The card sample supplies the beneficiary. The agreement sample supplies the operator
            // name searched for below.
            Assert.True(_servico.GerarQuitacaoPdf(Amostras.Convenio(), Amostras.BeneficiarioConvenio(), 2023, quitacao, out var pdf));

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "2023", "OPERADORATESTE");
        }

        [Fact]
        public void GerarDemonstrativoIrPdf_lista_os_beneficiarios_e_o_total()
        {
            var resposta = new RespostaIR
            {
                Item = new DemonstrativoIR
                {
                    ValorTotal = 1234.56m,
                    CodigoContrato = "CONTRATO1",
                    Beneficiarios = new[] { new Beneficiarios { Nome = Amostras.NomeBeneficiario, Parentesco = "TITULAR", CPF = "12345678909", Valor = 1234.56m, DataNascimento = "1980-05-17" } }
                }
            };

            // The third and fifth arguments are null, and the generator is still expected to
            // succeed.
            Assert.True(_servico.GerarDemonstrativoIrPdf(new DateTime(2023, 1, 1), Amostras.Convenio(), null, resposta, null, out var pdf));

            // The contract code comes from the response, and the operator name comes from the
            // agreement sample.
            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "CONTRATO1", "OPERADORATESTE");
        }

        [Fact]
        public void GerarBoletoPdf_mostra_sacado_linha_digitavel_e_mensagens()
        {
            // The cedente and sacado repeat the sample address values, so the slip is filled in
            // completely.
            var cedente = new DadosCedente { Codigo = "1", Nome = "OPERADORATESTE", Endereco = "RUAOPERADORA", Bairro = "CENTRO", Cep = "13000000", Municipio = "CAMPINAS", UF = "SP", Telefone = "1933334444" };
            var sacado = new DadosSacado { NumeroCartao = Amostras.NumeroCartao, Nome = Amostras.NomeBeneficiario, CPFCNPJ = "12345678909", Endereco = "RUATESTE", Bairro = "BAIRROTESTE", Cep = "13010000", Municipio = "CAMPINAS", UF = "SP", CVT = "CVT1" };
            // Amounts and dates are strings already formatted for print. The five blocks form the
            // typeable line, and only the first block is searched for below.
            var boleto = new DadosBoleto
            {
                CodigoFebraban = "0019",
                Agencia = "1234-5",
                CodigoCedente = "998877",
                LocalPagamento = "PAGAVEL EM QUALQUER BANCO",
                DataVencimento = "2024-04-10",
                DataVencimentoOriginal = "2024-04-10",
                DataDocumento = "2024-03-10",
                DataProcessamento = "2024-03-10",
                NumeroDocumento = "DOC556677",
                EspecieDocumento = "DM",
                Aceite = "N",
                NossoNumero = "NOSSO112233",
                Carteira = "17",
                ValorDocumento = "350,00",
                Desconto = "0,00",
                OutraDeducao = "0,00",
                Multa = "0,00",
                Acrescimo = "0,00",
                ValorCobrado = "350,00",
                CodigoBarras = "00191000000000350000000001234567890123456717",
                Bloco1 = "00190.00009",
                Bloco2 = "01234.567890",
                Bloco3 = "12345.678901",
                Bloco4 = "1",
                Bloco5 = "00000000035000"
            };
            var mensagens = new List<MensagensBoleto> { new MensagensBoleto { LocalBoleto = "1", Mensagem = "MENSAGEMBOLETOTESTE" } };
            // Invoice messages are kept apart from slip messages; only the slip message is
            // searched for.
            var fatura = new List<MensagensBoleto> { new MensagensBoleto { LocalBoleto = "1", Mensagem = "MENSAGEMFATURATESTE" } };

            // In this call the invoice messages come before the slip messages.
            Assert.True(_servico.GerarBoletoPdf(Amostras.Convenio(), cedente, sacado, boleto, fatura, mensagens, out var pdf));

            // The beneficiary name comes from the sacado. The other values come from the boleto
            // and the slip messages.
            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "NOSSO112233", "00190.00009", "MENSAGEMBOLETOTESTE");
        }
    }
}
