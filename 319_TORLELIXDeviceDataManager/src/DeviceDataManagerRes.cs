namespace TORLELIX.DeviceDataManager
{
    /// <summary>
    ///   Strongly typed access to DeviceDataManagerRes.resx (the session file messages).
    /// </summary>
    internal class DeviceDataManagerRes
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("TORLELIX.DeviceDataManager.DeviceDataManagerRes", typeof(DeviceDataManagerRes).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string SessionFileErrorReadingSessionFile
        {
            get { return ResourceManager.GetString("SessionFileErrorReadingSessionFile", Culture); }
        }

        internal static string SessionFileDeviceFWRevIsSmall
        {
            get { return ResourceManager.GetString("SessionFileDeviceFWRevIsSmall", Culture); }
        }
    }
}
