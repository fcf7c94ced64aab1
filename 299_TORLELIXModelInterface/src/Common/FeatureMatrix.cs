/*
 * A flags enum where each feature has its own bit, so sets combine by OR; PasswordProtection |
 * EthernetFeature is 0x0009.
 */
using System;
namespace TORLELIX.ModelInterface.Common
{
    [Flags]
    public enum FeatureMatrix
    {
        None                    = 0x0000,
        PasswordProtection      = 0x0001,
        FunctionBlockRename     = 0x0002,
        MemoryModuleFeature     = 0x0004,
        EthernetFeature         = 0x0008,
        ConfigurationGuid       = 0x0010,
        NewConfigAssemblyFileSupported = 0x0020
    }
}
