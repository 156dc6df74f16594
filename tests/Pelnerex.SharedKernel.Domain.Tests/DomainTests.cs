using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Memed.StandIn;
using Pelnerex.SharedKernel.Domain.Extensions;
using Pelnerex.SharedKernel.Domain.Memed;
using Pelnerex.SharedKernel.Domain.OData;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Memed;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using Xunit;

namespace Pelnerex.SharedKernel.Domain.Tests
{
    public class DomainTests
    {
        [Fact]
        public async Task ValidatorTraducao_RunsTheAnnotations()
        {
            var validator = new ValidatorTraducao();

            // A Traducao without Mensagem must fail on that property, and the same validator
            // passes once Mensagem is filled.
            var semMensagem = await validator.Validate(new Traducao { PtBr = "Olá" }, ValidationTypes.Insert);
            var completa = await validator.Validate(new Traducao { Mensagem = "data.ola", PtBr = "Olá" }, ValidationTypes.Insert);

            Assert.Contains(semMensagem.Errors, e => e.Property == nameof(Traducao.Mensagem));
            Assert.True(completa.IsValid);
        }

        [Fact]
        public void ConverterEntidadeParaJson_DescribesLogEntidade()
        {
            // The result is nested dictionaries: schema, then fields keyed by camelCase property
            // name, each with a type. The enum field tipo is typed number and lists its values
            // under definicao.
            var schema = (Dictionary<string, object>)ServicoDefinicao.ConverterEntidadeParaJson<LogEntidade>()["schema"];
            var fields = (Dictionary<string, object>)schema["fields"];

            Assert.Equal("date", ((Dictionary<string, object>)fields["dataHora"])["type"]);
            var tipo = (Dictionary<string, object>)fields["tipo"];
            Assert.Equal("number", tipo["type"]);
            var definicao = (List<Dictionary<string, object>>)tipo["definicao"];
            // The enum values are stored as ints, so TipoLog.Delete is compared by its numeric
            // value.
            Assert.Contains(definicao, d => (int)d["value"] == (int)TipoLog.Delete);
            Assert.Contains("nomeEntidade", fields.Keys);
        }

        [Fact]
        public void PredicateBuilder_Or_PassesAnItemMatchingEitherFilter()
        {
            var itens = new[] { "agenda.salvar", "paciente.nome", "convenio.plano" }.Select(m => new Traducao { Mensagem = m }).AsQueryable();

            // Starts from InitOr and adds two filters, once as an extension call and once as a
            // static call. The result keeps items that match either filter, in source order.
            var predicate = PredicateBuilderExtension.InitOr<Traducao>();
            predicate = predicate.Or(x => x.Mensagem.Contains("agenda"));
            predicate = PredicateBuilderExtension.Or(predicate, x => x.Mensagem.Contains("plano"));

            Assert.Equal(new[] { "agenda.salvar", "convenio.plano" }, itens.Where(predicate).Select(x => x.Mensagem));
        }

        [Fact]
        public async Task ServiceMemed_GetUsuario_RegistersOnceThenFindsTheSamePrescriber()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();

            using var memed = new MemedServer("chave", "segredo");
            memed.Start($"http://127.0.0.1:{port}/");
            var settings = new MemedSettings { DominioApi = $"http://127.0.0.1:{port}", ApiKey = "chave", SecretKey = "segredo" };
            var service = new ServiceMemed();

            var primeiro = await service.GetUsuario(new UsuarioMemed("ana@clinica.com", "Ana", "Souza", "01/02/1980", "SP", "12345"), settings);
            // The second call for the same person must return the same token as the first, along
            // with the stored surname.
            var segundo = await service.GetUsuario(new UsuarioMemed("ana@clinica.com", "Ana", "Souza", "01/02/1980", "SP", "12345"), settings);

            Assert.False(string.IsNullOrEmpty(primeiro.token));
            Assert.Equal(primeiro.token, segundo.token);
            Assert.Equal("Souza", segundo.sobrenome);
        }

        [Fact]
        public void ODataParts_KeepsAnEncodedAmpersandInTheFilterAcrossARoundTrip()
        {
            // %26 is an encoded ampersand, so it must decode to & inside Filter rather than split
            // the query. ToQueryString has to encode it again, because a reparse must give the
            // same Filter and Top.
            var parts = new ODataParts("?$filter=nome eq 'A %26 B'&$top=5");
            var again = new ODataParts(parts.ToQueryString());

            Assert.Equal(("nome eq 'A & B'", "5"), (parts.Filter, parts.Top));
            Assert.Equal(("nome eq 'A & B'", "5"), (again.Filter, again.Top));
        }
    }
}
