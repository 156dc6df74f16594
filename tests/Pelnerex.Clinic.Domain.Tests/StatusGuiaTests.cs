/*
 * Checks that a cancellation still in analysis gives status code 298, and that each of the three
 * settled outcomes gives 299.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Xunit;

namespace Pelnerex.Clinic.Domain.Tests
{
    public class StatusGuiaTests
    {
        [Theory]
        [InlineData(StatusCancelamento.EmAnalise, 298)]
        [InlineData(StatusCancelamento.Cancelado, 299)]
        [InlineData(StatusCancelamento.NaoCancelado, 299)]
        [InlineData(StatusCancelamento.GuiaInexistente, 299)]
        public void RetornaStatusCodeStatusCancelamento(StatusCancelamento status, int esperado)
        {
            var statusGuia = new StatusGuia { StatusCancelamento = status };

            Assert.Equal(esperado, statusGuia.RetornaStatusCodeStatusCancelamento());
        }
    }
}
