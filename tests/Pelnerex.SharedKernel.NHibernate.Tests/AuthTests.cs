/*
 * Integration tests against PostgreSQL through the shared DatabaseFixture. They cover the tenant
 * database cloned when a ContratoAuth is inserted, login through ServiceAuthOld and
 * ServiceUsuarioAuth, and partial user updates. Services come from Kernel.Get, and the tests rely
 * on the fixture's app, contract, admin user, password and its Scalar helper for raw SQL on a
 * named database.
 */
using ClinicExample.Host;
using Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.DependencyInjector;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Pelnerex.SharedKernel.NHibernate.Tests
{
    /// <summary>
    /// Joining the database collection gives these tests the same fixture as the other database
    /// tests, and xUnit does not run them in parallel with those tests.
    /// </summary>
    [Collection("database")]
    public class AuthTests
    {
        private readonly DatabaseFixture _fixture;

        public AuthTests(DatabaseFixture fixture) => _fixture = fixture;

        [Fact]
        public void ContratoAuthInsert_ClonesTheTenantDatabaseWithSequencesAndViews()
        {
            var database = _fixture.ContratoAuth.DataBase;
            Assert.StartsWith("sktest_clinic_", database);
            // The tenant database must appear exactly once in pg_database.
            Assert.Equal(1L, _fixture.Scalar("postgres", "select count(*) from pg_database where datname = @p0", database));
            Assert.Equal(3L, _fixture.Scalar(database, "select count(*) from pg_class where relkind = 'S' and relname in ('numeroguiaprestador_seq', 'sequencialtransacao_seq', 'numerolote_seq')"));
            // the 12 view classes: ProfissionalView reads the Profissional rows of UsuarioClinicView
            Assert.Equal(11L, _fixture.Scalar(database, "select count(*) from pg_views where schemaname = 'public'"));
        }

        [Fact]
        public async Task AuthOldLogin_GivesAJwtWithTheUserAndItsContracts()
        {
            var usuario = await _fixture.InsertUsuario("old@clinic.test", "41999990002");

            // The login is sent in upper case although the user was inserted in lower case, so the
            // lookup has to ignore case. AppToken carries the app's id as a string.
            var result = await Kernel.Get<ServiceAuthOld>().Login(JsonDocument.Parse(JsonSerializer.Serialize(new
            {
                Login = "OLD@clinic.test", Senha = DatabaseFixture.Senha, AppToken = _fixture.AppAuth.Id.ToString()
            })));

            // Token is read through reflection from whatever object Login returns.
            var token = (string)result.GetType().GetProperty("Token").GetValue(result);
            // The JWT is decoded with the app's own Secret. It must name the user, its current
            // contract, and a contract list that holds only the fixture's contract.
            var payload = TokenGenerator.Decode<TokenAuthOld>(token, _fixture.AppAuth.Secret);
            Assert.Equal(usuario.Id, payload.UsuarioId);
            Assert.Equal(_fixture.ContratoAuth.Id, payload.ContratoId);
            Assert.Equal(new[] { _fixture.ContratoAuth.Id }, payload.Contratos.ToArray());
        }

        [Fact]
        public async Task AuthOldUpdateUsuario_KeepsTheFieldsNotSent()
        {
            var usuario = await _fixture.InsertUsuario("update@clinic.test", "41999990003");
            var perfil = _fixture.ContratoAuth.Perfis.First(p => p.Nome == PerfilAuth.NomePerfilAdminiistrador);
            // The id of the user's existing profile link is read from the auth database so that
            // the update can refer to it.
            var usuarioPerfilId = _fixture.Scalar("sktest_auth", "select Id from UsuarioPerfilAuth where UsuarioAuth_Id = @p0", usuario.Id);

            // Only id, name, login and the profile link are sent. Phone and Guid are left out and
            // must come back unchanged.
            await Kernel.Get<ServiceAuthOld>().UpdateUsuario(JsonDocument.Parse(JsonSerializer.Serialize(new
            {
                id = usuario.Id, nome = "USUARIO RENOMEADO", login = usuario.Login,
                usuarioPerfis = new[] { new { id = usuarioPerfilId, perfilAuth = new { id = perfil.Id } } }
            })), "tests", _fixture.TokenProvider.GetConnectionAuth());

            var salvo = await Kernel.Get<ServiceUsuarioAuth>().Get(usuario.Id);
            Assert.Equal(("USUARIO RENOMEADO", "41999990003", usuario.Guid), (salvo.Nome, salvo.CelularNumero, salvo.Guid));
        }

        [Theory]
        [InlineData("admin@clinic.test", "errada", "validation.usuarioAuth.senha.invalida")]
        [InlineData("ninguem@clinic.test", DatabaseFixture.Senha, "validation.usuarioAuth.login.invalido")]
        public async Task AuthOldLogin_RefusesWrongPasswordAndUnknownLogin(string login, string senha, string erro)
        {
            // A wrong password for a known login and an unknown login must each fail with a
            // single, distinct validation message.
            var ex = await Assert.ThrowsAsync<ValidatorException>(() => Kernel.Get<ServiceAuthOld>().Login(JsonDocument.Parse(JsonSerializer.Serialize(new
            {
                Login = login, Senha = senha, AppToken = _fixture.AppAuth.Id.ToString()
            }))));
            Assert.Equal(erro, ex.Errors.Single().ErrorMessage);
        }

        [Fact]
        public async Task UsuarioAuthLogin_GivesATokenForTheTenant()
        {
            var result = await Kernel.Get<ServiceUsuarioAuth>().Login(new LoginRequest { Login = "admin@clinic.test", Password = DatabaseFixture.Senha });

            // This token is decoded with AppSettings.Secret rather than the AppAuth secret used by
            // the old login. Its Context is the tenant database name.
            var token = TokenGenerator.Decode<Pelnerex.SharedKernel.Domain.Model.Dtos.Token>(result.Token, _fixture.AppSettings.Secret);
            Assert.Equal(_fixture.ContratoAuth.DataBase, token.Context);
            Assert.Equal(_fixture.UsuarioAuth.Id, token.UsuarioAuthId);
            Assert.Equal(_fixture.AppSettings.DomainAssembly, token.DomainAssembly);
        }
    }
}
