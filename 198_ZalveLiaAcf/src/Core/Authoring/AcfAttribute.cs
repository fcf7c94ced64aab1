namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// Bits of IAcfAttributes.Attributes. Bit 0 marks a system variable (020's IsSystemVariable);
	/// POU_EXPORTED marks a member exported by its POU, which 096's monitoring hides. No file gives
	/// its bit, so the next one is taken.
	/// </summary>
	public static class AcfAttribute
	{
		public const int POU_EXPORTED = 0x2;
	}
}
