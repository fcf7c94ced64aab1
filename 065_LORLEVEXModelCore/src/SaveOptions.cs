using System.Linq;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Specifies how SaveData should operate.
    /// </summary>
    /// <remarks>
    /// This is the iuxml-version of the save options used for UDC.
    /// It basically uses the values that are in use to remain compatible with the old configs.
    /// </remarks>
    public enum SaveOptions : uint
    { 
        /// <summary>
        /// Only save bits with config and value.
        /// </summary>
        ConfigData = 0x00000001,
        /// <summary>
        /// Save bits with flags different from the defaults.
        /// </summary>
        FlagModifiers = 0x00000002,
        /// <summary>
        /// Include bits that are keyed to languages but not implemented.
        /// </summary>
        NonConfigData = 0x00000004,
        /// <summary>
        /// Save config data different from defaults.
        /// </summary>
        PreserveDefault = 0x00000008,
        /// <summary>
        /// Save all child elements.
        /// </summary>
        ChildElements = 0x00000010,
        /// <summary>
        /// Save the config data, flag modifiers and child elements.
        /// </summary>
        StandardFileSave = ConfigData | FlagModifiers | ChildElements,
    }
}
