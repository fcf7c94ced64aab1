/*
 * Declares a variable contract that adds a user address and retain flags to the base variable.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
	public interface IIsa5Variable : IAcfVariable, IAcfAlias, IAcfAttributes, IIsa5CollectionItem, ZalveLia.Acf.Core.Authoring.IAcfCategoryProvider
	{
		string UserAddress { get; set; }
		/// <summary>
		/// These two flags are read-only, so callers can test them but cannot change them.
		/// </summary>
		bool IsFor61499Binding { get; }
		bool IsDeleted { get; }
		IAcfValue RetainFlags { get; set; }
	}
}
