/*
 * Checks the IsValidNumeroCartao string extension on four inputs: a 17-character number with the
 * right check digit, the same number with a wrong digit, the 16-character number without a digit,
 * and all zeros. Only the first is valid.
 */
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Extensoes;
using Xunit;

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Tests
{
    public class CartaoMagneticoToolsTests
    {
        // Positions 1-15 of 0123456789012345 weighted 8,7,6,5,4,3,2,9,8,7,6,5,4,3,2 sum to 306;
        // 306 % 11 = 9 and 11 - 9 = 2, so the check digit is 2.
        [Theory]
        [InlineData("01234567890123452", true)]
        [InlineData("01234567890123453", false)]
        [InlineData("0123456789012345", false)]
        [InlineData("00000000000000000", false)]
        public void IsValidNumeroCartao_confere_o_digito_verificador(string numero, bool valido)
        {
            Assert.Equal(valido, numero.IsValidNumeroCartao());
        }
    }
}
