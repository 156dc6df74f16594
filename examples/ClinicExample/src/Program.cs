/*
 * Drives the whole example against a live PostgreSQL server. It loads settings, starts the Kernel
 * with the host bindings, rebuilds the auth and template databases, then calls the auth services
 * and the clinic steps in an order where each step uses ids and tokens from the ones before.
 * tokenProvider.TokenString is switched along the way: first to the app token once the AppAuth
 * exists, later to the user's JWT. The list of databases grows when the contract creates a tenant
 * database, and the finally block drops every name in it in reverse, whether the run ends normally
 * or throws.
 */
using ClinicExample.Host;
using Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.DependencyInjector;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.NHibernate.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace ClinicExample
{
    /// <summary>
    /// Builds the auth and template databases, then: app, client and plan; a contract (which clones the
    /// tenant database); a user and its logins; a clinic CRUD and an OData query. Drops what it made.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Returns 0 on success. A failure leaves Main as an exception after the cleanup in
        /// finally, rather than as a return code.
        /// </summary>
        public static async Task<int> Main()
        {
            var appSettings = ExampleHost.LoadSettings();
            var tokenProvider = ExampleHost.Start(appSettings);
            // Seeded before anything is built, so the finally block covers these two databases
            // even if building them fails halfway.
            var databases = new List<string> { appSettings.ConnectionSettings.AuthDataBase, appSettings.ConnectionSettings.AppDataBase };
            try
            {
                // Dropping first clears what an interrupted earlier run left behind.
                foreach (var database in databases)
                    await ExampleHost.DropDatabase(tokenProvider, database);

                Console.WriteLine("1. schemas");
                // The auth database gets no SQL files; only the template database gets
                // clinic-views.sql.
                await ExampleHost.BuildDatabase(tokenProvider, appSettings.ConnectionSettings.AuthDataBase, TokenProvider.AuthDomainAssembly);
                Console.WriteLine($"   auth database {appSettings.ConnectionSettings.AuthDataBase}");
                // This template database is the one named in AppAuth.TemplateDb below.
                await ExampleHost.BuildDatabase(tokenProvider, appSettings.ConnectionSettings.AppDataBase, appSettings.DomainAssembly,
                    SchemaBuilder.SqlFile("clinic-views.sql"));
                Console.WriteLine($"   template database {appSettings.ConnectionSettings.AppDataBase}");

                Console.WriteLine("2. app, client, plan");
                var appAuth = new AppAuth
                {
                    Nome = "skex clinic",
                    TipoApp = TipoApp.Linha,
                    TemplateDb = appSettings.ConnectionSettings.AppDataBase,
                    UrlApp = "http://127.0.0.1/clinic",
                    AppDomainAssembly = appSettings.DomainAssembly,
                    EmailSuporte = "suporte@clinic.example",
                    Smtp = new SmtpSettings("127.0.0.1", "clinic", "clinic", 25)
                };
                appAuth.Smtp.Remetente.Nome = "Clinic";
                appAuth.Smtp.Remetente.Email = "noreply@clinic.example";
                await Kernel.Get<ServiceAppAuth>().Insert(appAuth);
                // the app this host is: its id, then its app token
                appSettings.Id = appAuth.Id;
                // NewAppToken signs appSettings.Id, so the Id must be set on the line above before
                // the token is made. The calls from here on run under this app token.
                tokenProvider.TokenString = ExampleHost.NewAppToken(appSettings);
                Console.WriteLine($"   AppAuth {appAuth.Id} {appAuth.Nome}");

                var clienteAuth = new ClienteAuth
                {
                    RazaoSocial = "CLINICA EXEMPLO LTDA",
                    NomeFantasia = "CLINICA EXEMPLO",
                    CnpjCpf = "11222333000181",
                    TipoPessoa = TipoPessoa.PessoaJuridica,
                    Endereco = new Endereco { Logradouro = "RUA A", Numero = "10", Bairro = "CENTRO", Municipio = "CURITIBA", Uf = "PR", Cep = "80000000" }
                };
                await Kernel.Get<ServiceClienteAuth>().Insert(clienteAuth);
                Console.WriteLine($"   ClienteAuth {clienteAuth.Id} {clienteAuth.NomeFantasia}");

                // A fixed plan with one price band covering 1 to 10 users at a value of 100.
                var planoAuth = new PlanoAuth { AppAuth = appAuth, Descricao = "PLANO EXEMPLO", TipoPlano = TipoPlano.Fixo, StorageMaximoUso = 1000 };
                planoAuth.Faixas.Add(new PlanoFaixaAuth { PlanoAuth = planoAuth, QuantidadeMinimaUsuario = 1, QuantidadeMaximaUsuario = 10, ValorFaixa = 100 });
                await Kernel.Get<ServicePlanoAuth>().Insert(planoAuth);
                Console.WriteLine($"   PlanoAuth {planoAuth.Id} {planoAuth.Descricao}");

                Console.WriteLine("3. contract");
                // The app and client are passed as new objects that carry only their Ids.
                var contratoAuth = new ContratoAuth(new AppAuth { Id = appAuth.Id }, new ClienteAuth { Id = clienteAuth.Id }, null, null);
                await Kernel.Get<ServiceContratoAuth>().Insert(contratoAuth);
                // Added right after the insert, so the finally block drops the tenant database
                // even when a later step fails.
                databases.Add(contratoAuth.DataBase);
                Console.WriteLine($"   ContratoAuth {contratoAuth.Id}: database {contratoAuth.DataBase}, profiles {string.Join(", ", contratoAuth.Perfis.Select(p => p.Nome))}");

                Console.WriteLine("4. user and logins");
                // First throws if none of the profiles created with the contract has that name.
                var perfilAdmin = contratoAuth.Perfis.First(p => p.Nome == PerfilAuth.NomePerfilAdminiistrador);
                var serviceAuthOld = Kernel.Get<ServiceAuthOld>();
                // The user is sent as JSON: an anonymous object serialized with camelCase names,
                // then parsed into a JsonDocument, with the admin profile linked by its id.
                var usuarioAuth = await serviceAuthOld.InsertUsuario(JsonDocument.Parse(JsonSerializer.Serialize(new
                {
                    nome = "ADMIN EXEMPLO",
                    celularNumero = "41999990000",
                    login = "admin@clinic.example",
                    senha = "Senha@123",
                    usuarioPerfis = new[] { new { perfilAuth = new { id = perfilAdmin.Id } } }
                })), "example", tokenProvider.GetConnectionAuth());
                Console.WriteLine($"   UsuarioAuth {usuarioAuth.Id} {usuarioAuth.Login}");

                var loginOld = await serviceAuthOld.Login(JsonDocument.Parse(JsonSerializer.Serialize(new
                {
                    Login = "admin@clinic.example", Senha = "Senha@123", AppToken = appAuth.Id.ToString()
                })));
                // The login result is read by reflection for its Token property.
                var tokenOld = (string)loginOld.GetType().GetProperty("Token").GetValue(loginOld);
                // This token is checked against the AppAuth's own Secret, not the settings'
                // Secret.
                var payloadOld = TokenGenerator.Decode<TokenAuthOld>(tokenOld, appAuth.Secret);
                Console.WriteLine($"   AuthOld.Login: UsuarioId {payloadOld.UsuarioId}, ContratoId {payloadOld.ContratoId}, Contratos [{string.Join(",", payloadOld.Contratos)}]");
                var usuarioOld = await serviceAuthOld.GetUsuario(payloadOld.UsuarioId, appAuth.Id.ToString());
                var perfisOld = (IEnumerable<UsuarioPerfilAuth>)usuarioOld.GetType().GetProperty("UsuarioPerfis").GetValue(usuarioOld);
                Console.WriteLine($"   AuthOld.GetUsuario: {usuarioOld.GetType().GetProperty("Login").GetValue(usuarioOld)}, profiles {string.Join(", ", perfisOld.Select(p => p.Descricao))}");

                var login = await Kernel.Get<ServiceUsuarioAuth>().Login(new LoginRequest { Login = "admin@clinic.example", Password = "Senha@123" });
                // From here on, GetToken decodes this JWT with the settings' Secret, so a token
                // signed with another key throws at the next line.
                tokenProvider.TokenString = login.Token;
                var token = await tokenProvider.GetToken();
                // Context is the tenant database name, which TokenProvider.GetConnection uses as
                // the database of the tenant connection.
                Console.WriteLine($"   UsuarioAuth.Login: tenant {token.Context}, user {token.UsuarioAuthId}, profile {token.UsuarioPerfilAuthId}");

                try
                {
                    // A wrong password is expected as ValidatorException. Any other exception type
                    // skips the clinic steps and goes straight to cleanup.
                    await Kernel.Get<ServiceUsuarioAuth>().Login(new LoginRequest { Login = "admin@clinic.example", Password = "errada" });
                }
                catch (ValidatorException ex)
                {
                    Console.WriteLine($"   wrong password: {string.Join(", ", ex.Errors.Select(e => e.ErrorMessage))}");
                }

                // Runs under the user's JWT set above.
                await ClinicSteps.Run();
                Console.WriteLine("done");
                return 0;
            }
            finally
            {
                // Drops in the reverse order of creation: the tenant database, then the template,
                // then auth.
                foreach (var database in databases.AsEnumerable().Reverse())
                    await ExampleHost.DropDatabase(tokenProvider, database);
                Console.WriteLine($"dropped {string.Join(", ", databases)}");
            }
        }
    }
}
