using System;
using System.IO;
using System.Linq;
using Npgsql;
using Xunit;

// The stock services keep static caches and shared repositories, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelneZa.Core.Tests
{
    /// <summary>
    /// A fresh database for one test class, built from db/*.sql on the server named by PELNEZA_TEST_DB,
    /// and dropped afterwards.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        readonly string server;
        readonly string name = "pelneza_test_" + Guid.NewGuid().ToString("N");

        public string ConnectionString { get; }

        public DatabaseFixture()
        {
            server = Environment.GetEnvironmentVariable("PELNEZA_TEST_DB")
                ?? throw new InvalidOperationException("PELNEZA_TEST_DB names no server; run scripts/test.sh.");
            Execute(server, $"CREATE DATABASE {name}");
            ConnectionString = new NpgsqlConnectionStringBuilder(server) { Database = name, Pooling = false }.ConnectionString;
            var dir = Path.Combine(AppContext.BaseDirectory, "db");
            foreach (var file in Directory.GetFiles(dir, "*.sql").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal))
                Execute(ConnectionString, File.ReadAllText(file));
        }

        static void Execute(string connectionString, string sql)
        {
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                using (var cmd = new NpgsqlCommand(sql, connection))
                    cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            Execute(server, $"DROP DATABASE IF EXISTS {name} WITH (FORCE)");
        }
    }
}
