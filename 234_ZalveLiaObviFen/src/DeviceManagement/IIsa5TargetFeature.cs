namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;

	/// <summary>
	/// Defines the target feature object.
	/// </summary>
	public interface IIsa5TargetFeature : IAcfSymbolicElement
	{
		/// <summary>
		/// Gets or sets a value indicating if the feature is supported.
		/// </summary>
		bool IsSupported
		{
			// This can be written, so support can be changed per target independently of the
			// Features string.
			get;
			set;
		}
	}
}
