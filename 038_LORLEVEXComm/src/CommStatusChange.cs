namespace LORLEVEX.Comm
{
	/// <summary>
	/// ONLINE Comm status change indicator.
	/// </summary>
	public enum CommStatusChange
	{
		/// <summary>
		/// The comm connection has been lost.
		/// </summary>
		CommLoss,

		/// <summary>
		/// The comm connection has been re-established.
		/// </summary>
		CommReestablish

	}
}
