namespace ZalveLia.Workbench.DisplayNameMapper.Internal
{
	/// <summary>
	/// One mapped name: the name shown in place of the original.
	/// </summary>
	public interface IWbDisplayNameMapping
	{
		string DisplayName { get; }
	}
}
