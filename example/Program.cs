// ConsoleLogWrapperManager stands in for a real logging framework's backend assembly: it only
// writes to the console what reaches it. Program plays the calling application.
using System;
using RaldaNo.Logger;

namespace Example
{
    /// <summary>Backend that names its loggers and writes what reaches it to the console.</summary>
    public class ConsoleLogWrapperManager : ILogWrapperManager
    {
        /// <summary>Creates the backend as <see cref="LogWrapperManager" /> does.</summary>
        /// <param name="assemblyName">Name of the assembly.</param>
        /// <param name="configFileName">Name of the configuration file.</param>
        public ConsoleLogWrapperManager(string assemblyName, string configFileName) =>
            Console.WriteLine($"Backend created: assembly {assemblyName}, config file {configFileName}");

        /// <summary>Gets a logger named by the type's full or simple name.</summary>
        /// <param name="type">The <see cref="Type" /> of the logger class holder.</param>
        /// <param name="useFullName">If set to <c>true</c> the logger is named by the type's full name.</param>
        /// <returns>The named logger.</returns>
        public ILogWrapper GetLogWrapper(Type type, bool useFullName) =>
            new NamedLogWrapper(useFullName ? type.FullName : type.Name);

        /// <summary>Writes that the backend shut down.</summary>
        public void Shutdown() => Console.WriteLine("Backend shut down");
    }

    /// <summary>Logger that carries its name.</summary>
    public class NamedLogWrapper : ILogWrapper
    {
        /// <summary>Creates the logger.</summary>
        /// <param name="name">The logger's name.</param>
        public NamedLogWrapper(string name) => m_Name = name;

        /// <summary>Shows the logger's name.</summary>
        /// <returns>The logger's name.</returns>
        public override string ToString() => "Logger " + m_Name;

        /// <summary>The logger's name.</summary>
        private readonly string m_Name;
    }

    /// <summary>The calling application.</summary>
    public static class Program
    {
        /// <summary>Configures the library, prints two loggers and shuts it down.</summary>
        /// <param name="args">ASSEMBLY [CONFIGFILE], or none to configure with an instance.</param>
        public static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                LogWrapperManager.Configure(args[0], null, args.Length > 1 ? args[1] : null);
            }
            else
            {
                LogWrapperManager.Configure(new ConsoleLogWrapperManager("Example", null));
            }
            Console.WriteLine(LogWrapperManager.GetLogWrapper(typeof(Program)));
            Console.WriteLine(LogWrapperManager.GetLogWrapper(typeof(Program), false));
            LogWrapperManager.Shutdown();
        }
    }
}
