/*
 * Checks CardDaldarenHelper's verifying digit: the validator accepts the number built from a
 * spaced input and rejects the same number with its last digit changed.
 */
using Pelnerex.Daldaren.Domain.Model.Helper;
using Xunit;

namespace Pelnerex.SharedKernel.Domain.Model.Tests
{
    public class CardDaldarenHelperTests
    {
        [Fact]
        public void IsValidNumberCard_AcceptsItsOwnDigit_AndRejectsAnother()
        {
            var numero = CardDaldarenHelper.AddVerifyingDigit("0 1111 1111 1111 1111");
            // Index 16 is the last of the 17 characters; in this case '9' is replaced by '0'.
            var errado = numero.Substring(0, 16) + (numero[16] == '0' ? "1" : "0");

            Assert.Equal("01111111111111119", numero);
            Assert.True(CardDaldarenHelper.IsValidNumberCard(numero));
            Assert.False(CardDaldarenHelper.IsValidNumberCard(errado));
        }
    }
}
