/*
 * Keeps a connection string and a log factory, and builds a new Postgres accessor from that
 * connection string on each request.
 */
using ItAptDirectCommon.Logging;

namespace DrugsManagerBL.Accessor
{

    public class FactoryAccessor : IFactoryAccessor
    {
        private string connectionString;
        private ILogFactory loggerFactory;

        public FactoryAccessor(string connectionString, ILogFactory loggerFactory)
        {
            this.connectionString = connectionString;
            this.loggerFactory = loggerFactory;
        }

        public IPostgressAccessor GetPostgresAccessor()
        {
            return new PostgressAccessor(connectionString);
        }
    }
}
