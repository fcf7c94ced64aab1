namespace ZalveLia.Acf
{
	using ZalveLia.Acf.VsxBase.Utility;

	/// <summary>
	/// The lookups of <see cref="AcfPart"/> in the form the ObviFen model (068) calls them,
	/// as methods of the part itself.
	/// </summary>
	public static class AcfPartExtensions
	{
		public static T FindSubpart<T>(this IAcfPart part) where T : class, IAcfPart
		{ return AcfVsxUtility.FindSubpart<T>(part); }

		// 103's export disposes the copies it exported, as AcfElement.DisposePart does for its own parts.
		public static void DisposePart(this IAcfPart part)
		{
			(part as System.IDisposable)?.Dispose();
		}
	}
}
