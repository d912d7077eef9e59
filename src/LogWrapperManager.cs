using System;
using System.Reflection;

namespace RaldaNo.Logger
{
    /// <summary>Manages loggers as wrappers of a specific logger framework.</summary>
    public static class LogWrapperManager
    {
        /// <summary>Configures this manager using current directory as default path.</summary>
        /// <param name="assemblyName">Name of the assembly.</param>
        /// <param name="assemblyVersion">The assembly version.</param>
        /// <param name="configFileName">Name of the configuration file.</param>
        /// <param name="useLoggerFullName">
        /// If set to <c>true</c> [use logger full name].
        /// </param>
        public static void Configure(string assemblyName, string assemblyVersion = null, string configFileName = null, bool useLoggerFullName = true)
        {
            // Only the first Configure call of either overload takes effect. Later calls return
            // without changing the backend.
            if (m_IsConfigured) return;
            lock (m_LockConfObject)
            {
                if (m_IsConfigured) return;
                try
                {
                    // This is set before loading, so the naming choice holds even when no backend
                    // is found.
                    UseLoggerFullName = useLoggerFullName;
                    // A missing or unloadable assembly throws here. The catch below swallows it,
                    // and configuration ends with the silent logger.
                    Assembly loggerAssembly = Assembly.Load(assemblyName);
                    if (loggerAssembly != null)
                    {
                        // If some types fail to load, this throws and falls through to the empty
                        // manager.
                        Type[] typesInAssembly = loggerAssembly.GetTypes();
                        foreach (Type typeFound in typesInAssembly)
                        {
                            // This matches by the interface's simple name only, so the first type
                            // implementing an interface of that name is picked.
                            Type managerInterface = typeFound.GetInterface(typeof(ILogWrapperManager).Name);
                            if (managerInterface == null)
                            {
                                continue;
                            }
                            else
                            {
                                // The backend must have a public constructor taking two strings;
                                // it receives the assembly name and config file name. If it has
                                // none, the result is null, the loop still stops, and the empty
                                // manager is used below.
                                m_LogManager = (ILogWrapperManager)typeFound.GetConstructor(new Type[] { typeof(string), typeof(string) })?.Invoke(new object[] { assemblyName, configFileName });
                                break;
                            }
                        }
                    }
                }
                catch { /* Ignore exceptions */ }
                // Whatever happened above, a non-null manager is always in place once configured.
                if (m_LogManager == null) m_LogManager = m_EmptyLogWrapperManager;
                m_IsConfigured = true;
            }
        }

        /// <summary>
        /// Configure loggers using specified instance of <see cref="ILogWrapperManager" />.
        /// </summary>
        /// <param name="logManager">An instance of <see cref="ILogWrapperManager" />.</param>
        /// <param name="useLoggerFullName">
        /// If set to <c>true</c> [use logger full name].
        /// </param>

        /// <exception cref="ArgumentNullException"></exception>
        public static void Configure(ILogWrapperManager logManager, bool useLoggerFullName = true)
        {
            if (m_IsConfigured) return;

            lock (m_LockConfObject)
            {
                if (m_IsConfigured) return;
                m_LogManager = logManager ??
                    throw new ArgumentNullException(nameof(logManager), "Must not be null");
                UseLoggerFullName = useLoggerFullName;
                m_IsConfigured = true;
            }
        }

        /// <summary>
        /// Gets the logger for given type.
        /// </summary>
        /// <param name="type">The <see cref="Type" /> of the logger class.</param>
        /// <returns>An instance of wrapped logger.</returns>
        public static ILogWrapper GetLogWrapper(Type type, bool? useLoggerFullName = default) =>
            m_LogManager.GetLogWrapper(type, useLoggerFullName ?? UseLoggerFullName);

        /// <summary>
        /// Shuts down logging and finishes any sub-services releasing and
        /// freeing resources. After application calls this method, application(s)
        /// should call method <see cref="GetLogWrapper" /> to get an instance.
        /// </summary>
        public static void Shutdown() => m_LogManager.Shutdown();

        /// <summary>
        /// Lock object used in lock constructions.
        /// </summary>
        private static readonly object m_LockConfObject = new object();

        /// <summary>
        /// Empty log wrapper manager that does nothing.
        /// </summary>
        private static readonly ILogWrapperManager m_EmptyLogWrapperManager = new EmptyLogWrapperManager();

        /// <summary>
        /// Target log manager used in proxy calls.
        /// </summary>
        private static ILogWrapperManager m_LogManager = m_EmptyLogWrapperManager;

        /// <summary>
        /// Used to indicate if configuration done!
        /// </summary>
        private static bool m_IsConfigured;

        /// <summary>
        /// Used by GetLogWrapper whenever the caller passes no explicit choice.
        /// </summary>
        public static bool UseLoggerFullName { get; set; } = true;
    }
}
