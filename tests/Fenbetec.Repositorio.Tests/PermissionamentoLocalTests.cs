/*
 * Checks permissions read locally from materialized views over the IAS database. The test turns on
 * PermissionamentoLocal and DeveDescobrirPermissoes in the static parameters and turns them off in
 * finally, as they stay in place for later tests.
 */
using System;
using Fenbetec.Auth.Dominio.Servicos;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Ioc;
using Xunit;

namespace Fenbetec.Repositorio.Tests
{
    public class PermissionamentoLocalTests
    {
        private static long NaIas(string sql, params object[] valores)
        {
            // Runs the insert on the fenbetec_ias database and returns the new row's id.
            return (long)Ambiente.Sql(sql + " returning id", "fenbetec_ias", valores);
        }

        [Fact]
        public void ViewsOverIasDatabaseSeePermissaoAfterRefresh()
        {
            // Reading Ambiente.Parametro runs Ambiente's static constructor, which starts the test
            // kernel before the flags change.
            Assert.NotNull(Ambiente.Parametro);
            var atual = ServicoParametro.ParametrosAtuais;
            atual.PermissionamentoLocal = atual.DeveDescobrirPermissoes = true;
            try
            {
                ServicoParametro.Erros.Clear();
                Kernel.Get<ServicoParametro>();
                Assert.Empty(ServicoParametro.Erros);
                // No such materialized view may have a definition mentioning password.
                Assert.Equal(0L, Ambiente.Sql("select count(*) from pg_matviews where matviewname like '%materialized' and definition ilike '%password%'"));

                var marca = Ambiente.Marca();
                var app = NaIas("insert into appdeploy (version, nome) values (1, @p0)", marca);
                var vencido = NaIas("insert into contrato (version, appdeployid, inicio, fim) values (1, @p0, @p1, @p2)", app, new DateTime(2020, 1, 1), new DateTime(2020, 12, 31));
                var perfil = NaIas("insert into perfil (version, contratoid, nome) values (1, @p0, 'Admin')", vencido);
                var recurso = NaIas("insert into recurso (version, appdeployid, nome, acao) values (1, @p0, @p1, 'Get')", app, "Recurso" + marca);
                NaIas("insert into permissao (version, perfilid, recursoid, acesso) values (1, @p0, @p1, true)", perfil, recurso);
                var permissoes = Kernel.Get<ServicoPermissionamentoLocal>();
                // Before the refresh the new permission is not yet visible.
                Assert.False(permissoes.ValidaPermissao(perfil, "recurso" + marca, "GET", null));

                Assert.True(Kernel.Get<ServicoRefresh>().RefreshPermissoesLocais());

                // The match ignores case in name and action ("recurso" against "Recurso", "GET"
                // against 'Get'), yet Post is refused, and the contract that ended in 2020 fails
                // ValidaContrato even though its permission holds.
                Assert.True(permissoes.ValidaPermissao(perfil, "recurso" + marca, "GET", null));
                Assert.False(permissoes.ValidaPermissao(perfil, "recurso" + marca, "Post", null));
                Assert.False(permissoes.ValidaContrato(vencido));
            }
            finally
            {
                atual.PermissionamentoLocal = atual.DeveDescobrirPermissoes = false;
            }
        }
    }
}
