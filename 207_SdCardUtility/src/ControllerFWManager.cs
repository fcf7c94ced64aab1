namespace SdCardUtility
{
	using System.Xml;
	using System.Windows.Data;
	using System.Resources;
	using UtilityViewModelBase;
	using SdCardUtilityToolBase;

	/// <summary>
	/// Exposes the supported-controller catalogue as an XmlDataProvider so views can bind to it
	/// directly.
	/// </summary>
	public class ControllerFWManager
	{
		private readonly XmlDataProvider provider = new XmlDataProvider();
		
		public ControllerFWManager()
		{
			LoadSupportedCatalog();
		}
		
		public XmlDataProvider ControllersProvider
		{
			get { return provider; }
		}
		
		/// <summary>
		/// Loads the supported controller catalog for the XmlDataProvider
		/// </summary>
		private void LoadSupportedCatalog()
		{
		    XmlDocument doc = new XmlDocument();
		    
		    // Load Resx file into XmlDocument using the shared toolbase resource
		    // Resource file is for in-use CCW supported controllers information
		    doc.LoadXml(SdCardUtilityToolBaseResx.CcwControllerInfo);
		    // The document is assigned before the XPath, so the provider has both once
		    // construction ends; bindings select each Controller element under ControllerType.
		    provider.Document = doc;
		    provider.XPath = @"/Controllers/ControllerType/Controller";
		}
	}
}
