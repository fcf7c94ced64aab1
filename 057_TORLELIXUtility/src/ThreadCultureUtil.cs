using System.Threading;
using System.Globalization;

namespace TORLELIX.Utility
{
    /// <summary>
    /// In some language of OS, C# can not find File by using GetCurrentUICultureInfo().
    /// The possible reason is that for example, traditional chines is zh-Hant-TW
    /// However, the CultureInfo.CurrentCulture.Name is zh-TW, which is not the same.
    /// So, I record the info at very previous stage.
    /// </summary>
    public class ThreadCultureUtil
    {
        /// <summary>
        /// Record the CurrentCulture in the Main Thread, we use this culture whole the times.
        /// As to the reason, please see the notes in CurrentThreadCulture parts.
        /// </summary>
        private CultureInfo MainThreadUICultureInfo;

        /// <summary>
        /// Lazily created singleton. The culture captured belongs to whichever thread first reads
        /// CurrentThreadCulture, so that first read should happen on the main thread.
        /// </summary>
        private static ThreadCultureUtil m_instance = null;
        private static readonly object mylock = new object();

        private ThreadCultureUtil()
        {
            // The culture is captured once and never refreshed, so later changes to the thread's
            // UI culture are ignored.
            this.MainThreadUICultureInfo = Thread.CurrentThread.CurrentUICulture;
        }

        public static ThreadCultureUtil CurrentThreadCulture
        {
            get
            {
                // The lock makes sure two threads reading at the same time cannot each build an
                // instance and capture different cultures.
                lock (mylock)
                {
                    if (m_instance == null)
                        m_instance = new ThreadCultureUtil();
                    return m_instance;
                }
            }
        }

        /// <summary>
        /// Get the Current UI Culture Info which get at the very first time..
        /// </summary>
        public CultureInfo GetCurrentUICultureInfo()
        {
            return this.MainThreadUICultureInfo;
        }
    }
}
