using System;
using System.Reflection;
using System.Threading;
using Xunit;

namespace RaldaNo.Logger.Tests
{
    /// <summary>Wrapper that tells which backend made it, for which type and naming choice.</summary>
    public record RecordedWrapper(RecordingBackend Backend, Type Type, bool UseFullName) : ILogWrapper;

    /// <summary>Backend that records what reaches it; the test assembly's only manager.</summary>
    public class RecordingBackend : ILogWrapperManager
    {
        /// <summary>The names the backend was created with.</summary>
        public readonly string AssemblyName, ConfigFileName;

        /// <summary>Whether <see cref="Shutdown" /> reached the backend.</summary>
        public bool IsShutdown;

        /// <summary>Records the names given.</summary>
        public RecordingBackend(string assemblyName, string configFileName)
        {
            AssemblyName = assemblyName;
            ConfigFileName = configFileName;
        }

        /// <summary>Returns a wrapper that records the call.</summary>
        public ILogWrapper GetLogWrapper(Type type, bool useFullName) => new RecordedWrapper(this, type, useFullName);

        /// <summary>Records the shut-down.</summary>
        public void Shutdown() => IsShutdown = true;
    }

    /// <summary>Tests of <see cref="LogWrapperManager" />, each from an unconfigured start.</summary>
    public class LogWrapperManagerTests
    {
        /// <summary>Sets the manager back to unconfigured.</summary>
        public LogWrapperManagerTests()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            Type manager = typeof(LogWrapperManager);
            manager.GetField("m_IsConfigured", flags).SetValue(null, false);
            manager.GetField("m_LogManager", flags).SetValue(null, manager.GetField("m_EmptyLogWrapperManager", flags).GetValue(null));
            LogWrapperManager.UseLoggerFullName = true;
        }

        /// <summary>Naming an assembly creates its backend, which then serves every call.</summary>
        [Fact]
        public void ConfigureByAssemblyNameCreatesBackend()
        {
            LogWrapperManager.Configure("Tests", null, "test.config", false);
            RecordedWrapper wrapper = (RecordedWrapper)LogWrapperManager.GetLogWrapper(typeof(string));
            RecordingBackend backend = wrapper.Backend;
            Assert.Equal(("Tests", "test.config", typeof(string), false), (backend.AssemblyName, backend.ConfigFileName, wrapper.Type, wrapper.UseFullName));
            LogWrapperManager.Shutdown();
            Assert.True(backend.IsShutdown);
        }

        /// <summary>An assembly that can't be loaded leaves the empty logger, with the naming choice kept.</summary>
        [Fact]
        public void ConfigureByUnloadableNameFallsBackToEmptyLogger()
        {
            LogWrapperManager.Configure("NoSuchAssembly", useLoggerFullName: false);
            Assert.Same(new EmptyLogWrapperManager().GetLogWrapper(typeof(int), true), LogWrapperManager.GetLogWrapper(typeof(string)));
            Assert.False(LogWrapperManager.UseLoggerFullName);
        }

        /// <summary>A manager instance serves the calls, and its naming choice is passed on.</summary>
        [Fact]
        public void ConfigureWithInstanceUsesIt()
        {
            RecordingBackend backend = new RecordingBackend(null, null);
            LogWrapperManager.Configure(backend, false);
            Assert.Equal(new RecordedWrapper(backend, typeof(string), false), LogWrapperManager.GetLogWrapper(typeof(string)));
        }

        /// <summary>A null manager is refused, and a later manager still takes effect.</summary>
        [Fact]
        public void ConfigureWithNullInstanceThrows()
        {
            Assert.Throws<ArgumentNullException>(() => LogWrapperManager.Configure((ILogWrapperManager)null));
            RecordingBackend backend = new RecordingBackend(null, null);
            LogWrapperManager.Configure(backend);
            Assert.Same(backend, ((RecordedWrapper)LogWrapperManager.GetLogWrapper(typeof(string))).Backend);
        }

        /// <summary>The caller's own naming choice overrides the configured one.</summary>
        [Fact]
        public void GetLogWrapperChoiceOverridesConfigured()
        {
            RecordingBackend backend = new RecordingBackend(null, null);
            LogWrapperManager.Configure(backend);
            Assert.False(((RecordedWrapper)LogWrapperManager.GetLogWrapper(typeof(string), false)).UseFullName);
            Assert.True(((RecordedWrapper)LogWrapperManager.GetLogWrapper(typeof(string))).UseFullName);
        }

        /// <summary>Later calls of either overload change nothing.</summary>
        [Fact]
        public void OnlyFirstConfigureTakesEffect()
        {
            RecordingBackend first = new RecordingBackend(null, null);
            LogWrapperManager.Configure(first, false);
            LogWrapperManager.Configure("Tests");
            LogWrapperManager.Configure(new RecordingBackend(null, null));
            Assert.Equal(new RecordedWrapper(first, typeof(string), false), LogWrapperManager.GetLogWrapper(typeof(string)));
        }

        /// <summary>Calls of either overload that waited for the lock while another configured change nothing.</summary>
        [Fact]
        public void ConfigureWaitingForLockChangesNothing()
        {
            object lockObject = typeof(LogWrapperManager).GetField("m_LockConfObject", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Thread[] waiting = { new Thread(() => LogWrapperManager.Configure("Tests")), new Thread(() => LogWrapperManager.Configure(new RecordingBackend(null, null))) };
            RecordingBackend first = new RecordingBackend(null, null);
            lock (lockObject)
            {
                foreach (Thread thread in waiting)
                {
                    thread.Start();
                    while (thread.ThreadState != ThreadState.WaitSleepJoin) Thread.Yield();
                }
                LogWrapperManager.Configure(first);
            }
            foreach (Thread thread in waiting) thread.Join();
            Assert.Same(first, ((RecordedWrapper)LogWrapperManager.GetLogWrapper(typeof(string))).Backend);
        }

        /// <summary>The empty manager shares one wrapper for every type.</summary>
        [Fact]
        public void EmptyManagerSharesOneWrapper()
        {
            EmptyLogWrapperManager manager = new EmptyLogWrapperManager();
            Assert.Same(manager.GetLogWrapper(typeof(string), true), manager.GetLogWrapper(typeof(int), false));
        }
    }
}
