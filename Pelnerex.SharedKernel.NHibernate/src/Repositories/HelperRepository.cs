/*
 * Hands out NHibernate sessions on PostgreSQL, each wrapped in a SessionRepository. OpenSession
 * asks GetSessionFactory for a factory. GetSessionFactory looks it up in the static cache by a key
 * made from GetConnectionString and the domain assembly name, and builds it on first use through
 * GetConfiguration. GetConfiguration joins the Npgsql settings with the convention mappings of the
 * assembly that GetDomainAssembly loads.
 */
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.NHibernate.Mappings;
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace Pelnerex.SharedKernel.NHibernate.Repositories
{
    /// <summary>
    /// Opens NHibernate sessions on PostgreSQL. One session factory per connection string and domain
    /// assembly, kept in a static cache, since the Kernel registers this class transient.
    /// </summary>
    public class HelperRepository : IHelperRepository
    {
        /// <summary>
        /// GetOrAdd can run its value factory more than once when threads race, but only one Lazy
        /// per key is stored and its Value is built once, so BuildSessionFactory runs once per key.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Lazy<ISessionFactory>> Factories = new();

        public ISessionRepository OpenSession(Connection connection)
        {
            return new SessionRepository(GetSessionFactory(connection).OpenSession());
        }

        public static ISessionFactory GetSessionFactory(Connection connection)
        {
            // The key holds the whole connection string, password included, with pooling on, for
            // example Server=db;Port=5432;Database=clinic;User
            // Id=u;Password=p;Pooling=True;Pelnerex.Clinic.Domain.Model. A null DomainAssembly
            // leaves the key ending in a semicolon.
            var key = GetConnectionString(connection) + ";" + connection.DomainAssembly;
            // A Lazy whose build threw keeps that exception, so later calls with the same key
            // throw it again and never retry the build.
            return Factories.GetOrAdd(key, _ => new Lazy<ISessionFactory>(() => GetConfiguration(connection).BuildSessionFactory())).Value;
        }

        public static Configuration GetConfiguration(Connection connection, bool pooling = true)
        {
            var configuration = new Configuration();
            configuration.DataBaseIntegration(db =>
            {
                db.Dialect<PostgreSQL83Dialect>();
                db.Driver<NpgsqlDriver>();
                db.ConnectionString = GetConnectionString(connection, pooling);
                db.KeywordsAutoImport = Hbm2DDLKeyWords.AutoQuote;
            });
            configuration.AddMapping(ConventionMapping.Build(GetDomainAssembly(connection.DomainAssembly)));
            return configuration;
        }

        public static string GetConnectionString(Connection connection, bool pooling = true)
        {
            // The bool prints as True or False, and a blank or whitespace Port falls back to 5432.
            return $"Server={connection.Server};Port={(string.IsNullOrWhiteSpace(connection.Port) ? "5432" : connection.Port)};" +
                   $"Database={connection.Database};User Id={connection.User};Password={connection.Password};Pooling={pooling}";
        }

        /// <summary>
        /// The assembly by name ("Pelnerex.Clinic.Domain.Model"); null or empty maps only LogEntidade and Traducao.
        /// </summary>
        public static Assembly GetDomainAssembly(string domainAssembly)
        {
            return string.IsNullOrWhiteSpace(domainAssembly) ? null : Assembly.Load(new AssemblyName(domainAssembly));
        }
    }
}
