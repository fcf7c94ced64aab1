namespace NORSAREX.Device.MetaData
{
    /// <summary>
    ///   Strongly typed access to DeviceProfileRes.resx.
    /// </summary>
    internal class DeviceProfileRes
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("NORSAREX.Device.MetaData.DeviceProfileRes", typeof(DeviceProfileRes).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }
    }
}
