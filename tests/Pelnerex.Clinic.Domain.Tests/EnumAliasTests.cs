/*
 * Checks that GetDescription returns the description text of the member itself, for members that
 * share their value with an alias. Values are boxed as Enum, so one theory covers several enum
 * types.
 */
using System;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Xunit;

namespace Pelnerex.Clinic.Domain.Tests
{
    // Members that have aliases of the same value (Text, Saida, Marcado, ...) still name
    // themselves, so GetDescription finds their own attribute.
    public class EnumAliasTests
    {
        /// <summary>
        /// Each row pairs a member with the text of its own description attribute; some rows hold
        /// resource keys, others plain words.
        /// </summary>
        public static TheoryData<Enum, string> Membros => new TheoryData<Enum, string>
        {
            { TipoRespostaProntuario.Texto, "entities.tipoRespostaProntuario.textoCurto" },
            { TipoRespostaProntuario.ToggleButton, "entities.tipoRespostaProntuario.booleano" },
            { TipoRespostaProntuario.Select, "entities.tipoRespostaProntuario.dropList" },
            { TipoRespostaProntuario.Date, "entities.tipoRespostaProntuario.data" },
            { TipoMovimentacaoFinanceira.Pagamento, "Pagar" },
            { StatusMovimentacaoFinanceira.Cancelamento, "Cancelado" },
            { StatusAgendamento.Marcado, "Agendado" },
            { TipoAgenda.Bloqueio, "entities.tipoAgenda.compromisso" },
        };

        [Theory]
        [MemberData(nameof(Membros))]
        public void GetDescription_DoMembroDeQueOAliasEhNome(Enum valor, string esperado)
        {
            Assert.Equal(esperado, valor.GetDescription());
        }
    }
}
