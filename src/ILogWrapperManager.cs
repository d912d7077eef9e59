using System;

namespace RaldaNo.Logger
{
    /// <summary>Manages the wrappers of a specific logger framework.</summary>
    public interface ILogWrapperManager
    {
        /// <summary>Gets the wrapper for a logger.</summary>
        /// <param name="type">The <see cref="Type" /> of the logger class holder.</param>
        /// <param name="useFullName">If set to <c>true</c> the logger is named by the type's full name.</param>
        /// <returns>The wrapper instance to logging.</returns>
        ILogWrapper GetLogWrapper(Type type, bool useFullName);

        /// <summary>
        /// Shuts down logging and finishes any sub-services releasing and freeing resources.
        /// </summary>
        void Shutdown();
    }
}
