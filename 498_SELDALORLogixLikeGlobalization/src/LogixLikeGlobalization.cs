namespace SELDALOR.LogixLike.Globalization
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strings of the Logix-like display theme: the status bar messages while the ladder editor
    /// changes its instruction names to another theme.
    /// </summary>
    public class LogixLikeGlobalization
    {
        private static ResourceManager resourceMan;

        internal LogixLikeGlobalization()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                return resourceMan ?? (resourceMan = new ResourceManager("SELDALOR.LogixLike.Globalization.LogixLikeGlobalization", typeof(LogixLikeGlobalization).Assembly));
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string ChangeTheneStartMsg
        {
            get { return ResourceManager.GetString("ChangeTheneStartMsg", Culture); }
        }

        public static string ChangeThemeEndMsg
        {
            get { return ResourceManager.GetString("ChangeThemeEndMsg", Culture); }
        }
    }
}
