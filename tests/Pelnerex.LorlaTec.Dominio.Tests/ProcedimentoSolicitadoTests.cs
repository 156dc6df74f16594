/*
 * Checks the integration status and the color name that a solicited procedure reports. Both come
 * from its guide's request status and its authorized quantity.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Xunit;

namespace Pelnerex.LorlaTec.Dominio.Tests
{
    public class ProcedimentoSolicitadoTests
    {
        [Fact]
        public void SemGuiaSpSadtStatusEhNenhum()
        {
            // With no guide, the status is Nenhum even though one unit is authorized. Color then
            // gives back the same word.
            var procedimento = new ProcedimentoSolicitado { QuantidadeAutorizada = 1 };

            Assert.Equal(StatusIntegracao.Nenhum, procedimento.StatusIntegracao);
            Assert.Equal("Nenhum", procedimento.Color);
        }

        /// <summary>
        /// An authorized guide with zero units is expected to read as denied and red. A partly
        /// authorized guide with two units reads as authorized and green. A guide in analysis stays
        /// in analysis and orange.
        /// </summary>
        [Theory]
        [InlineData(StatusSolicitacao.Autorizado, 0, StatusIntegracao.Negado, "vermelho")]
        [InlineData(StatusSolicitacao.AutorizadoParcialmente, 2, StatusIntegracao.Autorizado, "verde")]
        [InlineData(StatusSolicitacao.EmAnalise, 0, StatusIntegracao.EmAnalise, "laranja")]
        public void StatusECorSeguemAGuiaEAQuantidadeAutorizada(StatusSolicitacao statusSolicitacao, int quantidadeAutorizada, StatusIntegracao statusEsperado, string corEsperada)
        {
            var guia = new GuiaSpSadt { Id = 10 };
            guia.StatusGuia.StatusSolicitacao = statusSolicitacao;
            var procedimento = new ProcedimentoSolicitado { GuiaSpSadt = guia, QuantidadeAutorizada = quantidadeAutorizada };

            Assert.Equal(statusEsperado, procedimento.StatusIntegracao);
            Assert.Equal(corEsperada, procedimento.Color);
        }
    }
}
