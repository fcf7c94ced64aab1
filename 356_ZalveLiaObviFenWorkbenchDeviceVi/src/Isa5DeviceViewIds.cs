/*
 * Holds the identifiers of the Device View's composite views in three parallel forms: GUID text
 * constants, which being const can serve wherever a compile-time value is required; Guid fields
 * parsed from that text once, when the class is first initialized; and short names. The view
 * sources return these Guid fields as their SourceId and these short names from GetName, so the
 * three entries for each view have to stay in step.
 */
using System;

namespace ZalveLia.ObviFen.Workbench.DeviceView
{
    /// <summary>
    ///  Identifiers of the composite views supplied by the Device View
    /// </summary>
    /// 
    public static class Isa5DeviceViewIds
    {
        /// <summary>
        /// Each string must be in a valid GUID format, because the static Guid fields below parse
        /// it during type initialization, and a malformed one would throw
        /// TypeInitializationException on first use of the class.
        /// </summary>
        public const string CFunctionsString = "472ab45c-47a0-46b6-b338-116371dfaa2f";
        public const string IODevicesString = "92cf45e4-6404-4ff2-8f8c-4c37d228cef5";
        public const string TargetFeaturesString = "3d4ef048-0540-4559-84ec-6b9afa80e7df";
        public const string FailoverString = "06c07c3f-ce98-4f07-8705-e10bda1c5b4a";
        public const string ResourcePropertiesString = "81742f49-0618-44a5-a142-14e9a5227a77";
        public const string ConfigInfoString = "f82431e3-1982-4179-82bc-4e6e723d12fd";
        public const string ResourceInfoString = "2806be3e-9a46-40c0-ad0e-3c99c48f759e";
        /// <summary>
        /// Upper-case hex parses to the same Guid as lower-case, so the different casing here does
        /// not change how the Guid value compares.
        /// </summary>
        public const string InterruptsString = "C3A81C76-B641-4065-AA42-BD357DF73C9A";
        public const string DeviceSectionItemString = "066b90e4-9c7f-4482-9fb0-6d408c158695";
        public const string ResourceSectionItemString = "d1d6346f-f910-41ec-8acb-8c6bd4baabc3";

        /// <summary>
        /// The id of both the device's CFunctions and the resource's Functions.
        /// </summary>
        public static readonly Guid CFunctions = new Guid(CFunctionsString);
        public static readonly Guid IODevices = new Guid(IODevicesString);
        public static readonly Guid TargetFeatures = new Guid(TargetFeaturesString);
        public static readonly Guid Failover = new Guid(FailoverString);
        public static readonly Guid ResourceProperties = new Guid(ResourcePropertiesString);
        public static readonly Guid ConfigInfo = new Guid(ConfigInfoString);
        public static readonly Guid ResourceInfo = new Guid(ResourceInfoString);
        public static readonly Guid Interrupts = new Guid(InterruptsString);

        /// <summary>
        /// The section-item ids have Guid values but no matching short name in the list below.
        /// </summary>
        public static readonly Guid DeviceSectionItem = new Guid(DeviceSectionItemString);
        public static readonly Guid ResourceSectionItem = new Guid(ResourceSectionItemString);

        /// <summary>
        /// These are static readonly rather than const, so callers read them at run time instead of
        /// having the text compiled into their own assemblies.
        /// </summary>
        public static readonly string CFunctionsId = "CFunctions";
        public static readonly string IODevicesId = "IODevices";
        public static readonly string TargetFeaturesId = "TargetFeatures";
        public static readonly string FailoverId = "Failover";
        public static readonly string ResourcePropertiesId = "Properties";
        /// <summary>
        /// ConfigInfoId and ResourceInfoId share the text Info, so this name alone does not tell
        /// those two views apart; their Guid fields do.
        /// </summary>
        public static readonly string ConfigInfoId = "Info";
        public static readonly string ResourceInfoId = "Info";
        public static readonly string InterruptsId = "Interrupts";
    }
}
