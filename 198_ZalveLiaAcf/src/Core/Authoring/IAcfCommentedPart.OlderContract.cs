namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// Provides access to comment of a AcfPart and its notification.
	/// </summary>
    public interface IAcfCommentedPart : IAcfNotifyChange
    {
		/// <summary>
		/// Settable. As an IAcfNotifyChange, changes can be reported through the property change
		/// events.
		/// </summary>
		string Comment { get; set; }
	}
}
