using System;
using System.Configuration;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Ioc;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fenbetec.Repositorio.Tests
{
    /// <summary>
    /// The kernel and ServicoParametro as the program builds them at its start, once per run, and plain SQL on
    /// the app database (or the IAS one) for what the tests set up by hand.
    /// </summary>
    public static class Ambiente
    {
        public static readonly ServicoParametro Parametro;

        static Ambiente()
        {
            Kernel.StartTest();
            Parametro = Kernel.Get<ServicoParametro>();
        }

        public static string Marca() => Guid.NewGuid().ToString("N").Substring(0, 12);

        public static object Sql(string sql, string banco = null, params object[] valores)
        {
            var builder = new NpgsqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["Repositorio"].ConnectionString);
            builder.Database = banco ?? builder.Database;
            using (var conexao = new NpgsqlConnection(builder.ConnectionString))
            using (var comando = new NpgsqlCommand(sql, conexao))
            {
                conexao.Open();
                for (var i = 0; i < valores.Length; i++)
                {
                    comando.Parameters.AddWithValue("p" + i, valores[i]);
                }
                return comando.ExecuteScalar();
            }
        }
    }
}
