/*
 * Tests the procedure pricing service's period validation and its check that every exam has a
 * price, using the in-memory repository. Each test builds a fresh repository from its own pricing
 * periods. One exam-procedure link for the shared agreement and procedure is added to it. The exam
 * and expense services share that same repository.
 */
using System;
using System.Collections.Generic;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Xunit;

namespace Pelnerex.LorlaTec.Dominio.Tests
{
    public class ServicoValoracaoProcedimentoTests
    {
        private readonly Convenio _convenio = new Convenio { Id = 1 };
        private readonly Procedimento _procedimento = new Procedimento { Id = 2 };

        private ServicoValoracaoProcedimento Servico(params object[] dados)
        {
            var repositorio = new RepositorioEmMemoria(dados);
            // Added after the given data, so every service built here sees a link between the
            // shared agreement and the shared procedure.
            repositorio.Dados.Add(new ExameProcedimento { Id = 3, Convenio = _convenio, Procedimento = _procedimento });
            return new ServicoValoracaoProcedimento(repositorio, new ServicoExameProcedimento(repositorio), new ServicoDespesaProcedimento(repositorio));
        }

        private ValoracaoProcedimento Periodo(long id, string inicio, string fim)
        {
            // All periods share the agreement, the procedure and a value of 10; only the id and
            // the two bounds vary. The tests use id 0 for a period that is not stored yet.
            return new ValoracaoProcedimento { Id = id, Convenio = _convenio, Procedimento = _procedimento, Valor = 10, DataInicio = DateTime.Parse(inicio), DataFim = DateTime.Parse(fim) };
        }

        [Fact]
        public void Valida_recusa_periodo_novo_dentro_de_um_periodo_mais_antigo_que_termina_depois()
        {
            // A new month falls inside the long first period, though not inside the shorter second
            // one. It is still expected to be refused.
            var servico = Servico(Periodo(1, "2024-01-01", "2024-12-31"), Periodo(2, "2024-02-01", "2024-03-31"));

            Assert.False(servico.Valida(Periodo(0, "2024-06-01", "2024-06-30")));
        }

        [Fact]
        public void Valida_aceita_alterar_um_periodo_anterior_a_outro()
        {
            // Period 1 is stretched by one month and still ends before period 2 starts. It reuses
            // id 1, the stored period being changed, and is expected to pass.
            var servico = Servico(Periodo(1, "2024-01-01", "2024-03-31"), Periodo(2, "2024-06-01", "2024-12-31"));

            Assert.True(servico.Valida(Periodo(1, "2024-01-01", "2024-04-30")));
        }

        [Fact]
        public void AllExamesTemValoracao_confere_os_exames_depois_de_um_com_valor_proprio()
        {
            var atendimento = new AtendimentoClinica { Convenio = _convenio };
            atendimento.Exames.Add(new AtendimentoClinicaExame { Exame = new Exame(), DataExecucao = DateTime.Today, Valor = 50 });
            // The second exam has no price of its own, and no pricing period is stored. The check
            // is expected to fail even though the first exam carries a value of 50.
            atendimento.Exames.Add(new AtendimentoClinicaExame { Exame = new Exame(), DataExecucao = DateTime.Today });

            Assert.False(Servico().AllExamesTemValoracao(atendimento));
        }
    }
}
