/*
 * Enumerations for baud-rate choices, the outcome codes of creating a profile, and module product
 * types.
 */
using System.Resources;

namespace ModuleProfileTool
{
    public enum BaudRateDenfinition
    {
        BandRate2MBPs = 0,
        BandRate4MBPs,
        BandRate8MBPs,
        BandRate16MBPs
    }

    public enum CreateProfileResult
    {
        Succeed = 0,
        NoCCWPath,
        ModuleInfoError,
        ModuleExist,
        CanNotCreateFolder,
        CopyFileFailed,
        TemplateFileNotFound,
        TemplateFormatError,
        
    }

    /// <summary>
    /// The values are explicit and not contiguous (0, 7, 8, 10, 12). A cast from any other number
    /// yields an unnamed value.
    /// </summary>
    public enum ProductTypeDefinition
    {
        GenericModule = 0,
        DigitalModule = 7,
        SpecialtyModule = 8,
        AnalogModule = 10,
        CommModule = 12,
    }
}
