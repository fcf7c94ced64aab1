namespace NORSAREX.Device.Interfaces.LCDef
{
	/// <summary>
	/// Instance attribute ids of the light curtain object (class 0x3AA) that are read one by one.
	/// </summary>
	public enum LightCurtainObjInstanceAttrEnum
	{
		FirmwareRevision = LcObjectAttributeIds.OidFwRevAttribute,
	}
}
