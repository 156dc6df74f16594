/*
 * Builds one linked set of Clinic entities for the PDF and Excel tests. The constructor wires a
 * patient and insurer card, a professional with a principal CBO, a unit, two exams, an attendance
 * that points at all of them, and a paid receivable movement. GuiaSpSadt, GuiaInternacao and
 * Equipe read those fields and put the same object references into each new form, so they work
 * only on a constructed instance. Equipe expects a guide made by GuiaSpSadt. Logo is static, uses
 * none of this state, and draws a small PNG with SkiaSharp.
 */
using System;
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using SkiaSharp;

namespace Pelnerex.Clinic.Pdf.Tests
{
    /// <summary>
    /// Sample Clinic entities shared by the tests: a patient with an address and an insurer card,
    /// a professional, an attendance with two exams, a financial movement, an SP/SADT and an
    /// admission form.
    /// </summary>
    public class Amostra
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the insurer already exists when
        /// AddConvenio and both AddProcedimento calls receive it.
        /// </summary>
        public Convenio Convenio = new Convenio { Id = 7, Nome = "Unimed Teste", RegistroAns = "123456" };
        public Beneficiario Paciente;
        public BeneficiarioConvenio Cartao;
        public Profissional Profissional;
        /// <summary>
        /// Initialized before the constructor like Convenio. The constructor makes it the
        /// professional's principal CBO, and Equipe and GuiaInternacao reuse this same instance.
        /// </summary>
        public Cbo Cbo = new Cbo { Id = 3, Codigo = 225125, Descricao = "Médico clínico" };
        public UnidadeAtendimento Unidade;
        public Atendimento Atendimento;
        public Exame Hemograma;
        public Exame Glicemia;
        public MovimentacaoFinanceira Movimentacao;

        /// <summary>
        /// nomePaciente is used twice: as the patient's name and as both names of the movement's
        /// responsible person. Changing it therefore changes both places at once.
        /// </summary>
        public Amostra(string nomePaciente = "Maria Aparecida da Silva")
        {
            Paciente = new Beneficiario
            {
                Id = 41,
                Nome = nomePaciente,
                DataNascimento = new DateTime(1980, 5, 17),
                TelefoneResidencial = "1133334444",
                TelefoneCelular = "11988887777",
                Email = "maria@exemplo.com.br",
                NumeroCns = "898001160660003",
                Endereco = new Endereco { Logradouro = "Rua das Flores", Numero = "120", Bairro = "Centro", Municipio = "Campinas", Uf = "SP", Cep = "13010000" }
            };
            // The card returned by AddConvenio is kept in Cartao. The attendance and both guide
            // builders point at this same object.
            Cartao = Paciente.AddConvenio(Convenio, "0012345678901234", new DateTime(2030, 12, 31));
            // The back-reference is set here, so code that goes from the card to its beneficiary
            // reaches this patient instance.
            Cartao.Beneficiario = Paciente;

            Profissional = new Profissional
            {
                Id = 5,
                Nome = "Dr. João Pereira",
                Cpf = "52998224725",
                NumeroConselhoProfissional = "123456",
                ConselhoProfissional = new ConselhoProfissional { Codigo = 6, Sigla = "CRM", Nome = "Conselho Regional de Medicina" },
                UfConselho = new Uf { Codigo = 35, Nome = "São Paulo", Sigla = "SP" },
                Cnes = "1234567",
                Tipo = "Profissional"
            };
            // GuiaSpSadt reads Profissional.Cbos[0] as the requesting CBO, so this entry must stay
            // first in the list.
            Profissional.Cbos.Add(new ProfissionalCbo { Profissional = Profissional, Cbo = Cbo, Principal = true });
            Profissional.AddContato(TipoContato.Celular, "(11) 97777-6666");

            Unidade = new UnidadeAtendimento
            {
                Nome = "Clínica Central",
                Telefone = "1932324545",
                Email = "contato@clinica.com.br",
                Endereco = new Endereco { Logradouro = "Av. Brasil", Numero = "900", Bairro = "Jardim", Municipio = "Campinas", Uf = "SP" }
            };

            // One procedure table is shared by both exam procedures.
            var tabela = new TabelaProcedimento { Codigo = 22, Descricao = "TUSS" };
            Hemograma = new Exame { Id = 1, Codigo = "40304361", Descricao = "Hemograma com contagem de plaquetas" };
            // GuiaSpSadt and GuiaInternacao read Procedimentos[0].Procedimento from each exam, and
            // they rely on this call having added that entry.
            Hemograma.AddProcedimento(new Procedimento { TabelaProcedimento = tabela, Codigo = "40304361", Descricao = "Hemograma com contagem de plaquetas" }, Convenio);
            Glicemia = new Exame { Id = 2, Codigo = "40302040", Descricao = "Glicose" };
            Glicemia.AddProcedimento(new Procedimento { TabelaProcedimento = tabela, Codigo = "40302040", Descricao = "Glicose" }, Convenio);

            // The same professional is both the contracted and the executing party, and the
            // attendance uses the insurer and card built above.
            Atendimento = new Atendimento
            {
                Id = 900,
                DataAtendimento = new DateTime(2026, 3, 10, 14, 30, 0),
                ContratadoExecutante = Profissional,
                ProfissionalExecutante = Profissional,
                Beneficiario = Paciente,
                Convenio = Convenio,
                BeneficiarioConvenio = Cartao,
                NumeroGuiaPrestador = "GP-2026-0042"
            };
            // The two exam lines add up to the movement's value: 1 × 35.50 + 2 × 12.25 = 60.00.
            Atendimento.Exames.Add(new AtendimentoExame { Atendimento = Atendimento, Exame = Hemograma, QuantidadeSolicitada = 1, Valor = 35.50m });
            Atendimento.Exames.Add(new AtendimentoExame { Atendimento = Atendimento, Exame = Glicemia, QuantidadeSolicitada = 2, Valor = 12.25m });

            // ValorOriginal and ValorFinal of 60 match the attendance's exam total, and the status
            // is Pago with a payment date set.
            Movimentacao = new MovimentacaoFinanceira
            {
                Id = 77,
                TipoMovimentacaoFinanceira = TipoMovimentacaoFinanceira.Receber,
                FormaPagamento = FormaPagamento.CartaoCredito,
                Responsavel = new Pessoa { NomeFantasia = nomePaciente, RazaoSocial = nomePaciente, CpfCnpj = "11144477735", TipoPessoa = TipoPessoa.Fisica },
                DataMovimentacao = new DateTime(2026, 3, 10),
                DataVencimento = new DateTime(2026, 3, 10),
                DataPagamento = new DateTime(2026, 3, 11),
                Descricao = "Atendimento 900",
                ValorOriginal = 60m,
                ValorFinal = 60m,
                NumeroParcela = 1,
                StatusMovimentacaoFinanceira = StatusMovimentacaoFinanceira.Pago
            };
        }

        /// <summary>
        /// Each call builds a new SP/SADT guide with `procedimentos` pairs of requested and
        /// executed procedures. The loop alternates exams through i % 2: 3 gives Hemograma,
        /// Glicemia, Hemograma with item numbers 1, 2, 3. With 0 or a negative count the loop never
        /// runs and both lists stay empty.
        /// </summary>
        public GuiaSpSadt GuiaSpSadt(int procedimentos = 2)
        {
            // One contracted-party record serves as the requester and as the executor of every
            // executed procedure.
            var contratado = new ContratadoConvenio { Contratado = Profissional, Convenio = Convenio, CodigoNaOperadora = "CO-998877" };
            var guia = new GuiaSpSadt
            {
                NumeroGuiaPrestador = "SADT-000321",
                NumeroGuiaOperadora = "OP555",
                Beneficiario = Paciente,
                BeneficiarioConvenio = Cartao,
                ContratadoConvenioSolicitante = contratado,
                ProfissionalCboSolicitante = Profissional.Cbos[0],
                DataSolicitacao = new DateTime(2026, 3, 10),
                IndicacaoClinica = "Rotina anual",
                Atendimento = Atendimento
            };
            var exames = new[] { Hemograma, Glicemia };
            for (var i = 0; i < procedimentos; i++)
            {
                // ItemSequencialGuiaSpSadt is 1-based, following the loop index.
                var solicitado = new ProcedimentoSolicitado
                {
                    GuiaSpSadt = guia,
                    Procedimento = exames[i % 2].Procedimentos[0].Procedimento,
                    QuantidadeSolicitada = 1,
                    QuantidadeAutorizada = 1,
                    ItemSequencialGuiaSpSadt = i + 1
                };
                guia.ProcedimentosSolicitados.Add(solicitado);
                // Each executed procedure points back to its requested procedure and to the guide,
                // with a 20-minute execution window and quantity 1.
                guia.ProcedimentosExecutados.Add(new ProcedimentoExecutado
                {
                    GuiaSpSadt = guia,
                    ProcedimentoSolicitado = solicitado,
                    ContratadoConvenioExecutante = contratado,
                    DataExecucaoInicial = new DateTime(2026, 3, 10, 14, 30, 0),
                    DataExecucaoFinal = new DateTime(2026, 3, 10, 14, 50, 0),
                    QuantidadeExecutada = 1
                });
            }
            return guia;
        }

        /// <summary>
        /// Builds a one-member clinical team tied to the guide's first executed procedure. It
        /// indexes [0], so the guide needs at least one executed procedure, which GuiaSpSadt(0)
        /// does not give.
        /// </summary>
        public List<EquipeSadt> Equipe(GuiaSpSadt guia)
        {
            return new List<EquipeSadt>
            {
                new EquipeSadt { ProcedimentoExecutado = guia.ProcedimentosExecutados[0], GrauParticipacao = GrauParticipacao.Clinico, Profissional = Profissional, Cbo = Cbo }
            };
        }

        /// <summary>
        /// comDespesa chooses between one procedure (Hemograma) and two. When true, Glicemia is
        /// added with quantity 2 and expense type Materiais.
        /// </summary>
        public GuiaInternacao GuiaInternacao(bool comDespesa)
        {
            var guia = new GuiaInternacao
            {
                NumeroGuiaPrestador = "INT-000777",
                NumeroGuiaOperadora = "OPI888",
                BeneficiarioConvenio = Cartao,
                ContratadoConvenioSolicitante = new ContratadoConvenio { Contratado = Profissional, Convenio = Convenio, CodigoNaOperadora = "CO-998877" },
                HospitalConvenioSolicitado = new ContratadoConvenio { Contratado = new UsuarioClinic { Nome = "Hospital Santa Clara", Cnes = "7654321" }, Convenio = Convenio, CodigoNaOperadora = "H-1020" },
                ProfissionalSolicitante = Profissional,
                CboProfissionalSolicitante = Cbo,
                TipoInternacao = TipoInternacao.Clinica,
                RegimeInternacao = RegimeInternacao.Hospitalar,
                QuantidadeDiariaSolicitada = 3,
                CidPrincipal = new Cid { Codigo = "J18", Descricao = "Pneumonia" },
                IndicacaoClinica = "Pneumonia comunitária",
                DataSolicitacao = new DateTime(2026, 3, 10),
                Atendimento = Atendimento
            };
            guia.AddProcedimento(Hemograma.Procedimentos[0].Procedimento);
            if (comDespesa)
            {
                guia.AddProcedimento(Glicemia.Procedimentos[0].Procedimento, 2, TipoDespesa.Materiais);
            }
            return guia;
        }

        /// <summary>
        /// A 120 x 60 PNG (blue band with a white box) made here, standing for the insurer logo.
        /// </summary>
        public static byte[] Logo()
        {
            // Creates a 120 x 60 bitmap and clears it to blue. It then draws a white 80 x 30 box
            // from (20,15) to (100,45), which leaves equal 20-pixel and 15-pixel margins. Bitmap
            // and canvas are disposed when the using blocks end.
            using (var bitmap = new SKBitmap(120, 60))
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(new SKColor(25, 118, 210));
                canvas.DrawRect(new SKRect(20, 15, 100, 45), new SKPaint { Color = SKColors.White });
                using (var data = SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Png, 100))
                {
                    // The bytes are copied out before the encoded data is disposed.
                    return data.ToArray();
                }
            }
        }
    }
}
