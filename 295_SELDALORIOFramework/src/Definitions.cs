namespace SELDALOR.IOFramework
{
    using System;

    /// <summary>
    /// Shared names and constants for module loading and configuration data.
    /// </summary>
    public static class Definitions
    {
        public const String ModulePackageDir = "ModulesToLoad";
        public const String GenericProfileMoudlePackageDir = @"ModulesToLoad\GenericProfile";
        /// <summary>
        /// Used as the item name of the raw configuration bytes in IOModuleDataAccessor.
        /// </summary>
        public const String IOConfigDataName = "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED";
        public const String InvalidConfigDataFlag = "18AB50B2-F169-4B46-806D-230BE6B9EB9C";
        public const String InvalidConfigDataString = "A15A48B9-90F4-4A80-807B-B8C8F1846578";
        public const String InvalidGenericConfigRadioIndex = "3685DD20-D10E-4D45-B167-5548439A188A";
        public const String ValidGenreicConfigRadioIndex = "A2C3D0AB-C903-42B8-BCFF-EFB3FEB6D04D";
        public const String IsOptionalModule = "IsOptionalModule";

         /// <summary>
         /// Physical ID 0 means no valid slot.
         /// </summary>
         public const UInt16 InvalidPhysicalID = 0;
        /// <summary>
        /// 0xff marks a module that can go in any slot.
        /// </summary>
        public const UInt16 SupportAllSlot = 0xff;
    }

    /// <summary>
    /// These are bit flags, so one module can combine several categories, for example input |
    /// digital.
    /// </summary>
    [Flags]
    public enum Categories
    {
        none = 0,
        // A query keeps the modules that hold every flag asked for, so asking for no flag
        // keeps all modules.
        AllCategories = 0,
        output = 0x0001,
        input = 0x0002,
        digital = 0x0004,
        analog = 0x0008,
        communication = 0x0010,
        specialty = 0x0020,
        expansion = 0x0040,
        UPM = 0x0080,
        // Expansion power supplies and motion modules (170's expansion and plug-in configuration
        // test them); no file gives their values, so the next free bits are taken.
        powerSupply = 0x0100,
        motion = 0x0200
    }

}
