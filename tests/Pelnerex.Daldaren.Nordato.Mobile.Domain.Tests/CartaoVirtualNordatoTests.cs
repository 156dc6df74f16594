/*
 * Runs ServiceCartaoVirtualNordato.ValidarToken over HTTP against a local CartaoVirtualServer.
 * xUnit creates a class instance per test and disposes it afterwards, so each test gets its own
 * server on its own port. The constructor picks a free loopback port, registers one valid and one
 * expired token, and starts the server. The tests cover a valid token, unknown and expired tokens,
 * and a wrong password.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using NordatoCartaoVirtual.StandIn;
using Pelnerex.Daldaren.Domain.Services;
using Pelnerex.Daldaren.Nordato.Mobile.Domain.Services;
using Xunit;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Tests
{
    /// <summary>
    /// ServiceCartaoVirtualNordato as 012 binds it, against the card API stand-in on a free port of 127.0.0.1.
    /// </summary>
    public sealed class CartaoVirtualNordatoTests : IDisposable
    {
        private const string Usuario = "nordato";
        private const string Senha = "s3nha";
        private static readonly DateTime Validade = DateTime.Today.AddDays(30);

        private readonly CartaoVirtualServer _api = new CartaoVirtualServer(Usuario, Senha);
        private readonly string _url;

        public CartaoVirtualNordatoTests()
        {
            // Port 0 makes the OS assign a free port. The listener is stopped right away so the
            // server can bind to that port.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();

            _url = "http://127.0.0.1:" + port + "/";
            _api.AddCard("tk-valido", "0032000067890", "MARIA APARECIDA DA SILVA", Validade);
            // This token's validity ended one day before today.
            _api.AddCard("tk-vencido", "0032000045678", "JOSE CARLOS PEREIRA", DateTime.Today.AddDays(-1));
            _api.Start(_url);
        }

        public void Dispose()
        {
            _api.Dispose();
        }

        [Fact]
        public async Task ValidarToken_ValidToken_GivesTheCard()
        {
            IServiceCartaoVirtual service = new ServiceCartaoVirtualNordato();

            var cartao = await service.ValidarToken(_url, "tk-valido", Usuario, Senha);

            Assert.True(cartao.Ok);
            Assert.Equal(string.Empty, cartao.Message);
            Assert.Equal("tk-valido", cartao.Token);
            Assert.Equal("0032000067890", cartao.Numero);
            Assert.Equal("MARIA APARECIDA DA SILVA", cartao.Nome);
            Assert.Equal(Validade, cartao.ValidadeToken);
        }

        [Theory]
        [InlineData("tk-desconhecido", CartaoVirtualServer.TokenInvalido)]
        [InlineData("tk-vencido", CartaoVirtualServer.TokenExpirado)]
        public async Task ValidarToken_UnknownOrExpiredToken_GivesTheApiErrorMessage(string token, string mensagem)
        {
            IServiceCartaoVirtual service = new ServiceCartaoVirtualNordato();

            var cartao = await service.ValidarToken(_url, token, Usuario, Senha);

            Assert.False(cartao.Ok);
            Assert.Equal(mensagem, cartao.Message);
            // A rejected token returns no card number.
            Assert.Null(cartao.Numero);
        }

        [Fact]
        public async Task ValidarToken_WrongPassword_GivesErroInterno()
        {
            IServiceCartaoVirtual service = new ServiceCartaoVirtualNordato();

            // With a wrong password the service reports "Erro interno" instead of a message from
            // the API.
            var cartao = await service.ValidarToken(_url, "tk-valido", Usuario, "errada");

            Assert.False(cartao.Ok);
            Assert.Equal("Erro interno", cartao.Message);
        }
    }
}
