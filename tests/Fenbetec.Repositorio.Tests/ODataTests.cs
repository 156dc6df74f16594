/*
 * Runs OData-style query strings through ServicoConsulta against the Traducao table. Each test
 * first inserts five rows under a fresh random prefix and filters on that prefix, so rows left by
 * other tests and earlier runs do not interfere. Valid queries are checked for count, paging,
 * ordering and filter operators. Unreadable ones are expected to return null and leave messages
 * rather than throw.
 */
using System.Linq;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;
using Xunit;

namespace Fenbetec.Repositorio.Tests
{
    public class ODataTests
    {
        private static readonly RepositorioHelper Helper = new RepositorioHelper();

        /// <summary>Five Traducao rows "marca.0".."marca.4": PtBr "par"/"impar", EnUs null on the odd ones, EsAl "d'agua" on 4.</summary>
        private static string NovasTraducoes()
        {
            var marca = Ambiente.Marca();
            var servico = new ServicoCrud<Traducao>(Helper);
            for (var i = 0; i < 5; i++)
            {
                // Inclui reports success as a bool; asserting it stops the test before querying if
                // a row failed to save.
                Assert.True(servico.Inclui(new Traducao
                {
                    Mensagem = marca + "." + i, PtBr = i % 2 == 0 ? "par" : "impar", EnUs = i % 2 == 0 ? "even" : null, EsAl = i == 4 ? "d'agua" : "x"
                }, "teste"));
            }
            return marca;
        }

        [Fact]
        public void FilterOrderTopSkipAndInlineCount()
        {
            var marca = NovasTraducoes();
            // Rows 0, 2 and 4 are par, so the inline count is 3. Ordered by mensagem descending
            // they run 4, 2, 0; skipping 1 and taking 1 leaves only row 2.
            var resultado = new ServicoConsulta<Traducao>(Helper).ConsultaOData(
                $"$filter=startswith(mensagem,'{marca}') and ptBr eq 'par'&$orderby=mensagem desc&$top=1&$skip=1&$inlinecount=allpages");

            Assert.Equal(3, resultado.d.__count);
            Assert.Equal(new[] { marca + ".2" }, resultado.d.results.Select(t => t.Mensagem));
        }

        /// <summary>
        /// The third case matches nothing because EnUs is set only on the par rows. The fourth
        /// doubles the quote inside the literal to match d'agua, which only row 4 has.
        /// </summary>
        [Theory]
        [InlineData("substringof('{0}.3', mensagem)", "3")]
        [InlineData("endswith(mensagem,'.1') or (enUs eq null and mensagem eq '{0}.3')", "1,3")]
        [InlineData("not (ptBr eq 'par') and enUs ne null", "")]
        [InlineData("esAl eq 'd''agua' and criadoEm gt datetime'2000-01-01T00:00:00' and Version ge 1", "4")]
        public void FilterForms(string filtro, string esperados)
        {
            var marca = NovasTraducoes();
            var resultado = new ServicoConsulta<Traducao>(Helper).ConsultaOData(
                $"$filter=startswith(mensagem,'{marca}') and ({string.Format(filtro, marca)})&$orderby=mensagem");

            // Strips the prefix and the dot, so the row ending in .3 becomes 3. The matches are
            // joined with commas, and an empty string means no row matched.
            Assert.Equal(esperados, string.Join(",", resultado.d.results.Select(t => t.Mensagem.Substring(marca.Length + 1))));
        }

        [Theory]
        [InlineData("mensagem eq")]
        [InlineData("naoExiste eq 1")]
        [InlineData("(id eq 1")]
        [InlineData("id eq 1 id")]
        [InlineData("mensagem eq 'sem fim")]
        [InlineData("tolower(mensagem) eq 'a'")]
        public void UnreadableFilterEndsInMensagens(string filtro)
        {
            var servico = new ServicoConsulta<Traducao>(Helper);

            // A bad filter is signalled by a null result instead of an exception, with the reason
            // left in Mensagens.
            Assert.Null(servico.ConsultaOData("$filter=" + filtro));
            Assert.NotEmpty(servico.Mensagens);
        }
    }
}
