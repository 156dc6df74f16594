/*
 * Checks that a birth date set at any time of day reads back as the same date at 12:00.
 */
using System;
using Pelnerex.Clinic.Domain.Model.Entities;
using Xunit;

namespace Pelnerex.Clinic.Domain.Tests
{
    public class BeneficiarioTests
    {
        [Theory]
        [InlineData("1980-05-17T00:00:00")]
        [InlineData("1980-05-17T23:59:59")]
        public void DataNascimento_GuardadaAoMeioDia(string data)
        {
            var beneficiario = new Beneficiario { DataNascimento = DateTime.Parse(data) };

            Assert.Equal(new DateTime(1980, 5, 17, 12, 0, 0), beneficiario.DataNascimento);
        }
    }
}
