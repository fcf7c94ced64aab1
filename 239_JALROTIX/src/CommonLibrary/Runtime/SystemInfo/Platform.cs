using System.ComponentModel;
using System.Drawing;

namespace JALROTIX.CommonLibrary.Runtime.SystemInfo
{
    /// <summary>
    /// A terminal model: its family (Series, 0 for 2711C and 1 for 2711R), its names, what it
    /// supports, its feature row, its zoom levels and its pictures.
    /// </summary>
    public class Platform
    {
        public Platform(int series, PlatformTypeEnum platformType, string nameLandscape, string namePortrait, string description,
            PLATFORMCAPABILITIES capabilities, string[] features, float[] zoomLevels, int initialZoom, Bitmap imageLarge, Bitmap imageSmall)
        {
            Series = series;
            PlatformType = platformType;
            PlatformName = new PlatformName(DisplayName(platformType), nameLandscape, namePortrait);
            Description = description;
            PlatformCapabilities = capabilities;
            PlatformFeaturesArray = features;
            ZoomLevels = zoomLevels;
            InitialZoom = initialZoom;
            PlatformImageLarge = imageLarge;
            PlatformImageSmall = imageSmall;
        }

        public int Series { get; private set; }

        public PlatformTypeEnum PlatformType { get; private set; }

        public PlatformName PlatformName { get; private set; }

        public string Description { get; private set; }

        public PLATFORMCAPABILITIES PlatformCapabilities { get; private set; }

        public string[] PlatformFeaturesArray { get; private set; }

        public float[] ZoomLevels { get; private set; }

        /// <summary>
        /// Index into ZoomLevels of the zoom a new screen opens with.
        /// </summary>
        public int InitialZoom { get; private set; }

        public Image PlatformImageLarge { get; private set; }

        public Image PlatformImageSmall { get; private set; }

        /// <summary>
        /// The catalog number that the type's Description attribute gives, e.g. "2711R-T10T".
        /// </summary>
        private static string DisplayName(PlatformTypeEnum platformType)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])typeof(PlatformTypeEnum).GetField(platformType.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : platformType.ToString();
        }
    }

    /// <summary>
    /// The catalog number shown to the user and the names of the landscape and portrait layouts.
    /// </summary>
    public class PlatformName
    {
        public PlatformName(string displayName, string nameLandscape, string namePortrait)
        {
            PlatformDisplayName = displayName;
            PlatformNameLandscape = nameLandscape;
            PlatformNamePortrait = namePortrait;
        }

        public string PlatformDisplayName { get; private set; }

        public string PlatformNameLandscape { get; private set; }

        public string PlatformNamePortrait { get; private set; }
    }
}
