/*
 * Describes the global navigation section: it sits under the navigation section, shows a localized
 * global caption with no image, renders through a header control, and reports the same priority
 * for every section.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Globalization;

namespace ZalveLia.Workbench.DeviceView.Navigation.Sources
{
	public class GlobalSectionSource : BaseSectionSource
	{
		public override Control GetUserControl()
		{
			return new GlobalSectionHeaderUC();
		}

		public override string GetDisplayText(IWbSection section)
		{
			return ResDevice.Global;
		}

		public override ImageSource GetImageSource(IWbSection section)
		{
			return null;
		}

		public override Guid SourceId
		{
			get
			{
				return NavigationSectionIds.Global;
			}
		}
		public override Guid ParentSourceId
		{
			get
			{
				return NavigationSectionIds.Navigation;
			}
		}
		/// <summary>
		/// The section argument is ignored, so every section gets 100.
		/// </summary>
		public override int GetPriority(IWbSection section)
		{
			return 100;
		}
	}
}
