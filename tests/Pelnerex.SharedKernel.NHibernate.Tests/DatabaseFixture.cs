/*
 * Sets up, once per test collection, the databases and records the NHibernate tests share, and
 * tears them down afterwards. InitializeAsync runs a fixed order: it loads settings, starts the
 * host, drops and rebuilds the auth and template schemas, and inserts an app, a client and a
 * contract. It then creates and logs in an admin user. The TokenProvider token changes along the
 * way, from the app token to the user's login token, which later service calls rely on. Tests then
 * use InsertUsuario, Scalar and TenantConnection against that state, and DisposeAsync drops every
 * database recorded in _databases.
 */
using ClinicExample.Host;
using Npgsql;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.DependencyInjector;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.NHibernate.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Pelnerex.SharedKernel.NHibernate.Tests
{
    /// <summary>
    /// One stack for all tests (the Kernel is process-wide): auth and template databases, an app, a
    /// client, a contract (tenant database cloned by ServiceContratoAuth.Insert), an admin user logged in
    /// through ServiceUsuarioAuth.Login. Drops its sktest_* databases at the end.
    /// </summary>
    public class DatabaseFixture : IAsyncLifetime
    {
        /// <summary>
        /// Every user created by InsertUsuario gets this password, and the admin login in
        /// InitializeAsync sends it back.
        /// </summary>
        public const string Senha = "Senha@123";

        public AppSettings AppSettings { get; private set; }
        public TokenProvider TokenProvider { get; private set; }
        public AppAuth AppAuth { get; private set; }
        public ContratoAuth ContratoAuth { get; private set; }
        public UsuarioAuth UsuarioAuth { get; private set; }
        /// <summary>
        /// Databases to drop at disposal, in creation order, so DisposeAsync can drop them newest
        /// first.
        /// </summary>
        private readonly List<string> _databases = new();

        public async Task InitializeAsync()
        {
            AppSettings = ExampleHost.LoadSettings();
            AppSettings.ConnectionSettings.AuthDataBase = "sktest_auth";
            AppSettings.ConnectionSettings.AppDataBase = "sktest_template";
            TokenProvider = ExampleHost.Start(AppSettings);
            // Leftovers from an earlier interrupted run are dropped first, so BuildDatabase always
            // starts from an empty database.
            _databases.AddRange(new[] { "sktest_auth", "sktest_template" });
            foreach (var database in _databases)
                await ExampleHost.DropDatabase(TokenProvider, database);

            await ExampleHost.BuildDatabase(TokenProvider, "sktest_auth", TokenProvider.AuthDomainAssembly);
            await ExampleHost.BuildDatabase(TokenProvider, "sktest_template", AppSettings.DomainAssembly, SchemaBuilder.SqlFile("clinic-views.sql"));

            AppAuth = new AppAuth
            {
                Nome = "sktest clinic", TipoApp = TipoApp.Linha, TemplateDb = "sktest_template", UrlApp = "http://127.0.0.1/clinic",
                AppDomainAssembly = AppSettings.DomainAssembly, EmailSuporte = "suporte@clinic.example",
                Smtp = new SmtpSettings("127.0.0.1", "clinic", "clinic", 25)
            };
            AppAuth.Smtp.Remetente.Email = "noreply@clinic.example";
            await Kernel.Get<ServiceAppAuth>().Insert(AppAuth);
            // The app's generated Id goes into the settings before NewAppToken, so the token is
            // issued for the app just inserted.
            AppSettings.Id = AppAuth.Id;
            TokenProvider.TokenString = ExampleHost.NewAppToken(AppSettings);

            var clienteAuth = new ClienteAuth
            {
                RazaoSocial = "CLINICA TESTE LTDA", NomeFantasia = "CLINICA TESTE", CnpjCpf = "11444777000161", TipoPessoa = TipoPessoa.PessoaJuridica,
                Endereco = new Endereco { Logradouro = "RUA A", Numero = "1", Bairro = "CENTRO", Municipio = "CURITIBA", Uf = "PR", Cep = "80000000" }
            };
            await Kernel.Get<ServiceClienteAuth>().Insert(clienteAuth);

            ContratoAuth = new ContratoAuth(new AppAuth { Id = AppAuth.Id }, new ClienteAuth { Id = clienteAuth.Id }, null, null);
            // The tenant database name is derived from the app name and the client's CnpjCpf. It
            // is recorded before Insert, so cleanup still drops it if Insert fails after creating
            // it.
            _databases.Add(StringHelperDataBase(clienteAuth.CnpjCpf));
            await Kernel.Get<ServiceContratoAuth>().Insert(ContratoAuth);

            // InsertUsuario reads ContratoAuth.Perfis, so it can only run after the contract is
            // inserted.
            UsuarioAuth = await InsertUsuario("admin@clinic.test", "41999990001");
            var login = await Kernel.Get<ServiceUsuarioAuth>().Login(new Pelnerex.SharedKernel.Auth.Domain.Model.Dtos.LoginRequest { Login = UsuarioAuth.Login, Password = Senha });
            // From here on, service calls run as the logged-in admin rather than with the app
            // token.
            TokenProvider.TokenString = login.Token;
        }

        private static string StringHelperDataBase(string cnpj) =>
            Pelnerex.SharedKernel.Domain.Model.Helpers.StringHelper.GetDataBaseName("sktest clinic", cnpj);

        /// <summary>
        /// ServiceAuthOld.InsertUsuario with the contract's admin profile.
        /// </summary>
        public async Task<UsuarioAuth> InsertUsuario(string login, string celular)
        {
            // First throws if the contract has no profile with this name, which fails the caller.
            var perfil = ContratoAuth.Perfis.First(p => p.Nome == PerfilAuth.NomePerfilAdminiistrador);
            // The anonymous object is serialized and reparsed so InsertUsuario receives a
            // JsonDocument, with camelCase property names as written.
            return await Kernel.Get<ServiceAuthOld>().InsertUsuario(JsonDocument.Parse(JsonSerializer.Serialize(new
            {
                nome = "USUARIO " + login.ToUpper(), celularNumero = celular, login, senha = Senha,
                usuarioPerfis = new[] { new { perfilAuth = new { id = perfil.Id } } }
            })), "tests", TokenProvider.GetConnectionAuth());
        }

        /// <summary>
        /// One value from a database, through plain Npgsql (parameters @p0, @p1...).
        /// </summary>
        public object Scalar(string database, string sql, params object[] args)
        {
            using var connection = new NpgsqlConnection(HelperRepository.GetConnectionString(TokenProvider.NewConnection(database, null), false));
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            // Each argument binds by position: the first argument to p0, the second to p1, and so
            // on.
            for (var i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("p" + i, args[i]);
            return command.ExecuteScalar();
        }

        /// <summary>
        /// Each read of this property creates a new Connection to the tenant database.
        /// </summary>
        public Connection TenantConnection => TokenProvider.NewConnection(ContratoAuth.DataBase, AppSettings.DomainAssembly);

        public async Task DisposeAsync()
        {
            // The reverse order drops the tenant database first, then the template, then auth.
            foreach (var database in _databases.AsEnumerable().Reverse())
                await ExampleHost.DropDatabase(TokenProvider, database);
        }
    }

    /// <summary>
    /// Test classes marked with the "database" collection share one DatabaseFixture instance.
    /// </summary>
    [CollectionDefinition("database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
