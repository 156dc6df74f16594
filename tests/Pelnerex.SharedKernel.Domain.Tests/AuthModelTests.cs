/*
 * Checks the contract logic of the auth entities. ContratoHistoricoAuth prices a software period
 * and splits a trial across months. ContratoAuth compares itself with its previous state to tell
 * plan inclusion, plan change and closing apart, and UsuarioPerfilAuth builds a token from its
 * user, profile and contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Xunit;

namespace Pelnerex.SharedKernel.Domain.Tests
{
    public class AuthModelTests
    {
        /// <summary>
        /// Builds a contract whose plan has a single band for 1 to 10 users, worth 300, so any user
        /// count up to 10 falls in it.
        /// </summary>
        private static ContratoAuth Contrato(TipoPlano tipoPlano, int usuarios = 3, decimal reajuste = 0) => new()
        {
            QuantidadeUsuarios = usuarios,
            ReajusteAcumulado = reajuste,
            PlanoAuth = new PlanoAuth
            {
                TipoPlano = tipoPlano,
                Faixas = new List<PlanoFaixaAuth> { new() { QuantidadeMinimaUsuario = 1, QuantidadeMaximaUsuario = 10, ValorFaixa = 300 } }
            }
        };

        /// <summary>
        /// The expected values fit a 30-day month. Per user, 3 × 300 = 900, and 900 / 30 × 11 days
        /// = 330. Fixed, 300 / 30 × 11 = 110. With an 8.5 adjustment, 330 × 1.085 = 358.05. Both
        /// ends count, so 10 to 20 June is 11 days.
        /// </summary>
        [Theory]
        [InlineData(TipoPlano.Usuario, 0, 330)]
        [InlineData(TipoPlano.Fixo, 0, 110)]
        [InlineData(TipoPlano.Usuario, 8.5, 358.05)]
        public void NewSoftware_ChargesDaysOfA30DayMonth(TipoPlano tipoPlano, double reajuste, double valor)
        {
            var historico = ContratoHistoricoAuth.NewSoftware(Contrato(tipoPlano, 3, (decimal)reajuste), new DateTime(2024, 6, 10), new DateTime(2024, 6, 20));

            Assert.Equal(11, historico.Dias);
            Assert.Equal(TipoHistoricoContrato.Software, historico.TipoHistoricoContrato);
            Assert.Equal((decimal)valor, decimal.Round(historico.Valor, 2));
        }

        [Fact]
        public void NewDiasExperiencia_SplitsTrialByMonth_AtZeroValue()
        {
            // A trial starting on 20 January is split into 20 to 31 January (12 days) and 1 to 18
            // February (18 days), 30 days in all. The second part starts at midnight on the 1st.
            var historicos = ContratoHistoricoAuth.NewDiasExperiencia(Contrato(TipoPlano.Usuario), new DateTime(2024, 1, 20, 15, 0, 0)).ToList();

            Assert.Equal(new[] { 12, 18 }, historicos.Select(x => x.Dias));
            Assert.All(historicos, x => Assert.Equal(0m, x.Valor));
            Assert.Equal(new DateTime(2024, 2, 1), historicos[1].Periodo.Inicio);
        }

        private static ContratoAuth ComPlano(long? planoId, DateTime? fim = null) => new()
        {
            PlanoAuth = planoId.HasValue ? new PlanoAuth { Id = planoId.Value } : null,
            Periodo = new Periodo(new DateTime(2024, 1, 1), fim)
        };

        /// <summary>
        /// Including means the old contract had no plan and the new one has one. Altering means a
        /// plan existed and its id changed or it was removed. No plan on either side is neither.
        /// </summary>
        [Theory]
        // plano antigo, plano novo, incluindo, alterando
        [InlineData(null, 1L, true, false)]
        [InlineData(1L, 1L, false, false)]
        [InlineData(1L, 2L, false, true)]
        [InlineData(1L, null, false, true)]
        [InlineData(null, null, false, false)]
        public void EstaIncluindoOuAlterandoPlano(long? antigo, long? novo, bool incluindo, bool alterando)
        {
            var old = ComPlano(antigo);
            var contrato = ComPlano(novo);

            Assert.Equal(incluindo, contrato.EstaIncluindoPlano(old));
            Assert.Equal(alterando, contrato.EstaAlterandoPlano(old));
        }

        [Fact]
        public void EstaEncerrandoContrato_OnlyWhenAPlannedContractGetsANewEnd()
        {
            var fim = new DateTime(2024, 12, 31);

            // Only a contract with a plan whose end goes from empty to a date counts as closing.
            // An unchanged end, no end, or no plan does not.
            Assert.True(ComPlano(1, fim).EstaEncerrandoContrato(ComPlano(1)));
            Assert.False(ComPlano(1, fim).EstaEncerrandoContrato(ComPlano(1, fim)));
            Assert.False(ComPlano(1).EstaEncerrandoContrato(ComPlano(1)));
            Assert.False(ComPlano(null, fim).EstaEncerrandoContrato(ComPlano(null)));
        }

        [Fact]
        public void UsuarioPerfilAuth_GetNewToken_FillsIdsLoginAndTenant()
        {
            var usuarioPerfil = new UsuarioPerfilAuth(
                new UsuarioAuth { Id = 3, Login = "ana@clinica.com" },
                new PerfilAuth { ContratoAuth = new ContratoAuth { Id = 7, DataBase = "clinica_123", AppAuth = new AppAuth { Id = 2, AppDomainAssembly = "Pelnerex.Clinic.Domain" } } })
            { Id = 5 };

            var token = usuarioPerfil.GetNewToken();

            // The app id comes from the contract's AppAuth, the user id from UsuarioAuth, and the
            // profile-link and contract ids from their own entities.
            Assert.Equal((2L, 3L, 5L, 7L), (token.AppAuthId, token.UsuarioAuthId, token.UsuarioPerfilAuthId, token.ContratoAuthId));
            Assert.Equal("ana@clinica.com", token.Login);
            Assert.Equal("clinica_123", token.Context);
            Assert.Equal("Pelnerex.Clinic.Domain", token.DomainAssembly);
        }
    }
}
