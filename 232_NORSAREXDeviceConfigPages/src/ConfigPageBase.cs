/*
 * Base user control for configuration pages; SetVm makes the given view model the binding source.
 */
using System.Windows.Controls;
using NORSAREX.ConfigViewInterface;
using NORSAREX.ViewModelCommon;


namespace NORSAREX.DeviceConfigPages
{
	public class ConfigPageBase : UserControl, ILcConfigPage
	{
		public virtual void SetVm(ConfigViewModelBase vm)
		{
			DataContext = vm;
		}
	}
}
