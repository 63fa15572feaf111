/*
 * Keeps a connection string and builds a new, unopened Npgsql connection from it; callers open and
 * dispose each one.
 */
using Npgsql;

namespace DrugsManagerBL.Accessor
{
    public class PostgresAccessorBase
    {
        public string _connectionString;

        public PostgresAccessorBase(string connectionString)
        {
            _connectionString = connectionString;
        }

        internal NpgsqlConnection GetDefaultConnection()
        {
            return new NpgsqlConnection(_connectionString);
        }
    }
}
