using Pelnerex.Clinic.Domain.Model.Helpers;
using Xunit;

namespace Pelnerex.Clinic.Domain.Tests
{
    public class CartaoMagneticoToolsTests
    {
        [Theory]
        [InlineData("0111111111111111", 9)]    // weighted sum 79, 79 mod 11 = 2
        [InlineData("1000000000000000", 0)]    // the first digit is not weighted: 11 - 0 gives 0
        [InlineData("0064.1234.5678.9012", 3)] // mask removed first
        public void IsValidNumeroCartao_ComDvCalculadoEComDigitoErrado(string semDv, int dvEsperado)
        {
            // The helper is expected to drop the dots and append a single check digit after the 16
            // digits.
            var cartao = semDv.AdicionaDvNumeroCartao();
            // (dv + 1) % 10 always differs from dv, so the altered number must fail.
            var errado = cartao.Substring(0, 16) + ((dvEsperado + 1) % 10);

            Assert.Equal(semDv.Replace(".", "") + dvEsperado, cartao);
            Assert.True(cartao.IsValidNumeroCartao());
            Assert.False(errado.IsValidNumeroCartao());
        }
    }
}
