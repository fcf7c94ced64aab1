/*
 * Hands out the password-value writer, built on the owner's manager connection.
 */
namespace LORLEVEX.Model.DPI.Password
{
	using LORLEVEX.Model.Core;
	using LORLEVEX.Utilities.Message;

	public class DpiReadWriteSourceFactory : IReadWriteSourceFactory
	{
		public IWritable<ushort> GetPasswordValueWriter(IDpiPasswordValue owner)
		{
			return new PasswordValueDpiAdapter(owner, owner.Manager.Connection);
		}
	}
}
