/*
 * Checks that a beneficiary's age text comes from the birth date, in years, months or days
 * depending on which offsets are used.
 */
using System;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Xunit;

namespace Pelnerex.LorlaTec.Dominio.Tests
{
    public class BeneficiarioTests
    {
        [Theory]
        [InlineData(-30, 0, 0, "30 ano(s)")]
        [InlineData(-30, 0, 1, "29 ano(s)")]
        [InlineData(0, -5, 0, "5 mês(es)")]
        [InlineData(0, 0, -10, "10 dia(s)")]
        public void IdadeEmTextoPelaDataDeNascimento(int anos, int meses, int dias, string esperada)
        {
            // The 15 hours put the birth later on the same calendar day. The second case is one
            // day short of 30 years and expects "29 ano(s)".
            var beneficiario = new Beneficiario
            {
                DataNascimento = DateTime.Today.AddYears(anos).AddMonths(meses).AddDays(dias).AddHours(15)
            };

            Assert.Equal(esperada, beneficiario.Idade);
        }
    }
}
