using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Linq;
using System.Globalization;
using System.Threading;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// This is a helper class that keeps the installed CurrentUICulture of the thread that first uses it.
    /// </summary>
    public class ThreadCultureUtil
    {
        /// <summary>
        /// Captured once, from whichever thread first reads CurrentThreadCulture. Later culture
        /// changes on any thread are not seen.
        /// </summary>
        private CultureInfo MainThreadUICultureInfo;

        private ThreadCultureUtil()
        {
            MainThreadUICultureInfo = Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>
        /// Gets the Current Thread Culture util object.
        /// This object is created at from the main thread, contains the installed Default Culture Setting.
        /// </summary>
        public static ThreadCultureUtil CurrentThreadCulture
        {
            // The lock makes the first read build exactly one instance even when threads race, so
            // the saved culture comes from a single thread.
            get 
            {
                lock (mylock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new ThreadCultureUtil();
                    }
                    return m_instance;
                }
            }
        }

        /// <summary>
        /// Gets the UI Culture from Main Thread, Installed Language
        /// </summary>
        public CultureInfo GetCurrentUICultureInfo()
        {
            return MainThreadUICultureInfo;
        }

        private static ThreadCultureUtil m_instance = null;
        private static readonly object mylock = new object();

    }
}
