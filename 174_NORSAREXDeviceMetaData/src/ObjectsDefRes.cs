namespace NORSAREX.Device.MetaData
{
    /// <summary>
    ///   Strongly typed access to ObjectsDefRes.resx.
    /// </summary>
    internal class ObjectsDefRes
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("NORSAREX.Device.MetaData.ObjectsDefRes", typeof(ObjectsDefRes).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }
    }
}
