/*
 * Tests the raw-SQL, HQL and positional helpers of the query services against the database.
 * GetValueMapper is checked against a count of smaller Ids. SetTentativaLogin is checked by
 * reading the user back. The function helpers are checked as results mapped onto a DTO, an entity,
 * a scalar and a list of primitives. Rows a test needs for itself are created with a random
 * marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.Servicos;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Xunit;

namespace Fenbetec.Repositorio.Tests
{
    public class SqlTests
    {
        private static readonly RepositorioHelper Helper = new RepositorioHelper();

        /// <summary>
        /// The property names match the quoted aliases in the query below; quoting keeps their case
        /// in PostgreSQL, which folds unquoted names to lower case.
        /// </summary>
        public class TraducaoDto
        {
            public long Id { get; set; }
            public string Mensagem { get; set; }
        }

        [Fact]
        public void GetValueMapperGivesRowPosition()
        {
            // Reading Ambiente.Parametro runs its static constructor, which starts the kernel
            // before any query.
            Assert.NotNull(Ambiente.Parametro);
            var servico = new ServicoConsulta<Traducao>(Helper);
            var ultimo = servico.Consulta().Max(t => t.Id);

            // With rows ordered by Id, the position of the largest Id equals the number of smaller
            // Ids; the first row, for instance, would be at 0.
            Assert.Equal(servico.Count(t => t.Id < ultimo), servico.GetValueMapper(ultimo, "Id"));
        }

        [Theory]
        [InlineData(3, true)]
        [InlineData(0, false)]
        public void SetTentativaLoginUpdatesThroughPlaceholders(int tentativas, bool comData)
        {
            var usuario = new Usuario { Nome = "Teste", Login = Ambiente.Marca() + "@teste.com", UltimoAcesso = new DateTime(2020, 1, 1) };
            Assert.True(new ServicoCrud<Usuario>(Helper).Inclui(usuario, "teste"));
            var data = comData ? new DateTime(2030, 5, 6, 7, 8, 9) : (DateTime?)null;

            // Only the helper is passed; this call is expected to need none of the other, null,
            // dependencies.
            new ServicoUsuario(Helper, null, null, null, null, null, null).SetTentativaLogin(usuario.Id, tentativas, data);

            var lido = new ServicoConsulta<Usuario>(Helper).Retorna(usuario.Id);
            Assert.Equal(tentativas, lido.TentativaLogin);
            Assert.Equal(data, lido.UltimoAcesso);
        }

        [Fact]
        public void FunctionListsFillEntityDtoAndPrimitivesAndTypedNullReachesScalar()
        {
            var servico = new ServicoConsulta<Traducao>(Helper);
            var id = servico.Consulta().Min(t => t.Id);

            // Each ? placeholder is filled in order from the trailing arguments.
            var dto = servico.ExecutaFunctionList<TraducaoDto>("select id as \"Id\", mensagem as \"Mensagem\" from traducao where id = ?", id).Single();
            var entidade = servico.ExecutaFunctionList("select * from traducao where id = ?", id).Single();
            // A parameter with a Tipo but no value sends a typed null, so coalesce falls back to
            // vazio.
            var nulo = servico.ExecutaFunctionScalar("select coalesce(?, 'vazio')", new List<FunctionScalarParam> { new FunctionScalarParam { Tipo = typeof(string) } });
            // Id at most the smallest Id matches that single row only.
            var primitivos = servico.ExecutaFunctionListPrimitivo<long>("select id from traducao where id <= ? order by id", id);

            Assert.Equal(id, dto.Id);
            Assert.Equal(entidade.Mensagem, dto.Mensagem);
            Assert.Equal("vazio", nulo);
            Assert.Equal(new[] { id }, primitivos);
            Assert.Empty(servico.Mensagens);
        }

        [Fact]
        public void HqlListsByEntityName()
        {
            // Relies on CrudTests.NovoContrato for data that includes a profile named Leitor whose
            // Contrato has an Empresa, as the assertion expects.
            CrudTests.NovoContrato();

            var perfis = new ServicoConsulta<Perfil>(Helper).ConsultaHql("from Perfil");

            Assert.Contains(perfis, p => p.Nome == "Leitor" && p.Contrato.Empresa != null);
        }
    }
}
