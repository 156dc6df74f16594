/*
 * Round trips of the generic CRUD and query services against the test database. NovoContrato saves
 * a new Empresa and AppDeploy, then a Contrato with two Perfis, tagging names, CnpjCpf and
 * AppToken with Ambiente.Marca so each call gives distinct values; every test starts from it. The
 * tests then read, change, delete and validate that graph through ServicoCrud, ServicoConsulta,
 * ServicoPermissao and ServicoContrato, using raw SQL through Ambiente for rows the services are
 * not asked to create. One RepositorioHelper is shared by all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Auth.Dominio.Servicos;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Ioc;
using Xunit;

namespace Fenbetec.Repositorio.Tests
{
    public class CrudTests
    {
        private static readonly RepositorioHelper Helper = new RepositorioHelper();

        public static Contrato NovoContrato()
        {
            var marca = Ambiente.Marca();
            var empresa = new Empresa
            {
                RazaoSocial = "Empresa " + marca, NomeFantasia = "E " + marca, CnpjCpf = marca,
                IeRg = "123", TipoPessoa = TipoPessoa.Juridica, Cep = "01001000", Endereco = "Rua A", NumeroEndereco = "1"
            };
            var app = new AppDeploy { Nome = "App " + marca, UrlLogo = "http://127.0.0.1/logo.png", AppToken = marca };
            // Empresa and AppDeploy are saved first so the Contrato refers to rows that already
            // have ids.
            Assert.True(new ServicoCrud<Empresa>(Helper).Inclui(empresa, "teste"));
            Assert.True(new ServicoCrud<AppDeploy>(Helper).Inclui(app, "teste"));

            var contrato = new Contrato { Empresa = empresa, AppDeploy = app, Periodo = new Periodo(new DateTime(2024, 1, 1), new DateTime(2099, 12, 31)) };
            contrato.Perfis.Add(new Perfil { Nome = "Admin" });
            contrato.Perfis.Add(new Perfil { Nome = "Leitor" });
            var servico = new ServicoCrud<Contrato>(Helper);
            // On failure the assertion message lists the service's Mensagens, which tell why
            // Inclui refused.
            Assert.True(servico.Inclui(contrato, "teste"), string.Join("; ", servico.Mensagens.Select(m => m.Mensagem)));
            return contrato;
        }

        [Fact]
        public void ContratoGraphRoundTripsThroughIncluiRetornaAlteraExclui()
        {
            var contrato = NovoContrato();
            var servico = new ServicoCrud<Contrato>(Helper);

            var lido = servico.Retorna(contrato.Id);
            Assert.Equal(contrato.Empresa.RazaoSocial, lido.Empresa.RazaoSocial);
            Assert.Equal(contrato.AppDeploy.AppToken, lido.AppDeploy.AppToken);
            Assert.Equal(new DateTime(2099, 12, 31), lido.Periodo.Fim);
            // Perfis are sorted before comparing because the read does not fix their order; the
            // next check expects each Perfil's Contrato to be the very object that was loaded.
            Assert.Equal(new[] { "Admin", "Leitor" }, lido.Perfis.Select(p => p.Nome).OrderBy(n => n));
            Assert.All(lido.Perfis, p => Assert.Same(lido, p.Contrato));

            var versao = lido.Version;
            lido.UrlBase = "http://127.0.0.1/app";
            Assert.True(servico.Altera(lido, "teste"));
            // Altera is expected to raise Version by exactly one.
            Assert.Equal(versao + 1, servico.Retorna(contrato.Id).Version);

            Assert.NotNull(servico.Exclui(contrato.Id, "teste"));
            Assert.Null(servico.Retorna(contrato.Id));
            // No Perfil left for the id means deleting the Contrato removed its Perfis too.
            Assert.Equal(0, new ServicoConsulta<Perfil>(Helper).Count(p => p.Contrato.Id == contrato.Id));
        }

        [Fact]
        public void PermissaoWithPerfilGivenByIdIsSavedAndQueuesAppRefresh()
        {
            var contrato = NovoContrato();
            // The Recurso row is inserted by SQL and loaded by its returned id, a bigint, hence
            // the cast to long.
            var recurso = new ServicoConsulta<Recurso>(Helper).Retorna((long)Ambiente.Sql("insert into recurso (version, appdeployid, nome, acao) values (1, @p0, @p1, 'Get') returning id", null, contrato.AppDeploy.Id, "Recurso" + Ambiente.Marca()));
            var servico = Kernel.Get<ServicoPermissao>();
            // The Perfil is given only by its Id, not as a loaded entity.
            var permissao = new Permissao { Perfil = new Perfil { Id = contrato.Perfis[0].Id }, Recurso = recurso };

            Assert.True(servico.Inclui(permissao, "teste"));
            permissao.Acesso = true;
            Assert.True(servico.Altera(permissao, "teste"));

            Assert.Empty(servico.Mensagens);
            Assert.True(new ServicoConsulta<Permissao>(Helper).Retorna(permissao.Id).Acesso);
            // After both Inclui and Altera exactly one pending Refresh (AtualizadoEm null) is
            // expected for the app, so two saves leave one queued refresh, not two.
            Assert.Equal(1, new ServicoConsulta<Refresh>(Helper).Count(r => r.AppDeploy.Id == contrato.AppDeploy.Id && r.AtualizadoEm == null));
        }

        [Fact]
        public void ExisteRegistroComparesNullableValueProperty()
        {
            var contrato = NovoContrato();
            var servico = new ServicoCrud<Contrato>(Helper);
            // CriadoEm is a nullable value property; the check is expected to answer false without
            // adding a message.
            Assert.False(servico.ExisteRegistro(contrato, "CriadoEm"));
            Assert.Empty(servico.Mensagens);
        }

        [Fact]
        public void LogOfInclusionAndDeletionRecordsChildIds()
        {
            var contrato = NovoContrato();
            // Expected form of the Perfis in the log: sorted ids in brackets, e.g. ids 41 and 42
            // give "[41,42]".
            var ids = "[" + string.Join(",", contrato.Perfis.Select(p => p.Id).OrderBy(i => i)) + "]";
            Assert.NotNull(new ServicoCrud<Contrato>(Helper).Exclui(contrato.Id, "teste"));

            var logs = new ServicoConsulta<LogEntidade>(Helper).Consulta(l => l.EntidadeId == contrato.Id && l.NomeEntidade == "Contrato");
            Func<TipoLog, LogPropriedade> perfis = tipo => logs.Single(l => l.Tipo == tipo).Propriedades.Single(p => p.NomePropriedade == "Perfis");
            // The same list is expected as the new value of the inclusion log and as the old value
            // of the deletion log.
            Assert.Equal(ids, perfis(TipoLog.Inclusao).ValorNovo);
            Assert.Equal(ids, perfis(TipoLog.Exclusao).ValorAntigo);
        }

        [Fact]
        public void ContratoValidaFlagsOnlyPeriodsThatIntersect()
        {
            var existente = NovoContrato();
            var servico = new ServicoContrato(Helper, null, null, null, null, null);
            var novo = new Contrato { Empresa = existente.Empresa, AppDeploy = existente.AppDeploy, Periodo = new Periodo(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31)) };
            const string sobreposto = "J\u00e1 existe um contrato cadastrado no per\u00edodo!";

            // 2020 lies wholly before the existing 2024 to 2099 period, so no overlap message is
            // expected.
            servico.Valida(novo);
            Assert.DoesNotContain(sobreposto, servico.Mensagens.Select(m => m.Mensagem));

            // With fim set to null the existing contract has no end, so a period in 2100 now
            // intersects it.
            Ambiente.Sql("update contrato set fim = null where id = @p0", null, existente.Id);
            novo.Periodo = new Periodo(new DateTime(2100, 1, 1), new DateTime(2100, 12, 31));
            servico.Valida(novo);
            Assert.Contains(sobreposto, servico.Mensagens.Select(m => m.Mensagem));
        }

        [Fact]
        public void TokenFillsFilterTemplateAndPathReachesReference()
        {
            var contrato = NovoContrato();
            var perfis = new ServicoConsulta<Perfil>(Helper);
            var partes = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("$filter", "contrato/id eq {{ContratoId}}"),
                new KeyValuePair<string, string>("$orderby", "nome desc")
            };

            // {{ContratoId}} in the filter is filled from the token, limiting the query to this
            // contract's two Perfis; "nome desc" puts Leitor before Admin.
            var resultado = perfis.ConsultaOData(perfis.ParseQueryStringPartsFromToken(partes, new Token { ContratoId = contrato.Id }));

            Assert.Equal(new[] { "Leitor", "Admin" }, resultado.d.results.Select(p => p.Nome));
        }
    }
}
