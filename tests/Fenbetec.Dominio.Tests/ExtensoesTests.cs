/*
 * Exercises the domain extension methods in memory, with no database. It covers CPF and CNPJ
 * validation, the date helpers, linking child collections back to their parent, entity equality by
 * Id and type, and error detection in a list of Retorno.
 */
using System;
using System.Collections.Generic;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ViewModels;
using Xunit;

namespace Fenbetec.Dominio.Tests
{
    public class ExtensoesTests
    {
        /// <summary>
        /// A changed final digit must fail, and so must a number made of one repeated digit.
        /// </summary>
        [Theory]
        [InlineData("529.982.247-25", true)]
        [InlineData("529.982.247-24", false)]
        [InlineData("111.111.111-11", false)]
        public void ValidaCpf(string cpf, bool valido)
        {
            Assert.Equal(valido, cpf.ValidaCpf());
        }

        /// <summary>
        /// As with CPF, a changed last digit fails, and an all-zero number is refused.
        /// </summary>
        [Theory]
        [InlineData("11.222.333/0001-81", true)]
        [InlineData("11.222.333/0001-80", false)]
        [InlineData("00.000.000/0000-00", false)]
        public void ValidaCnpj(string cnpj, bool valido)
        {
            Assert.Equal(valido, cnpj.ValidaCnpj());
        }

        [Fact]
        public void Datas()
        {
            Assert.Equal(new DateTime(2024, 2, 29), DateTimeTools.LastDayOfMonth(2, 2024));

            // The birth date is exactly 30 years back. One day later the birthday has not come
            // yet, so Age gives 29; on the day itself it gives 30.
            var aniversario = DateTime.Today.AddYears(-30);
            Assert.Equal(29, aniversario.AddDays(1).Age());
            Assert.Equal(30, aniversario.Age());

            var inicio = new DateTime(2024, 1, 1);
            var fim = new DateTime(2024, 1, 31);
            // Between includes both ends; one tick past the end falls outside.
            Assert.True(inicio.Between(inicio, fim));
            Assert.True(fim.Between(inicio, fim));
            Assert.False(fim.AddTicks(1).Between(inicio, fim));
        }

        [Fact]
        public void VincularColecoesApontaOFilhoParaOPai()
        {
            var pessoa = new Pessoa();
            var dependente = new Dependente();
            pessoa.Dependentes.Add(dependente);

            // The test expects the child's Pessoa to be the very same parent instance.
            pessoa.VincularColecoes();

            Assert.Same(pessoa, dependente.Pessoa);
        }

        [Fact]
        public void EntidadesNovasNaoSaoIguais()
        {
            var pessoa = new Pessoa();
            // Without an assigned Id, two separate instances differ. With equal Ids they are
            // equal, but only when their types also match.
            Assert.False(pessoa.Equals(new Pessoa()));
            Assert.True(pessoa.Equals(pessoa));
            Assert.True(new Pessoa { Id = 7 }.Equals(new Pessoa { Id = 7 }));
            Assert.False(new Pessoa { Id = 7 }.Equals(new Dependente { Id = 7 }));
        }

        [Fact]
        public void HasErroSoFalsoComSucesso()
        {
            var mensagens = new List<Retorno>();
            // A message added from a string alone must not count as an error; one added with a
            // field name and a message key must.
            mensagens.Add("Salvo com sucesso!");
            Assert.False(mensagens.HasErro());

            mensagens.Add("nome", "menu.validacoes.notempty");
            Assert.True(mensagens.HasErro());
        }
    }
}
