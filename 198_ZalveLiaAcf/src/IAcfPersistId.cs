using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf
{
	/// <summary>
	/// Identifies a part with a persistent ID.
	/// </summary>
    public interface IAcfPersistId : IAcfId
    {
        /// <summary>
        /// Gets an acf object instance inside the specified POU
        /// </summary>
        IAcfElement Bind(IAcfLibrary root);
	}
}
