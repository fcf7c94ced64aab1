namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Capability bits a resource reports (GET RESOURCE CAPABILITIES). Bits 0 to 14 are those that
    /// CipResourceGetCapabilities names (ISA_RES_CAPS_*); the others follow in the order in which
    /// LogResourceCapabilities reports them.
    /// </summary>
    [System.Flags]
    public enum IsaResourceCapability : uint
    {
        IsaResCapabilityTicStepByStepDebug = 0x00000001,
        IsaResCapabilityTicLongJump = 0x00000002,
        IsaResCapabilityInternalVarLocking = 0x00000004,
        IsaResCapabilityNewBinding = 0x00000008,
        IsaResCapabilityLintUlint = 0x00000010,
        IsaResCapabilityLargeFloat = 0x00000020,
        IsaResCapabilityRdcc2 = 0x00000040,
        IsaResCapabilitySoeService = 0x00000080,
        IsaResCapabilityModbusService = 0x00000100,
        IsaResCapabilityNewBindingUpd = 0x00000200,
        IsaResCapabilityLockElementOfComplexVar = 0x00000400,
        IsaResCapabilityOptimisedTic = 0x00000800,
        IsaResCapabilityCycletimeInMicrosecond = 0x00001000,
        IsaResCapabilityEnhancedOnLineChanging = 0x00002000,
        IsaResCapabilityIec61850 = 0x00004000,
        IsaResCapabilityFlexibleArrayFbInputPtr = 0x00008000,
        IsaResCapabilityInterruptAssociation = 0x00010000,
        IsaResCapabilityEthercatMaster = 0x00020000,
        IsaResCapabilitySfcTransitionWithPriority = 0x00040000,
        IsaResCapabilityLargePou = 0x00080000,
        IsaResCapabilityWiringOnComplexMember = 0x00100000,
        IsaResCapabilityNetworkInstances = 0x00200000,
        IsaResCapabilityFailover = 0x00400000,
        IsaResCapabilityOemParameterInIo = 0x00800000,
        IsaResCapabilityBitAccessInComplexVar = 0x01000000,
        IsaResCapabilityOnLineChangingCfbInitExit = 0x02000000,
        IsaResCapabilityOnLineChangingPouNumberPersistence = 0x04000000,
        IsaResCapabilityBitAddressing = 0x08000000,
        IsaResCapabilityEnhancedProject = 0x10000000,
    }
}
