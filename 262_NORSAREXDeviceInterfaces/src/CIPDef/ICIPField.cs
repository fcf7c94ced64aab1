namespace NORSAREX.Device.Interfaces.CIPDef
{
	/// <summary>
	/// Field of a CIP file, looked up by its id (ICIPFile.GetField).
	/// </summary>
	public interface ICIPField : ICIPIdentifiable
	{
	}
}
