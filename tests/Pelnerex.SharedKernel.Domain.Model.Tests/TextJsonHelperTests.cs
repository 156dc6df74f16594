/*
 * Exercises TextJsonHelper. Property names are written in camelCase and read back, lowercase
 * bodies are read into DTOs, a depth limit cuts a reference cycle, and dates, durations, shorts
 * and byte arrays are written as plain values. MaxDepthTextJsonFactory is also run on its own, and
 * a number read into a string is checked under a comma culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Serializers;
using Xunit;

namespace Pelnerex.SharedKernel.Domain.Model.Tests
{
    public class TextJsonHelperTests
    {
        [Fact]
        public void ToString_WritesCamelCase_AndToObjectReadsItBack()
        {
            var email = new EmailInfo(new List<string> { "ana@exemplo.com" }, "Assunto", 7, "Agenda",
                new Dictionary<string, string> { { "nome", "Ana" } }, null, new SmtpRemetente { Nome = "Clínica" });

            var json = TextJsonHelper.ToString(email);

            // The list property is written as enderecosEmail, which shows the camelCase naming.
            Assert.Contains("\"enderecosEmail\":[\"ana@exemplo.com\"]", json);
            var lido = TextJsonHelper.ToObject<EmailInfo>(json);
            // A single tuple compares the list, the nullable id, the dictionary and the nested
            // sender after the read.
            Assert.Equal(("ana@exemplo.com", 7L, "Ana", "Clínica"), (lido.EnderecosEmail[0], lido.EntidadeId.Value, lido.Tags["nome"], lido.Remetente.Nome));
        }

        [Fact]
        public void ToObject_ReadsLowercaseViaCepBody()
        {
            var cep = TextJsonHelper.ToObject<CepDto>("{\"cep\":\"01001-000\",\"logradouro\":\"Praça da Sé\",\"localidade\":\"São Paulo\",\"uf\":\"SP\"}");

            Assert.Equal(("01001-000", "Praça da Sé", "São Paulo", "SP", false), (cep.Cep, cep.Logradouro, cep.Localidade, cep.Uf, cep.Erro));
            // A body that sets only erro still deserializes, with Erro true.
            Assert.True(TextJsonHelper.ToObject<CepDto>("{\"erro\": true}").Erro);
        }

        [Fact]
        public void ToString_WithMaxDepth4_CutsACycleInsteadOfFailing()
        {
            var pai = new Pai();
            // Filho points back to Pai, which forms a cycle that the depth limit of 4 has to cut.
            var filho = new Filho { Pai = pai, Netos = { new Neto { Nome = "neto" } } };
            pai.Filhos.Add(filho);
            var options = TextJsonHelper.GetOptionsDefault();
            options.MaxDepth = 4;

            var json = TextJsonHelper.ToString(pai, options);

            Assert.StartsWith("{", json);
            // Only the start of the output is checked, so the exact point where the cycle is cut
            // is left open.
            Assert.Contains("\"filhos\":[", json);
        }

        public class ComIndice
        {
            public string Nome { get; set; }
            /// <summary>
            /// An indexer has no property name to write, and the expected JSON shows it left out.
            /// </summary>
            public string this[int i] => Nome;
        }

        [Fact]
        public void ToString_WritesDateTimeOffsetTimeSpanShortAndBytesAsValues_AndSkipsIndexers()
        {
            var json = TextJsonHelper.ToString(new
            {
                Em = new DateTimeOffset(2024, 5, 2, 10, 30, 0, TimeSpan.FromHours(-3)),
                Duracao = TimeSpan.FromMinutes(90),
                Ordem = (short)7,
                Bytes = new byte[] { 1, 2 },
                Itens = new List<ComIndice> { new ComIndice { Nome = "a" } }
            });

            // The offset keeps its -03:00 and 90 minutes becomes 01:30:00. The short is written as
            // a plain 7, and the bytes as a number array rather than the base64 string
            // System.Text.Json writes by default.
            Assert.Equal("{\"em\":\"2024-05-02T10:30:00-03:00\",\"duracao\":\"01:30:00\",\"ordem\":7,\"bytes\":[1,2],\"itens\":[{\"nome\":\"a\"}]}", json);
        }

        [Fact]
        public void MaxDepthFactory_WithMaxDepthUnset_KeepsNestedValues()
        {
            var options = new JsonSerializerOptions();
            options.Converters.Add(new MaxDepthTextJsonFactory());

            // Without ToString's options the names keep their PascalCase, and with MaxDepth left
            // at 0 the nested object is written in full.
            Assert.Equal("{\"Neto\":{\"Nome\":\"n\"}}", JsonSerializer.Serialize(new { Neto = new { Nome = "n" } }, options));
        }

        [Fact]
        public void ToObject_NumberIntoString_KeepsTheDotUnderACommaCulture()
        {
            var cultura = CultureInfo.CurrentCulture;
            // pt-BR uses a comma as the decimal separator, so a culture-dependent conversion would
            // give 1,5.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                Assert.Equal("1.5", TextJsonHelper.ToObject<CepDto>("{\"cep\":1.5}").Cep);
            }
            finally
            {
                CultureInfo.CurrentCulture = cultura;
            }
        }
    }
}
