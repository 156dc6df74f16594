/*
 * Checks three derivations on clinic entities: a visit's total price, which counts only the prices
 * for the visit's own convenio; the visit type, which is derived from its exams; and the IMC and
 * SC computed from height and weight. ExameCom builds each exam with one procedure priced for a
 * given convenio.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Xunit;

namespace Pelnerex.Clinic.Domain.Tests
{
    public class AtendimentoTests
    {
        /// <summary>
        /// AddProcedimento returns the price entry for that convenio, and its Valor is set to the
        /// given amount.
        /// </summary>
        private static Exame ExameCom(Convenio convenio, decimal valor, bool consulta = false)
        {
            var exame = new Exame { Codigo = "E", Descricao = "Exame", Consulta = consulta };
            exame.AddProcedimento(new Procedimento(), convenio).Valor = valor;
            return exame;
        }

        [Fact]
        public void ReturnValorTotal_SomaOsPrecosDoConvenioDaSessao()
        {
            var convenio = new Convenio { Id = 1 };
            var outro = new Convenio { Id = 2 };
            var atendimento = new Atendimento { Convenio = convenio };
            atendimento.Exames.Add(new AtendimentoExame { Exame = ExameCom(convenio, 100.50m) });
            atendimento.Exames.Add(new AtendimentoExame { Exame = ExameCom(convenio, 20m) });
            atendimento.Exames.Add(new AtendimentoExame { Exame = ExameCom(outro, 999m) });

            // 100.50 + 20 = 120.50; the 999 exam is priced only for convenio 2, so it is left out.
            Assert.Equal(120.50m, atendimento.ReturnValorTotal());
        }

        /// <summary>
        /// Only a single exam marked as consulta gives Consulta; one non-consulta exam, or two
        /// consulta exams, give Atendimento.
        /// </summary>
        [Theory]
        [InlineData(new[] { true }, TipoAtendimento.Consulta)]
        [InlineData(new[] { false }, TipoAtendimento.Atendimento)]
        [InlineData(new[] { true, true }, TipoAtendimento.Atendimento)]
        public void TipoAtendimento_ConsultaSoComUmExameDeConsulta(bool[] consultas, TipoAtendimento esperado)
        {
            var convenio = new Convenio { Id = 1 };
            var atendimento = new Atendimento
            {
                Exames = consultas.Select(c => new AtendimentoExame { Exame = ExameCom(convenio, 1m, c) }).ToList()
            };

            // The setter derives the type from the exams and discards the value given.
            atendimento.TipoAtendimento = esperado == TipoAtendimento.Consulta ? TipoAtendimento.Atendimento : TipoAtendimento.Consulta;

            Assert.Equal(esperado, atendimento.TipoAtendimento);
        }

        [Fact]
        public void CalcularImcSc_AlturaEmMetrosEPesoEmQuilos()
        {
            var pergunta = new AtendimentoSecaoPergunta { Altura = 1.75m, Peso = 70m };

            pergunta.CalcularImcSc();

            // 70 / 1.75² = 22.857..., expected as 22.86; SC is expected as 1.85, also to two
            // decimal places.
            Assert.Equal(22.86m, pergunta.Imc);
            Assert.Equal(1.85m, pergunta.Sc);
        }
    }
}
