namespace NORSAREX.Device.Interfaces.CIPDef
{
	/// <summary>
	/// Class or instance attribute of a CIP object, looked up by its id (ICIPObject.GetClassAttribute/GetInstanceAttribute).
	/// </summary>
	public interface ICIPAttribute : ICIPIdentifiable
	{
	}
}
