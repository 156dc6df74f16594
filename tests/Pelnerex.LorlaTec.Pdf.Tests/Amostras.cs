/*
 * Builds a small, fully linked set of domain entities for the PDF tests. The set covers agreement,
 * beneficiary with contacts, card, professional with occupation, procedure, an SP/SADT guide with
 * one solicited and one executed item, a clinical visit and a record section. Every method returns
 * new objects on each call, so tests may change them freely. Composite builders call the simpler
 * ones, so the beneficiary, solicitor and executor of one guide are separate instances with equal
 * values. The constants let tests search the generated documents for the same text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Pdf.Tests
{
    /// <summary>
    /// Small entities for the documents. Values are ASCII single words, so they stand whole in
    /// the content stream.
    /// </summary>
    public static class Amostras
    {
        /// <summary>
        /// Values that tests search for in the rendered documents. Changing one changes what those
        /// tests look for.
        /// </summary>
        public const string NomeBeneficiario = "JOAOTESTE";
        public const string NomeProfissional = "DRMEDICOTESTE";
        public const string NumeroCartao = "00099887766";
        public const string NumeroGuia = "GUIA778899";
        public const string CodigoProcedimento = "40301630";

        public static Convenio Convenio()
        {
            // Fills the identity, address and contact fields of the agreement. The image is the
            // logo provided by the Pdf test helper.
            return new Convenio
            {
                Id = 1,
                Nome = "CONVTESTE",
                NomeLogo = "TESTE",
                RazaoSocial = "OPERADORATESTE",
                RegistroAns = "123456",
                Cnpj = "11222333000181",
                Municipio = "CAMPINAS",
                Uf = "SP",
                Logradouro = "RUAOPERADORA",
                NumeroLogradouro = "10",
                Bairro = "CENTRO",
                Cep = "13000000",
                Contato = "1933334444",
                ContatoSac = "08001234567",
                ContatoAns = "08007019656",
                RodapeRelatorio = "RODAPETESTE",
                Imagem = Pdf.Logo
            };
        }

        public static Beneficiario Beneficiario()
        {
            // Starts with an empty contact list. The three calls below fill it with an e-mail
            // address, a mobile number and a home number.
            var beneficiario = new Beneficiario
            {
                Id = 2,
                Nome = NomeBeneficiario,
                DataNascimento = new DateTime(1980, 5, 17),
                Sexo = Sexo.Masculino,
                Cpf = "12345678909",
                Rg = "112223334",
                NumeroCns = "700000000000005",
                Cep = "13010000",
                Logradouro = "RUATESTE",
                NumeroLogradouro = "100",
                Bairro = "BAIRROTESTE",
                Municipio = "CAMPINAS",
                UfMunicipio = "SP",
                CelularNumero = "19999990000",
                Contatos = new List<BeneficiarioContato>()
            };
            beneficiario.AddContato(TipoContato.Email, "joao@teste.com");
            beneficiario.AddContato(TipoContato.TelefoneCelular, "19999990000");
            beneficiario.AddContato(TipoContato.TelefoneResidencial, "1933330000");
            return beneficiario;
        }

        public static BeneficiarioConvenio BeneficiarioConvenio()
        {
            // Calls Beneficiario() and Convenio(), so each card gets its own fresh copies.
            return new BeneficiarioConvenio
            {
                Beneficiario = Beneficiario(),
                Convenio = Convenio(),
                NumeroCartao = NumeroCartao,
                ValidadeCartao = new DateTime(2030, 1, 31)
            };
        }

        public static Profissional Profissional()
        {
            // The council and its state are built inline, and the contact list is empty.
            var profissional = new Profissional
            {
                Id = 3,
                Tipo = "Profissional",
                Nome = NomeProfissional,
                Cnes = "1234567",
                Cpf = "98765432100",
                ConselhoProfissional = new ConselhoProfissional { Sigla = "CRM", Nome = "CONSELHO" },
                NumeroConselhoProfissional = "654321",
                UfConselho = new Uf { Sigla = "SP", Nome = "SAOPAULO", Codigo = 35 },
                Contatos = new List<UsuarioMedContato>(),
                Endereco = "RUAPRESTADOR"
            };
            // Set after construction because the occupation link points back to this same
            // professional.
            profissional.Cbos = new List<ProfissionalCbo> { new ProfissionalCbo { Profissional = profissional, Cbo = Cbo() } };
            return profissional;
        }

        /// <summary>
        /// A new instance on every call: the values are equal, but the objects are distinct.
        /// </summary>
        public static Cbo Cbo()
        {
            return new Cbo { Codigo = 225125, Descricao = "MEDICOCLINICO" };
        }

        public static ContratadoConvenio ContratadoConvenio()
        {
            return new ContratadoConvenio { Contratado = Profissional(), Convenio = Convenio(), CodigoNaOperadora = "PREST001" };
        }

        public static Procedimento Procedimento()
        {
            // The code comes from CodigoProcedimento, so tests can search for it.
            return new Procedimento
            {
                Codigo = CodigoProcedimento,
                Descricao = "HEMOGRAMATESTE",
                Sinonimo = "HEMOGRAMATESTE",
                TabelaProcedimento = new TabelaProcedimento { Codigo = 22, Descricao = "TUSS" }
            };
        }

        public static GuiaSpSadt GuiaSpSadt()
        {
            // One card is reused, so the guide's beneficiary and the card's beneficiary are the
            // same instance.
            var beneficiarioConvenio = BeneficiarioConvenio();
            // The solicitor's contractor and professional come from separate calls, so they are
            // distinct objects. Both procedure lists start empty and are filled below.
            var guia = new GuiaSpSadt
            {
                Id = 4,
                NumeroGuiaPrestador = NumeroGuia,
                NumeroGuiaOperadora = "OPER5566",
                NumeroGuiaPrincipal = "PRINC01",
                SequencialTransacao = "SEQ1",
                Beneficiario = beneficiarioConvenio.Beneficiario,
                BeneficiarioConvenio = beneficiarioConvenio,
                ContratadoConvenioSolicitante = ContratadoConvenio(),
                ProfissionalSolicitante = Profissional(),
                CboProfissionalSolicitante = Cbo(),
                CaraterAtendimento = CaraterAtendimento.Eletiva,
                TipoAtendimento = TipoAtendimento.Exames,
                IndicacaoAcidente = IndicacaoAcidente.NaoAcidente,
                DataSolicitacao = new DateTime(2024, 3, 10),
                DataAutorizacao = new DateTime(2024, 3, 11),
                DataValidade = new DateTime(2024, 4, 10),
                IndicacaoClinica = "INDICACAOTESTE",
                ProcedimentosSolicitados = new List<ProcedimentoSolicitado>(),
                ProcedimentosExecutados = new List<ProcedimentoExecutado>()
            };

            // One unit is solicited, authorized and executed, as item 1 of the guide, and it is
            // linked to a visit exam with the same description.
            var solicitado = new ProcedimentoSolicitado
            {
                GuiaSpSadt = guia,
                Procedimento = Procedimento(),
                QuantidadeSolicitada = 1,
                QuantidadeAutorizada = 1,
                QuantidadeExecutada = 1,
                ItemSequencialGuiaSpSadt = 1,
                AtendimentoClinicaExame = new AtendimentoClinicaExame { Exame = new Exame { Codigo = "EX01", Descricao = "HEMOGRAMATESTE" }, QuantidadeSolicitada = 1 }
            };
            // The solicited item points to the guide and the guide lists it, so the link works
            // from either side.
            guia.ProcedimentosSolicitados.Add(solicitado);
            // The executed item points back to the guide and to the solicited item. One unit at
            // 25.5 gives a total of 25.5; both values are set here rather than computed.
            guia.ProcedimentosExecutados.Add(new ProcedimentoExecutado
            {
                GuiaSpSadt = guia,
                ProcedimentoSolicitado = solicitado,
                ContratadoConvenioExecutante = ContratadoConvenio(),
                DataExecucaoInicial = new DateTime(2024, 3, 12, 8, 0, 0),
                DataExecucaoFinal = new DateTime(2024, 3, 12, 9, 0, 0),
                QuantidadeExecutada = 1,
                ValorUnitario = 25.5m,
                ValorTotal = 25.5m
            });
            return guia;
        }

        public static AtendimentoClinica AtendimentoClinica()
        {
            // The agreement is taken from the card, so the visit and its card share one instance.
            var beneficiarioConvenio = BeneficiarioConvenio();
            var atendimento = new AtendimentoClinica
            {
                Id = 5,
                DataAtendimento = new DateTime(2024, 3, 12),
                ContratadoExecutante = Profissional(),
                Beneficiario = beneficiarioConvenio.Beneficiario,
                BeneficiarioConvenio = beneficiarioConvenio,
                Convenio = beneficiarioConvenio.Convenio,
                Etiquetas = new List<AtendimentoClinicaEtiqueta>()
            };
            // The visit's single exam points back to the visit and has no procedures or expenses
            // attached.
            atendimento.Exames.Add(new AtendimentoClinicaExame
            {
                AtendimentoClinica = atendimento,
                Exame = new Exame { Codigo = "EX01", Descricao = "HEMOGRAMATESTE", Sinonimo = "HEMOGRAMATESTE", Procedimentos = new List<ExameProcedimento>() },
                QuantidadeSolicitada = 1,
                Despesas = new List<AtendimentoClinicaDespesa>()
            });
            // One label that points back to the visit.
            atendimento.Etiquetas.Add(new AtendimentoClinicaEtiqueta { AtendimentoClinica = atendimento, Descricao = "ETIQUETATESTE" });
            return atendimento;
        }

        /// <summary>
        /// A record section whose questions are read by position; each answer is "R" and its
        /// index, but a date at the positions given.
        /// </summary>
        public static AtendimentoSecaoProntuario Secao(params int[] datas)
        {
            // The fixed number of questions, at positions 0 to 69.
            const int perguntas = 70;
            // Builds a whole visit on each call; that visit's beneficiary becomes the section's
            // beneficiary.
            var atendimento = AtendimentoClinica();
            var secao = new AtendimentoSecaoProntuario
            {
                AtendimentoClinica = atendimento,
                Beneficiario = atendimento.Beneficiario,
                Descricao = "SECAOTESTE",
                CriadoEm = new DateTime(2024, 3, 12),
                Perguntas = new List<AtendimentoSecaoPergunta>()
            };
            foreach (var i in Enumerable.Range(0, perguntas))
            {
                // Ordenacao equals the index, so position and order agree. For example, Secao(3)
                // gives R0, R1 and R2, then a date at position 3, then R4 onward.
                secao.Perguntas.Add(new AtendimentoSecaoPergunta { AtendimentoSecaoProntuario = secao, Descricao = "PERGUNTA" + i, Resposta = datas.Contains(i) ? "2024-03-12" : "R" + i, Ordenacao = i });
            }
            return secao;
        }
    }
}
