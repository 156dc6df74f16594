using NHibernate.Tool.hbm2ddl;
using Npgsql;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using System.IO;

namespace Pelnerex.SharedKernel.NHibernate.Repositories
{
    /// <summary>
    /// Builds a database's tables from the convention mappings of Connection.DomainAssembly
    /// (SchemaExport), then runs the given SQL files (sql/clinic-views.sql: the views and sequences
    /// of the Clinic databases).
    /// </summary>
    public static class SchemaBuilder
    {
        public static void Create(Connection connection, params string[] sqlFiles)
        {
            var configuration = HelperRepository.GetConfiguration(connection, false);
            new SchemaExport(configuration).Execute(false, true, false);

            using var npgsql = new NpgsqlConnection(HelperRepository.GetConnectionString(connection, false));
            npgsql.Open();
            foreach (var sqlFile in sqlFiles)
            {
                using var command = new NpgsqlCommand(File.ReadAllText(sqlFile), npgsql);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The SQL file shipped beside this assembly (sql/name).
        /// </summary>
        public static string SqlFile(string name) =>
            Path.Combine(Path.GetDirectoryName(typeof(SchemaBuilder).Assembly.Location), "sql", name);
    }
}
