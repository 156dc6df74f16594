/*
 * Builds the NHibernate configuration and session factory once per process, on first use, and
 * opens sessions from that factory. Both are held in Lazy fields, so the first call to
 * Configuracao or AbrirSessao triggers the build. The build reads the Repositorio connection
 * string, selects the PostgreSQL dialect and registers the automapping from Automapeamento.
 */
using System;
using System.Configuration;
using System.Linq;
using Fenbetec.Dominio.Repositorios;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using Fenbetec.Repositorio.Mapeamentos;
using NHibernate;
using Configuration = NHibernate.Cfg.Configuration;
using Npgsql;

namespace Fenbetec.Repositorio
{
    /// <summary>
    /// Repositorios do NHibernate sobre o PostgreSQL da connection string "Repositorio"; uma
    /// session factory por processo.
    /// </summary>
    public class RepositorioHelper : IRepositorioHelper
    {
        private static readonly Lazy<Configuration> _configuracao = new Lazy<Configuration>(CriaConfiguracao);
        /// <summary>
        /// The factory's Lazy reads the configuration's Lazy, so each is built once. Lazy's default
        /// mode is thread-safe and caches an exception, so a failed build makes every later call
        /// fail too.
        /// </summary>
        private static readonly Lazy<ISessionFactory> _fabrica = new Lazy<ISessionFactory>(() => _configuracao.Value.BuildSessionFactory());

        public static Configuration Configuracao => _configuracao.Value;

        public IRepositorioSessao AbrirSessao()
        {
            // Each call opens a new session; the caller owns the returned RepositorioSessao and
            // must dispose it.
            return new RepositorioSessao(_fabrica.Value.OpenSession());
        }

        public string GetSchema()
        {
            var searchPath = new NpgsqlConnectionStringBuilder(ConnectionString()).SearchPath;
            // Takes the first non-empty entry of Search Path: " vendas, public" gives vendas, and
            // no search path gives public.
            var schema = searchPath?.Split(',').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0);
            return schema ?? "public";
        }

        private static string ConnectionString()
        {
            var connectionString = ConfigurationManager.ConnectionStrings["Repositorio"];
            if (connectionString == null)
            {
                throw new ConfigurationErrorsException("connectionStrings: falta a entrada Repositorio");
            }
            return connectionString.ConnectionString;
        }

        private static Configuration CriaConfiguracao()
        {
            // Proxy validation is switched off, so entities whose members are not virtual pass
            // configuration.
            return Fluently.Configure()
                .Database(PostgreSQLConfiguration.PostgreSQL83.ConnectionString(ConnectionString()))
                .Mappings(m => m.AutoMappings.Add(Automapeamento.Cria()))
                .ExposeConfiguration(c => c.SetProperty(NHibernate.Cfg.Environment.UseProxyValidator, "false"))
                .BuildConfiguration();
        }
    }
}
