/*
 * Looks up the display name for a given name through a mapper shared by all instances, and returns
 * an empty string whenever the theme service, the mapper or a matching mapping is missing.
 */
namespace SELDALOR.CrossReferenceBrowserPackage
{

	using SELDALOR.DisplayThemeManagerService;
	using ZalveLia.Workbench.DisplayNameMapper.Internal;
	using Microsoft.VisualStudio.Shell;

	public class CcwCrossReferenceDisplayNameService
	{
        public static IWbDisplayNameMapper WbDisplayNameMapper;
		private static IDisplayThemeManagerService displayThemeManagerService;

		public CcwCrossReferenceDisplayNameService()
		{
			// The field is static, so each new instance overwrites the value seen by every
			// instance; until one is constructed, GetDisplayName always returns empty.
			displayThemeManagerService = Package.GetGlobalService(typeof(IDisplayThemeManagerService)) as IDisplayThemeManagerService;
		}

		public string GetDisplayName(string name)
		{
			if (displayThemeManagerService == null)
			{
				return string.Empty;
			}

			if (WbDisplayNameMapper != null)
			{
                IWbDisplayNameMapping ioMapping = WbDisplayNameMapper.GetDisplayNameMapping(name);
				if (ioMapping != null)
				{
					return ioMapping.DisplayName;
				}
			}

			return string.Empty;
		}
	}
}
