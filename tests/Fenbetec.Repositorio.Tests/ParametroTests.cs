/*
 * Checks the parameter service that the kernel builds at start-up against the seeded database. It
 * covers the loaded Parametro and translations, saving the Parametro with an audit log entry, the
 * failure when no row is active, and that the NHibernate mappings match the schema.
 * ParametrosAtuais is shared static state, so the test that clears it restores it in a finally
 * block.
 */
using System;
using System.Linq;
using System.Reflection;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Ioc;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace Fenbetec.Repositorio.Tests
{
    public class ParametroTests
    {
        [Fact]
        public void KernelBuiltServiceLoadsSeededParametroAndTraducao()
        {
            Assert.NotNull(Ambiente.Parametro);
            Assert.Equal("fenbetec-app", ServicoParametro.ParametrosAtuais.AppToken);
            Assert.Equal("fenbetec_ias", ServicoParametro.ParametrosAtuais.ConfiguracaoCache.BaseDados);
            Assert.Equal("public", ServicoParametro.ParametrosAtuais.SchemaApp);
            Assert.Contains(ServicoParametro.Traducao, t => t.Mensagem == "menu.mensagem.registro.nao.encontrado");
        }

        [Fact]
        public void FinalizarSavesParametroAndWritesLogEntidade()
        {
            var logs = new ServicoConsulta<LogEntidade>(new RepositorioHelper());
            // Counting before and after makes log rows left from earlier runs irrelevant.
            var antes = logs.Count(x => x.NomeEntidade == "Parametro");
            var versao = ServicoParametro.ParametrosAtuais.Version;

            Ambiente.Parametro.FinalizarParametrosInicializacao();

            Assert.Empty(Ambiente.Parametro.Mensagens);
            Assert.Equal(antes + 1, logs.Count(x => x.NomeEntidade == "Parametro"));
            // A higher Version shows the row was written. The newest Parametro log entry must list
            // UltimaAlteracao exactly once among its properties.
            Assert.True(ServicoParametro.ParametrosAtuais.Version > versao);
            Assert.Equal(1, logs.Consulta(x => x.NomeEntidade == "Parametro", x => x.Id, Fenbetec.Dominio.ObjetosValor.TipoOrdenacao.Descendente).First().Propriedades.Count(p => p.NomePropriedade == "UltimaAlteracao"));
        }

        [Fact]
        public void WithoutActiveParametroConstructionThrows()
        {
            var atual = ServicoParametro.ParametrosAtuais;
            // Deactivates every parametro row through plain SQL; the finally block reactivates
            // only the row that was current.
            Ambiente.Sql("update parametro set ativo = false");
            try
            {
                ServicoParametro.ParametrosAtuais = null;
                // The constructor's error is expected wrapped in TargetInvocationException, with
                // the message on the inner exception.
                var erro = Assert.Throws<TargetInvocationException>(() => Kernel.Get<ServicoParametro>());
                Assert.StartsWith("Nenhum parametro ativo foi encontrado!", erro.InnerException.Message);
            }
            finally
            {
                Ambiente.Sql("update parametro set ativo = true where id = @p0", null, atual.Id);
                ServicoParametro.ParametrosAtuais = atual;
            }
        }

        [Fact]
        public void SchemaValidatorAcceptsMappings()
        {
            // NHibernate's SchemaValidator throws when a mapped table or column does not match the
            // database, which fails the test.
            new SchemaValidator(RepositorioHelper.Configuracao).Validate();
        }
    }
}
