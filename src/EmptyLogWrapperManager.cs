using System;

namespace RaldaNo.Logger
{
    /// <summary>Wrapper manager using an empty logger.</summary>
    /// <seealso cref="ILogWrapperManager" />
    public class EmptyLogWrapperManager : ILogWrapperManager
    {
        /// <summary>Gets the wrapper for a logger.</summary>
        /// <param name="type">The <see cref="Type" /> of the logger class holder.</param>
        /// <returns>The wrapper instance to logging.</returns>
        public ILogWrapper GetLogWrapper(Type type, bool useFullName) => m_EmptyLogWrapper;

        /// <summary>
        /// Shuts down logging and finishes any sub-services releasing and
        /// freeing resources. After application calls this method, application(s)
        /// should call method <see cref="GetLogWrapper" /> to get an instance.
        /// </summary>
        public void Shutdown() { /* Nothing to shutdown */ }

        /// <summary>Encapsulates an empty logger.</summary>
        private static readonly EmptyLogWrapper m_EmptyLogWrapper = new EmptyLogWrapper();
    }
}
