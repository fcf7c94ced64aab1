namespace ZalveLia.Cam5.Upgrader.ArrayWirings
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The upgrade's error texts.
    /// </summary>
    internal class Resource
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("ZalveLia.Cam5.Upgrader.ArrayWirings.Resource", typeof(Resource).Assembly);
                }

                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string ErrorInvalidArrayOfArrayType
        {
            get { return ResourceManager.GetString("ErrorInvalidArrayOfArrayType", Culture); }
        }

        internal static string ErrorInvalidMultipleDimensionsType
        {
            get { return ResourceManager.GetString("ErrorInvalidMultipleDimensionsType", Culture); }
        }

        internal static string ErrorInvalidDimensionOfArrayType
        {
            get { return ResourceManager.GetString("ErrorInvalidDimensionOfArrayType", Culture); }
        }
    }
}
