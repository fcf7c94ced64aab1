/*
 * A part that registers its default and global settings on a given manager.
 */
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam.Setting
{
	public interface IWbSettingProvider : IWbPart
	{
		void CreateDefaultSetting(IWbSettingManager manager);
		void CreateGlobalSetting(IWbSettingManager manager);
	}
}
