using System;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// 	Contains common device management features identities
    /// </summary>
    /// <remarks>
    /// To allow safely manipulate identifiers of device management objects,
    /// you can use these Guids in conjunction with a feature demand
    /// to check the access right for the requested operation before making the
    /// call. For instance, you can check access right before user is able to
    /// add a new network device.
    /// </remarks>
    public static class AcfFeatures
    {
        /// <summary>
        /// Represents an edit network feature identity.
        /// </summary>
        /// <remarks>
        /// The default identity is: {6C34485F-2DA3-42d1-AC1E-0AAFEC0AA2FF}
        /// </remarks>
        public static readonly Guid EditNetwork = new Guid(
            0x6C34485F, 0x2DA3, 0x42d1, 0xAC, 0x1E, 0x0A, 0xAF, 0xEC, 0x0A, 0xA2, 0xFF);

        /// <summary>
        /// Represents an edit device feature identity
        /// </summary>
        /// <remarks>
        /// The default identity is : {a875ff23-487b-4956-8fac-90178e2f401e}
        /// </remarks>
        public static readonly Guid EditDevice = new Guid(
            0xa875ff23, 0x487b, 0x4956, 0x8f, 0xac, 0x90, 0x17, 0x8e, 0x2f, 0x40, 0x1e);

        /// <summary>
        /// Represents an add device feature identity
        /// </summary>
        /// <remarks>
        /// The default identity is : {64d451f3-412e-49c9-b6fb-0980e1f5a0ff}
        /// </remarks>
        public static readonly Guid AddDevice = new Guid(
            0x64d451f3, 0x412e, 0x49c9, 0xb6, 0xfb, 0x09, 0x80, 0xe1, 0xf5, 0xa0, 0xff);

        /// <summary>
        /// Represents a remove device feature identity
        /// </summary>
        /// <remarks>
        /// The default identity is : {a4b70e14-cac9-4bc4-810c-3a2f616924b6}
        /// </remarks>
        public static readonly Guid RemoveDevice = new Guid(
            0xa4b70e14, 0xcac9, 0x4bc4, 0x81, 0x0c, 0x3a, 0x2f, 0x61, 0x69, 0x24, 0xb6);

        /// <summary>
        /// Represents an edit device node feature
        /// </summary>
        /// <remarks>
        /// The default identity is : {2dacf2ce-d5d1-4049-abdd-edb7a87b2fa2}
        /// </remarks>
        public static readonly Guid EditDeviceNode = new Guid(
            0x2dacf2ce, 0xd5d1, 0x4049, 0xab, 0xdd, 0xed, 0xb7, 0xa8, 0x7b, 0x2f, 0xa2);

        /// <summary>
        /// Represents an add device node feature
        /// </summary>
        /// <remarks>
        /// The default identity is : {4487d6a0-5b46-411c-9c6e-32318556f554}
        /// </remarks>
        public static readonly Guid AddDeviceNode = new Guid(
            0x4487d6a0, 0x5b46, 0x411c, 0x9c, 0x6e, 0x32, 0x31, 0x85, 0x56, 0xf5, 0x54);

        /// <summary>
        /// Represents a remove device node feature
        /// </summary>
        /// <remarks>
        /// The default identity is : {67ad231c-ac49-47a6-a3e0-4b6d8b2543f7}
        /// </remarks>
        public static readonly Guid RemoveDeviceNode = new Guid(
            0x67ad231c, 0xac49, 0x47a6, 0xa3, 0xe0, 0x4b, 0x6d, 0x8b, 0x25, 0x43, 0xf7);

        /// <summary>
        /// Represents an edit connection feature identity.
        /// </summary>
        /// <remarks>
        /// The default identity is: {367EF5C3-43E5-43C1-B59F-A3C16C277C26}
        /// </remarks>
        public static readonly Guid EditConnection = new Guid(
            0x367EF5C3, 0x43E5, 0x43C1, 0xB5, 0x9F, 0xA3, 0xC1, 0x6C, 0x27, 0x7C, 0x26);
    }
}
