/*
 * Defines fixed Guid identifiers for device-management operations. They are static readonly
 * fields, parsed from their string literals once, when the class is first touched. There are three
 * Edit identifiers and thirteen Add/Remove pairs. Isa5FeatureGroups puts the Edit ones in
 * EditFeatures and each Add or Remove one in AddFeatures or RemoveFeatures, so each field here
 * falls in exactly one of those sets. Consumers compare by Guid value, so the literal itself is
 * the identity.
 */
using System;

namespace ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement
{
    /// <summary>
    /// Only static members are declared, so code reaches the identifiers through the type name
    /// rather than through an instance.
    /// </summary>
    public class Isa5DeviceManagementFeatures
    {
        /// <summary>
        /// The three Edit identifiers are the only ones here that go into EditFeatures. Each is a
        /// separate value from the Add and Remove identifiers with a similar name: for example,
        /// EditResourceTargetParameterValue and AddResourceTargetParameterValue are distinct Guids
        /// and do not match each other in a lookup.
        /// </summary>
        public static readonly Guid EditConnectionParameter = new Guid("03F3D470-6D41-4C57-8A42-7C537967A942");
        public static readonly Guid EditResourceInterrupt = new Guid("9FC8E9E2-BB6E-447E-9021-4BC0B0BE8E95");
        public static readonly Guid EditResourceTargetParameterValue = new Guid("05AABD83-AB47-4421-82CC-42C29E692542");
        /// <summary>
        /// From here on, fields come in Add then Remove pairs, and Isa5FeatureGroups lists each one
        /// by name. Renaming or deleting a field means changing that entry too, or the group
        /// initializer stops compiling.
        /// </summary>
        public static readonly Guid AddConnection = new Guid("5943D10B-503F-41DE-BA3C-2961C55FE010");
        public static readonly Guid RemoveConnection = new Guid("10AB25EE-7E75-4B35-B825-5B4DA7BB1547");
        public static readonly Guid AddConnectionInfo = new Guid("4C5EF0A1-BDFF-4E54-9771-A2272E4FA5CA");
        public static readonly Guid RemoveConnectionInfo = new Guid("E4D246A5-2583-4FBF-90B6-452BA716BBC4");
        public static readonly Guid AddConnectionParameters = new Guid("0F66E011-5679-4F74-8476-9764E74262E4");
        public static readonly Guid RemoveConnectionParameters = new Guid("F3BDE47A-4D53-4216-8DA2-8290B979FA2C");
        public static readonly Guid AddConnectionConnectParameter = new Guid("D578C910-1A30-4196-B5D9-AD949F8E50A2");
        public static readonly Guid RemoveConnectionConnectParameter = new Guid("8B5C6C3B-42E7-408F-BB66-346717888EE9");
        public static readonly Guid AddDPMNetwork = new Guid("8847A016-88DB-489C-B3A5-38361E1FBC7B");
        public static readonly Guid RemoveDPMNetwork = new Guid("B6234D58-FF70-4D00-9C91-F35803CCA83C");
        public static readonly Guid AddNetworkInfo = new Guid("7C93D296-6F5A-408B-8D61-9A3A82160033");
        public static readonly Guid RemoveNetworkInfo = new Guid("5FE22154-7193-4395-9C81-663BD0CBCEBC");
        public static readonly Guid AddNetworkNetParameter = new Guid("5FD8D412-3C2F-431C-B2F4-4575F0C0610B");
        public static readonly Guid RemoveNetworkNetParameter = new Guid("E47C278C-F98D-487C-8C84-B60749493DB1");
        public static readonly Guid AddNetworkParameter = new Guid("B2854D8F-5B8E-44E7-90B6-1CBFE8C0A745");
        public static readonly Guid RemoveNetworkParameter = new Guid("D741E00D-642D-42EC-AEB2-8765FF99B954");
        public static readonly Guid AddDeviceInfo = new Guid("32226AE2-2245-4B2E-B160-BA2B1578A9AC");
        public static readonly Guid RemoveDeviceInfo = new Guid("ED9329D2-EB75-4F8A-B8D2-12D248C9A97C");
        public static readonly Guid AddResourceNetworkParameter = new Guid("B5BAC585-A3D4-443B-818F-21D4F46E25A6");
        public static readonly Guid RemoveResourceNetworkParameter = new Guid("5D14D4D3-D6C6-40E2-93F2-C3BCFFB73215");
        public static readonly Guid AddResourceNetworkParameterValue = new Guid("48360F16-E8C8-44C2-88DB-C1E2D60C06FF");
        public static readonly Guid RemoveResourceNetworkParameterValue = new Guid("06B8677E-5A3E-4281-A553-D152F143AB5E");
        public static readonly Guid AddResourceTargetParameterValue = new Guid("6003813E-DD84-4E1D-A74A-E1652B11D05D");
        public static readonly Guid RemoveResourceTargetParameterValue = new Guid("91044B6B-711E-4D40-95E5-E131120DA052");
        public static readonly Guid AddResourceInterrupt = new Guid("07D3762F-C9D8-46A7-87F9-6FAB0BCF1C16");
        public static readonly Guid RemoveResourceInterrupt = new Guid("4BBDAA25-02AA-4389-8E3F-2AB5880CC53F");
    }
}
