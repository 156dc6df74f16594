using System;
using System.Collections.Generic;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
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

            Assert.Contains("\"enderecosEmail\":[\"ana@exemplo.com\"]", json);
            var lido = TextJsonHelper.ToObject<EmailInfo>(json);
            Assert.Equal(("ana@exemplo.com", 7L, "Ana", "Clínica"), (lido.EnderecosEmail[0], lido.EntidadeId.Value, lido.Tags["nome"], lido.Remetente.Nome));
        }

        [Fact]
        public void ToObject_ReadsLowercaseViaCepBody()
        {
            var cep = TextJsonHelper.ToObject<CepDto>("{\"cep\":\"01001-000\",\"logradouro\":\"Praça da Sé\",\"localidade\":\"São Paulo\",\"uf\":\"SP\"}");

            Assert.Equal(("01001-000", "Praça da Sé", "São Paulo", "SP", false), (cep.Cep, cep.Logradouro, cep.Localidade, cep.Uf, cep.Erro));
            Assert.True(TextJsonHelper.ToObject<CepDto>("{\"erro\": true}").Erro);
        }

        [Fact]
        public void ToString_WithMaxDepth4_CutsACycleInsteadOfFailing()
        {
            var pai = new Pai();
            var filho = new Filho { Pai = pai, Netos = { new Neto { Nome = "neto" } } };
            pai.Filhos.Add(filho);
            var options = TextJsonHelper.GetOptionsDefault();
            options.MaxDepth = 4;

            var json = TextJsonHelper.ToString(pai, options);

            Assert.StartsWith("{", json);
            Assert.Contains("\"filhos\":[", json);
        }
    }
}
