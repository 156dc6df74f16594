/*
 * Integration tests on the tenant database, run through services acting with the fixture admin's
 * token. They cover Pessoa insert, update and delete with validation and an audit row, and OData
 * filtering, ordering, paging, projection, expansion and metaphone matching. They also cover
 * clinic users that get auth logins and profiles, agenda hours, and the lot-number sequence.
 * Inserted rows stay in the shared database, so each test uses its own name prefix and filters or
 * counts by it. Seed rows are created only when a count finds them missing.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.DependencyInjector;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.NHibernate.Repositories;
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Pelnerex.SharedKernel.NHibernate.Tests
{
    /// <summary>
    /// The tenant database with the admin user's token: ServicePessoa, GetOdata, ServiceSequence.
    /// </summary>
    [Collection("database")]
    public class ClinicTests
    {
        private readonly DatabaseFixture _fixture;

        public ClinicTests(DatabaseFixture fixture) => _fixture = fixture;

        /// <summary>
        /// Builds a company-style record: the name becomes NomeFantasia, and with ' LTDA' added it
        /// becomes RazaoSocial. The address is fixed except for the city.
        /// </summary>
        private static Pessoa NewPessoa(string nome, string cnpj, string municipio = "CURITIBA") => new()
        {
            RazaoSocial = nome + " LTDA",
            NomeFantasia = nome,
            CpfCnpj = cnpj,
            Endereco = new Endereco { Logradouro = "RUA C", Numero = "3", Bairro = "CENTRO", Municipio = municipio, Uf = "PR", Cep = "80000000" }
        };

        /// <summary>
        /// Counts by exact NomeFantasia with raw SQL outside the service, so it sees what was
        /// actually written.
        /// </summary>
        private long CountPessoas(string nomeFantasia) =>
            (long)_fixture.Scalar(_fixture.ContratoAuth.DataBase, "select count(*) from Pessoa where NomeFantasia = @p0", nomeFantasia);

        [Fact]
        public async Task PessoaInsert_IsStoredWithAnAuditRow()
        {
            // The CNPJ is given masked. The stored value must be digits only, and the person must
            // be typed as PessoaJuridica.
            var pessoa = NewPessoa("PESSOA INSERIDA", "12.345.678/0001-95");

            await Kernel.Get<ServicePessoa>().Insert(pessoa);

            var stored = await Kernel.Get<ServicePessoa>().Get(pessoa.Id);
            Assert.Equal("12345678000195", stored.CpfCnpj);
            Assert.Equal(TipoPessoa.PessoaJuridica, stored.TipoPessoa);
            Assert.Equal("CURITIBA", stored.Endereco.Municipio);
            // The audit row is read through its own session on the tenant connection, matched by
            // entity name and id. It must record an insert made by the admin login.
            using var session = new HelperRepository().OpenSession(_fixture.TenantConnection);
            var log = await session.GetQueryRepository<LogEntidade>().Get(x => x.NomeEntidade == "Pessoa" && x.EntidadeId == pessoa.Id);
            Assert.Equal(TipoLog.Insert, log.Tipo);
            Assert.Equal("admin@clinic.test", log.LoginUsuario);
        }

        [Theory]
        [InlineData("PESSOA CNPJ INVALIDO", "23456789000196", "validation.pessoa.cpfCnpj.invalido")]
        [InlineData("PESSOA CNPJ REPETIDO", "23456789000195", "validation.pessoa.cpfCnpj.existente")]
        public async Task PessoaInsert_RefusesInvalidAndRepeatedCnpj(string nome, string cnpj, string erro)
        {
            // The original is inserted only once, so both theory cases and reruns find it instead
            // of hitting the duplicate check themselves.
            if (CountPessoas("PESSOA ORIGINAL") == 0)
                await Kernel.Get<ServicePessoa>().Insert(NewPessoa("PESSOA ORIGINAL", "23456789000195"));

            // The two CNPJs differ only in the last check digit: ...95 is valid but already taken,
            // and ...96 is invalid. Exactly one message must come back, and no row may be written.
            var ex = await Assert.ThrowsAsync<ValidatorException>(() => Kernel.Get<ServicePessoa>().Insert(NewPessoa(nome, cnpj)));

            Assert.Equal(new[] { erro }, ex.Errors.Select(e => e.ErrorMessage).ToArray());
            Assert.Equal(0L, CountPessoas(nome));
        }

        [Fact]
        public async Task PessoaUpdate_ChangesDataAlteracao()
        {
            var pessoa = NewPessoa("PESSOA ALTERADA", "34567890000130");
            await Kernel.Get<ServicePessoa>().Insert(pessoa);
            var stored = await Kernel.Get<ServicePessoa>().Get(pessoa.Id);
            // The timestamp is taken from a fresh read before the change, so the comparison uses
            // the stored value.
            var antes = stored.DataAlteracao;
            stored.TelefoneCelular = "41988887777";

            await Kernel.Get<ServicePessoa>().Update(stored);

            var after = await Kernel.Get<ServicePessoa>().Get(pessoa.Id);
            Assert.Equal("41988887777", after.TelefoneCelular);
            // The check is strictly greater, so the update must set a new DataAlteracao rather
            // than keep the old one.
            Assert.True(after.DataAlteracao > antes);
        }

        [Fact]
        public async Task PessoaDelete_RemovesIt()
        {
            var pessoa = NewPessoa("PESSOA EXCLUIDA", "45678901000175");
            await Kernel.Get<ServicePessoa>().Insert(pessoa);

            await Kernel.Get<ServicePessoa>().Delete(pessoa.Id);

            // Both the service and a direct SQL count must find the row gone.
            Assert.Null(await Kernel.Get<ServicePessoa>().Get(pessoa.Id));
            Assert.Equal(0L, CountPessoas("PESSOA EXCLUIDA"));
        }

        [Fact]
        public async Task GetOdata_FiltersOrdersPagesAndCounts()
        {
            await Kernel.Get<ServicePessoa>().Insert(NewPessoa("ODATA A", "56789012000100"));
            await Kernel.Get<ServicePessoa>().Insert(NewPessoa("ODATA B", "67890123000116", "LONDRINA"));
            await Kernel.Get<ServicePessoa>().Insert(NewPessoa("ODATA C", "78901234000105"));

            // The three ODATA rows sorted descending are C, B, A. Skipping 1 and taking 2 leaves B
            // and A, while $count still reports all 3 matches. $select keeps only nomeFantasia, so
            // cpfCnpj is absent.
            var page = await Kernel.Get<ServicePessoa>().GetOdata("$filter=startswith(nomeFantasia,'ODATA ')&$orderby=nomeFantasia desc&$top=2&$skip=1&$count=true&$select=nomeFantasia");
            // endereco/municipio reaches into the address component. No $count is asked for, so
            // the count property is missing.
            var path = await Kernel.Get<ServicePessoa>().GetOdata("$filter=startswith(nomeFantasia,'ODATA ') and endereco/municipio eq 'LONDRINA'");

            Assert.Equal(3, page.GetProperty("@odata.count").GetInt32());
            Assert.Equal(new[] { "ODATA B", "ODATA A" }, page.GetProperty("value").EnumerateArray().Select(p => p.GetProperty("nomeFantasia").GetString()).ToArray());
            Assert.False(page.GetProperty("value")[0].TryGetProperty("cpfCnpj", out _));
            Assert.False(path.TryGetProperty("@odata.count", out _));
            Assert.Equal("67890123000116", path.GetProperty("value").EnumerateArray().Single().GetProperty("cpfCnpj").GetString());
        }

        /// <summary>
        /// The cases cover an enum by name and by number (2 picks the CNPJ row), comparisons with
        /// null, not with endswith, grouping with a navigation path, date literals with and without
        /// time and zone, and tolower.
        /// </summary>
        [Theory]
        [InlineData("tipoPessoa eq 'PessoaFisica'", "FILTRO UM")]
        [InlineData("tipoPessoa eq 2", "FILTRO DOIS")]
        [InlineData("telefoneFixo eq null", "FILTRO DOIS")]
        [InlineData("telefoneFixo ne null and not endswith(razaoSocial,'DOIS LTDA')", "FILTRO UM")]
        [InlineData("(endereco/municipio eq 'LONDRINA' or cpfCnpj eq '12345678909') and dataInclusao ge 2020-01-01", "FILTRO UM,FILTRO DOIS")]
        [InlineData("dataInclusao lt 2020-01-01T00:00:00Z or tolower(nomeFantasia) eq 'filtro um' and id gt 0", "FILTRO UM")]
        public async Task GetOdata_TranslatesTheFilterOperators(string filter, string nomes)
        {
            // FILTRO UM holds a CPF, is in CURITIBA and has a landline. FILTRO DOIS holds a CNPJ,
            // is in LONDRINA and has no landline. Both are seeded once for all the cases.
            if (CountPessoas("FILTRO UM") == 0)
            {
                var um = NewPessoa("FILTRO UM", "123.456.789-09");
                um.TelefoneFixo = "4133334444";
                await Kernel.Get<ServicePessoa>().Insert(um);
                await Kernel.Get<ServicePessoa>().Insert(NewPessoa("FILTRO DOIS", "11.444.777/0001-61", "LONDRINA"));
            }

            // The outer startswith limits every case to the two seeded rows, the parentheses keep
            // a case's own or inside it, and metaphone=false turns off metaphone matching.
            var result = await Kernel.Get<ServicePessoa>().GetOdata($"$filter=startswith(nomeFantasia,'FILTRO ') and ({filter})&$orderby=nomeFantasia desc&metaphone=false");

            Assert.Equal(nomes.Split(','), result.GetProperty("value").EnumerateArray().Select(p => p.GetProperty("nomeFantasia").GetString()).ToArray());
        }

        [Fact]
        public async Task ServiceAdministradorGetOdata_ReturnsOnlyAdministrators()
        {
            // Both users are saved through the generic service for their class, and the
            // administrator also gets a mobile contact for $expand to return.
            var profissional = new Profissional { Nome = "EQUIPE PROFISSIONAL", Login = "prof@clinic.test", Senha = "Senha@123" };
            var administrador = new Administrador { Nome = "EQUIPE ADMINISTRADOR", Login = "adm@clinic.test", Senha = "Senha@123" };
            administrador.AddContato(TipoContato.Celular, "41977776666");
            await Kernel.Get<ServiceUsuarioClinic<Profissional>>().Insert(profissional);
            await Kernel.Get<ServiceUsuarioClinic<Administrador>>().Insert(administrador);

            // Both users share the EQUIPE prefix, so a single result shows that
            // ServiceAdministrador keeps only Administrador rows.
            var result = await Kernel.Get<ServiceAdministrador>().GetOdata("$filter=startswith(nome,'EQUIPE ')&$expand=contatos");

            var usuario = result.GetProperty("value").EnumerateArray().Single();
            Assert.Equal("EQUIPE ADMINISTRADOR", usuario.GetProperty("nome").GetString());
            Assert.Equal("Administrador", usuario.GetProperty("tipo").GetString());
            // the expanded children, without their back-reference (not expanded)
            var contato = usuario.GetProperty("contatos").EnumerateArray().Single();
            Assert.Equal("41977776666", contato.GetProperty("descricao").GetString());
            Assert.False(contato.TryGetProperty("usuarioClinic", out _));
            // Collections not named in $expand, such as secoesProntuario, must be absent.
            Assert.False(usuario.TryGetProperty("secoesProntuario", out _));
            // Inserting a clinic user with a login also creates its UsuarioAuth in the auth
            // database, and the stored Tipo column holds the subclass name.
            Assert.NotEqual(0L, profissional.UsuarioId);
            Assert.Equal(1L, _fixture.Scalar("sktest_auth", "select count(*) from UsuarioAuth where Id = @p0 and Login = 'adm@clinic.test'", administrador.UsuarioId));
            Assert.Equal("Profissional", _fixture.Scalar(_fixture.ContratoAuth.DataBase, "select Tipo from UsuarioClinic where Id = @p0", profissional.Id));
        }

        [Fact]
        public async Task ServiceProfissionalGetOdata_ASecretarySeesOnlyLinkedProfessionals()
        {
            var vinculado = new Profissional { Nome = "VINCULO PROFISSIONAL UM" };
            var secretaria = new Secretaria { Nome = "VINCULO SECRETARIA", Login = "vinculo@clinic.test", Senha = DatabaseFixture.Senha };
            await Kernel.Get<ServiceUsuarioClinic<Profissional>>().Insert(vinculado);
            await Kernel.Get<ServiceUsuarioClinic<Profissional>>().Insert(new Profissional { Nome = "VINCULO PROFISSIONAL DOIS" });
            await Kernel.Get<ServiceSecretaria>().Insert(secretaria);
            // The fixture's admin token is rewritten to the secretary's user and profile link, and
            // the service is pointed at it, so later queries run as the secretary.
            var token = await _fixture.TokenProvider.GetToken();
            token.UsuarioAuthId = secretaria.UsuarioId;
            token.UsuarioPerfilAuthId = (long)_fixture.Scalar("sktest_auth", "select Id from UsuarioPerfilAuth where UsuarioAuth_Id = @p0", secretaria.UsuarioId);
            var service = Kernel.Get<ServiceProfissional>();
            service.SetConnection(token);
            string[] Nomes(JsonElement result) => result.GetProperty("value").EnumerateArray().Select(p => p.GetProperty("nome").GetString()).ToArray();

            // Before any link exists, the secretary sees neither professional.
            var semVinculo = await service.GetOdata("$filter=startswith(nome,'VINCULO ')");
            // The link is written directly through a repository rather than through a service.
            using (var session = new HelperRepository().OpenSession(_fixture.TenantConnection))
                await session.GetRepository<ContratadoSecretaria>().Insert(new ContratadoSecretaria { Contratado = vinculado, Secretaria = secretaria });
            // The extra or-branch checks that the secretary restriction still wraps a filter that
            // has its own or, since only the linked professional may come back.
            var comVinculo = await service.GetOdata("$filter=startswith(nome,'VINCULO ') or nome eq 'NINGUEM'");

            Assert.Empty(Nomes(semVinculo));
            Assert.Equal(new[] { "VINCULO PROFISSIONAL UM" }, Nomes(comVinculo));
        }

        [Fact]
        public async Task UsuarioClinicUpdate_ANewLoginGetsTheProfileOfItsType()
        {
            // The user is inserted without a login, and the update adds login and password
            // afterwards.
            var inserido = new Profissional { Nome = "PROFISSIONAL SEM LOGIN" };
            await Kernel.Get<ServiceUsuarioClinic<Profissional>>().Insert(inserido);
            var profissional = await Kernel.Get<ServiceUsuarioClinic<Profissional>>().Get(inserido.Id);
            profissional.Login = "sem.login@clinic.test";
            profissional.Senha = DatabaseFixture.Senha;

            await Kernel.Get<ServiceUsuarioClinic<Profissional>>().Update(profissional);

            // The auth link created for the new login must point to the profile named after the
            // class, here Profissional.
            Assert.Equal("Profissional", _fixture.Scalar("sktest_auth", "select p.Nome from UsuarioPerfilAuth u join PerfilAuth p on p.Id = u.PerfilAuth_Id where u.UsuarioAuth_Id = @p0", profissional.UsuarioId));
        }

        [Fact]
        public async Task UsuarioClinicAgendaInsert_TakesHoursListedOutOfTimeOrder()
        {
            var profissional = new Profissional { Nome = "AGENDA PROFISSIONAL" };
            await Kernel.Get<ServiceUsuarioClinic<Profissional>>().Insert(profissional);
            var agenda = new UsuarioClinicAgenda { Descricao = "AGENDA TARDE E MANHA" };
            agenda.Profissionais.Add(new AgendaProfissional { Profissional = profissional });
            // The afternoon block is listed before the morning one for the same Monday, and both
            // rows must still be stored.
            foreach (var (inicio, fim) in new[] { (14, 18), (8, 12) })
                agenda.Dias.Add(new UsuarioClinicAgendaDia { DiaSemana = DiaSemana.Segunda, HoraInicial = new DateTime(2000, 1, 1, inicio, 0, 0), HoraFinal = new DateTime(2000, 1, 1, fim, 0, 0) });

            await Kernel.Get<ServiceUsuarioClinicAgenda>().Insert(agenda);

            Assert.Equal(2L, _fixture.Scalar(_fixture.ContratoAuth.DataBase, "select count(*) from UsuarioClinicAgendaDia where UsuarioClinicAgenda_Id = @p0", agenda.Id));
        }

        [Fact]
        public async Task RepositoryGetOdata_MatchesANameSpelledDifferentlyThroughItsMetaphone()
        {
            // The name is stored as LUIZ SOUZA and searched as 'luis sousa'. A plain contains
            // finds nothing, while the default query, with metaphone on, matches it.
            using (var session = new HelperRepository().OpenSession(_fixture.TenantConnection))
                await session.GetRepository<Beneficiario>().Insert(new Beneficiario { Nome = "LUIZ SOUZA" });

            // A separate session does the reading, after the insert's session has been disposed.
            using var query = new HelperRepository().OpenSession(_fixture.TenantConnection);
            var filter = "$filter=contains(tolower(nome),tolower('luis sousa'))";
            var found = await query.GetQueryRepository<Beneficiario>().GetOdata(filter);
            var plain = await query.GetQueryRepository<Beneficiario>().GetOdata(filter + "&metaphone=false");

            Assert.Equal("LUIZ SOUZA", found.GetProperty("value").EnumerateArray().Single().GetProperty("nome").GetString());
            Assert.Empty(plain.GetProperty("value").EnumerateArray());
        }

        [Fact]
        public async Task ServiceSequence_GivesTheDateAndTheNextNumber()
        {
            // Each number starts with today's date as yyMMdd, six characters, followed by a
            // counter.
            var primeiro = await Kernel.Get<ServiceSequence>().GetNextNumeroLote();
            var segundo = await Kernel.Get<ServiceSequence>().GetNextNumeroLote();

            var hoje = DateTime.Now.ToString("yyMMdd");
            Assert.StartsWith(hoje, primeiro);
            // Substring(6) drops the date prefix, so a counter of 7 from the first call must be
            // followed by 8.
            Assert.Equal(long.Parse(primeiro.Substring(6)) + 1, long.Parse(segundo.Substring(6)));
        }
    }
}
