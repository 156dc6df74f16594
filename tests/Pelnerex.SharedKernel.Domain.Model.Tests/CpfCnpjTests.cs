/*
 * Checks CPF and CNPJ validation in two ways, through the IsValidCpfCnpj extension and through the
 * CnpjCpf attribute run by ValidatorResult, and expects both to give the same answer for each
 * value.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Xunit;

namespace Pelnerex.SharedKernel.Domain.Model.Tests
{
    public class CpfCnpjTests
    {
        private class Cliente
        {
            [CnpjCpf]
            public string CnpjCpf { get; set; }
        }

        /// <summary>
        /// Masked and bare forms give the same result, while a changed check digit, all-equal
        /// digits, a ten-digit value and null all fail.
        /// </summary>
        [Theory]
        [InlineData("52998224725", true)]
        [InlineData("529.982.247-25", true)]
        [InlineData("52998224724", false)]
        [InlineData("11111111111", false)]
        [InlineData("11222333000181", true)]
        [InlineData("11.222.333/0001-81", true)]
        [InlineData("11.222.333/0001-80", false)]
        [InlineData("00000000000000", false)]
        [InlineData("5299822472", false)]
        [InlineData(null, false)]
        public void IsValidCpfCnpj_DirectAndThroughAnnotations(string documento, bool valido)
        {
            Assert.Equal(valido, documento.IsValidCpfCnpj());

            var result = new ValidatorResult();
            result.ValidateAnnotations(new Cliente { CnpjCpf = documento });

            Assert.Equal(valido, result.IsValid);
            if (!valido)
            {
                // A rejected value must produce exactly one error, and that error must name the
                // annotated property.
                Assert.Equal(nameof(Cliente.CnpjCpf), Assert.Single(result.Errors).Property);
            }
        }

        [Fact]
        public void CpfAndCnpjAreNotTakenForEachOther()
        {
            // An 11-digit CPF is not read as a CNPJ, and a 14-digit CNPJ is not read as a CPF.
            Assert.False("52998224725".IsValidCnpj());
            Assert.False("11222333000181".IsValidCpf());
        }
    }
}
