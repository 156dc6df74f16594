/*
 * Checks that a stock item's status follows changes to its current quantity, measured against the
 * minimum.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Xunit;

namespace Pelnerex.LorlaTec.Dominio.Tests
{
    public class EstoqueDespesaTests
    {
        [Fact]
        public void StatusSegueAsQuantidadesAtuais()
        {
            var estoque = new EstoqueDespesa { QuantidadeMinima = 20, QuantidadeAtual = 80 };
            Assert.Equal(StatusEstoque.EstoqueAlto, estoque.StatusEstoque);

            // Lowering the current quantity from 80 to 25, against a minimum of 20, should move
            // the status from high to low.
            estoque.QuantidadeAtual = 25;
            Assert.Equal(StatusEstoque.EstoqueBaixo, estoque.StatusEstoque);
        }
    }
}
