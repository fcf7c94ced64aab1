using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZalveLia.Acf.Core.Shell;

namespace SELDALOR.InstructionLibrary.Context
{
    /// <summary>
    /// Holds one settings object per key and saves them all when the shell is disposed or, with no
    /// shell, when the process exits.
    /// </summary>
    public class UserSettingsProvider : IUserSettingsProvider, IDisposable
    {
        private readonly Dictionary<String, IUserSettings> settings = new Dictionary<String, IUserSettings>();
        private readonly ReaderWriterLockSlim lockObj = new ReaderWriterLockSlim();
        #region Overrides of IUserSettingsProvider

        /// <summary>
        ///   Initializes a new instance of the <see cref = "UserSettingsProvider" /> class.
        /// </summary>
        public UserSettingsProvider()
        {
            var shell = AcfShell.Shell as AcfShell;
            if (shell != null)
            {
                shell.Disposed += OnShellDisposed;
                
            }
            else
            {
                // With no shell, saving is tied to process exit, so settings are still written on
                // shutdown.
                AppDomain.CurrentDomain.ProcessExit += OnShellDisposed;
            }
                
            // The store is loaded before any UserSettings can read from it.
            UserSettingsStore.LoadSettings();
        }

        private void OnShellDisposed(object sender, EventArgs e)
        {
            // Values are read here without the lock, so an AddUserSettings running at the same
            // time could change the dictionary during this loop.
            foreach (
                var userSetting in settings.Values.Where(userSetting => userSetting != null))
            {
                userSetting.Save();
            }
        }

        /// <summary>
        /// Retrieves the user settings instance
        /// </summary>
        /// <param name="key">The key with which the user settings instance has been entered</param>
        /// <returns>User settings Instance</returns>
        public IUserSettings GetUserSettings(String key)
        {
            IUserSettings retVal = null;
            // Lookup happens under the read lock, and a missing key returns null rather than
            // throwing.
            lockObj.EnterReadLock();
            if (settings.ContainsKey(key))
            {
                retVal = settings[key];
            }
            
            lockObj.ExitReadLock();

            return retVal;
        }

        /// <summary>
        /// Adds a user settings instance given the type
        /// </summary>
        /// <param name="key">The key for the user settings instance</param>
        /// <param name="context">The instance object</param>
        public void AddUserSettings(String key, IUserSettings context)
        {
            lockObj.EnterWriteLock();
            // Adding under an existing key replaces the old instance, which is then never saved on
            // shutdown.
            if (settings.ContainsKey(key))
            {
                settings.Remove(key);
            }

            settings[key] = context;
            lockObj.ExitWriteLock();
        }

        private IUserSettingsStore userSettingsStore;


        /// <summary>
        ///   Gets the user settings store.
        /// </summary>
        /// <value>The user settings store.</value>
        public IUserSettingsStore UserSettingsStore
        {
            get
            {
                // The store is created lazily on first use, and this is also why the constructor's
                // LoadSettings call creates it.
                return userSettingsStore ?? (userSettingsStore = new ApplicationUserSettingsStore());
            }
        }
        #endregion

        public void Clear()
        {
            // This clears without taking the lock.
            settings.Clear();
        }

        #region Implementation of IDisposable
        private bool disposed;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                lockObj.Dispose();
            }
            disposed = true;
        }
        ~UserSettingsProvider()
        {
            Dispose(false);
        }
        #endregion
    }
}
