using Npgsql;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Repositories;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.NHibernate.Repositories
{
    /// <summary>
    /// CREATE DATABASE "dataBase" TEMPLATE "templateDb" on the server of the connection, run on its
    /// maintenance database outside a transaction. Names cannot be parameters, so they are quoted.
    /// </summary>
    public class CreateDatabase : ICreateDatabase
    {
        public async Task Create(string dataBase, string templateDb, Connection connection)
        {
            await Execute($"CREATE DATABASE {Quote(dataBase)} TEMPLATE {Quote(templateDb)}", connection);
        }

        /// <summary>
        /// An empty database (the schema then comes from SchemaBuilder).
        /// </summary>
        public static async Task CreateEmpty(string dataBase, Connection connection)
        {
            await Execute($"CREATE DATABASE {Quote(dataBase)}", connection);
        }

        public static async Task Drop(string dataBase, Connection connection)
        {
            await Execute($"DROP DATABASE IF EXISTS {Quote(dataBase)} WITH (FORCE)", connection);
        }

        private static async Task Execute(string sql, Connection connection)
        {
            // PostgreSQL refuses a template (or a drop) with open sessions: close this process's idle pooled ones
            NpgsqlConnection.ClearAllPools();

            var maintenance = new Connection
            {
                Server = connection.Server,
                Port = connection.Port,
                Database = "postgres",
                User = connection.User,
                Password = connection.Password
            };

            await using var npgsql = new NpgsqlConnection(HelperRepository.GetConnectionString(maintenance, false));
            await npgsql.OpenAsync();
            await using var command = new NpgsqlCommand(sql, npgsql);
            await command.ExecuteNonQueryAsync();
        }

        public static string Quote(string identifier) => "\"" + identifier.Replace("\"", "\"\"") + "\"";
    }
}
