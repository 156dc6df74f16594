/*
 * Checks attribute-driven validation of the test entities and the export of rules and sort orders
 * by ServicoDefinicao. The recursive validator is expected to walk the entity, its value objects
 * and its child collection, naming each error by a camel-cased path. One theory starts from a
 * valid Regras and breaks exactly one property, expecting only that property to be reported. The
 * export tests read the nested dictionaries and the sort entries that ServicoDefinicao returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using Xunit;

namespace Fenbetec.Dominio.Tests
{
    public class ValidacoesTests
    {
        [Fact]
        public void RecursivoReportaCamposDaEntidadeDoValorEDosFilhos()
        {
            // Apelido is longer than 5 characters, Cep longer than 8, Pessoa.Nome is missing, and
            // the added Dependente has no Nome. That makes four errors; two are named nome because
            // the child's error carries no prefix, while the value object's gets endereco.
            var pessoa = new Pessoa { Apelido = "longo demais", Endereco = new Endereco { Cep = "123456789" } };
            pessoa.Dependentes.Add(new Dependente());

            var erros = pessoa.GetErrosValidacaoAnotacaoRecursivo();

            Assert.All(erros, e => Assert.Equal(RetornoTipo.ErroPropriedade, e.Tipo));
            Assert.Equal(new[] { "apelido", "endereco.cep", "nome", "nome" }, erros.Select(e => e.Atributo).OrderBy(a => a));

            // Every limit is met: Apelido has 3 characters, Cep has 8, and both names are set.
            var valida = new Pessoa { Nome = "Ana", Apelido = "Ani", Endereco = new Endereco { Cep = "01001000" } };
            valida.Dependentes.Add(new Dependente { Nome = "Bia" });
            Assert.Empty(valida.GetErrosValidacaoAnotacaoRecursivo());
        }

        /// <summary>
        /// Maps each expected error name to a change that breaks only that rule. The senha entry
        /// sets both fields together so Identico still matches and only the strength rule fails.
        /// The vigencia entry puts the end before the start.
        /// </summary>
        private static readonly Dictionary<string, Action<Regras>> Invalidos = new Dictionary<string, Action<Regras>>
        {
            { "telefone", r => r.Telefone = "telefone" },
            { "email", r => r.Email = "sem-arroba" },
            { "site", r => r.Site = "nao e endereco" },
            { "senha", r => r.Senha = r.ConfirmaSenha = "ab" },
            { "confirmaSenha", r => r.ConfirmaSenha = "outra" },
            { "itens", r => r.Itens = new List<string>() },
            { "vigencia", r => r.Vigencia = new Periodo(new DateTime(2024, 2, 1), new DateTime(2024, 1, 1)) },
        };

        [Theory]
        [InlineData("telefone")]
        [InlineData("email")]
        [InlineData("site")]
        [InlineData("senha")]
        [InlineData("confirmaSenha")]
        [InlineData("itens")]
        [InlineData("vigencia")]
        public void CadaRegraRecusaSoOValorInvalido(string campo)
        {
            // Guards the premise: if the defaults did not pass, a failure below would not point at
            // the changed field.
            Assert.Empty(new Regras().GetErrosValidacaoAnotacaoRecursivo());

            var regras = new Regras();
            Invalidos[campo](regras);

            // Assert.Single fails on zero or on several errors, so no other rule may react to the
            // change.
            Assert.Equal(campo, Assert.Single(regras.GetErrosValidacaoAnotacaoRecursivo()).Atributo);
        }

        [Fact]
        public void ExportarRegrasValidacaoDaRegrasDoCliente()
        {
            // Rules are keyed by property name, each holding a dictionary per rule. MinimumLength
            // is exported as min and the length limit as max, and Identico's target is exported
            // camel-cased.
            var defs = ServicoDefinicao.ExportarRegrasValidacao<Cadastro>();

            var nome = (Dictionary<string, object>)defs["Nome"];
            Assert.True(nome.ContainsKey("notEmpty"));
            var tamanho = (Dictionary<string, object>)nome["stringLength"];
            Assert.Equal(3, tamanho["min"]);
            Assert.Equal(50, tamanho["max"]);
            var identico = (Dictionary<string, object>)((Dictionary<string, object>)defs["Confirmacao"])["identical"];
            Assert.Equal("nome", identico["campo"]);
        }

        [Fact]
        public void PeriodoValidadoFicaNoHashDoPeriodoIgual()
        {
            // A validated Periodo carries a RetornoValidacao list, yet it must hash and compare
            // equal to an unvalidated Periodo with the same dates for the set lookup to succeed.
            var validado = new Periodo(new DateTime(2024, 1, 1), new DateTime(2024, 2, 1)) { RetornoValidacao = new List<Retorno>() };

            Assert.Contains(new Periodo(new DateTime(2024, 1, 1), new DateTime(2024, 2, 1)), new HashSet<Periodo> { validado });
        }

        [Fact]
        public void ExportarRegrasValidacaoDescePorCadaPropriedadeDoMesmoTipo()
        {
            // Each of the two Endereco properties must get its own prefixed key, not only the
            // first one of that type.
            var defs = ServicoDefinicao.ExportarRegrasValidacao<Entrega>();

            Assert.True(defs.ContainsKey("origem.cep"));
            Assert.True(defs.ContainsKey("destino.cep"));
        }

        [Fact]
        public void ConverterEntidadeParaJsonOrdenaPorGridOrderSenaoIdDecrescente()
        {
            // Cadastro's GridOrder attributes give numero asc then codigo desc. Pessoa has none,
            // so its sort falls back to id descending.
            Assert.Equal(new[] { "numero asc", "codigo desc" }, Ordenacao(ServicoDefinicao.ConverterEntidadeParaJson<Cadastro>()));
            Assert.Equal(new[] { "id desc" }, Ordenacao(ServicoDefinicao.ConverterEntidadeParaJson<Pessoa>()));
        }

        /// <summary>
        /// Reads field and dir by reflection, because the sort entries are exposed only as object.
        /// </summary>
        private static IEnumerable<string> Ordenacao(Dictionary<string, object> definicao)
        {
            return ((IEnumerable)definicao["sort"]).Cast<object>()
                .Select(o => o.GetType().GetProperty("field").GetValue(o) + " " + o.GetType().GetProperty("dir").GetValue(o));
        }
    }
}
