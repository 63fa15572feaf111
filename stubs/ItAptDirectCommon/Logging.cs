// Stand-in for the maker's ItAptDirectCommon library (not served by any registry):
// only the logging members the program calls, handing on to log4net.
using log4net;
using System;
using System.Reflection;

namespace ItAptDirectCommon.Logging
{
    public interface ILogFactory
    {
        ILog GetLogger(Type type);
    }

    /// <summary>
    /// Loggers come from the log4net repository that Startup creates and configures for the entry assembly.
    /// </summary>
    public class LogSystem : ILogFactory
    {
        public ILog GetLogger(Type type)
        {
            return LogManager.GetLogger(Assembly.GetEntryAssembly(), type);
        }
    }
}
