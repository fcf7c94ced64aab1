namespace SELDALOR.Core.Globalization {
    /// <summary>Strongly typed access to InfoReporterBaseRes.resx.</summary>
    public class InfoReporterBaseRes {
        private static global::System.Resources.ResourceManager resourceMan;
        internal InfoReporterBaseRes() { }
        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("SELDALOR.Core.Globalization.InfoReporterBaseRes", typeof(InfoReporterBaseRes).Assembly));
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        public static string OutPutMsgErrorType => ResourceManager.GetString("OutPutMsgErrorType", Culture);
        public static string OutPutMsgInformationType => ResourceManager.GetString("OutPutMsgInformationType", Culture);
        public static string OutPutMsgWarningType => ResourceManager.GetString("OutPutMsgWarningType", Culture);
    }
}
