using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.OperationComponents.StdDrive
{
	/// <summary> An OC to create DSI databases
	/// </summary>
	public class DsiCreateDatabases : StdDriveCreateDatabases
	{
		/// <summary> A DSI node.
		/// </summary>
		private IDsiNode m_node;

		/// <summary> The available languages
		/// </summary>
		private IEnumerable<StdDriveLanguage> m_availableLanguages;

		/// <summary> The current language set on the device
		/// </summary>
		private StdDriveLanguage m_currentLanguage;

		/// <summary> The default languages
		/// </summary>
		private IList<StdDriveLanguage> m_defaultLanguages;

		/// <summary> Initializes OC configurations.
		/// </summary>
		/// <param name="workflowConfiguration">The workflow configuration.</param>
		public override void Initialize(IWorkflowConfiguration workflowConfiguration)
		{
			// The base setup runs first; the language fields below read the configured node, which
			// must be a DSI node.
			base.Initialize(workflowConfiguration);
			m_node = (IDsiNode)workflowConfiguration.ConfiguredNode;
			m_currentLanguage = m_node.PrimaryModule.DeviceLanguage.Language.Data.Value;
			m_availableLanguages = GetAvailableLanguages();
			m_defaultLanguages = PopulateDefaultLanguages();
		}

		/// <summary> Gets the available languages.
		/// </summary>
		/// <returns>The languages available on the device.</returns>
		private IEnumerable<StdDriveLanguage> GetAvailableLanguages()
		{
			// For a multi-drive node the list is the union over ports that support a language, so
			// a language offered by any one drive is included once.
			if (m_node.IsMultiDrive)
			{
				HashSet<StdDriveLanguage> output = new HashSet<StdDriveLanguage>();
				foreach (var item in m_node.Ports.Values)
				{
					if (item.DeviceLanguage.IsSupported)
					{
						output.UnionWith(item.DeviceLanguage.Language.AvailableLanguages);
					}
				}

				// When no port supports a language the set is empty.
				return output;
			}
			else
			{
				return m_node.PrimaryModule.DeviceLanguage.Language.AvailableLanguages;
			}
		}

		/// <summary> Populates the default languages.
		/// </summary>
		/// <returns>A list of default languages.</returns>
		private IList<StdDriveLanguage> PopulateDefaultLanguages()
		{
			IList<StdDriveLanguage> languages = new List<StdDriveLanguage>();
			languages.Add(StdDriveLanguage.English);
			languages.Add(m_node.PrimaryModule.DeviceLanguage.Language.Data.Value);
			// The value stays at its default when the UI culture has no matching display language,
			// and is then not added.
			StdDriveLanguage currentUILanguage = default;
			if (m_node.PrimaryModule.DisplayLanguage.TryGetLanguage(CultureInfo.CurrentUICulture.LCID, out currentUILanguage))
			{
				languages.Add(currentUILanguage);
			}

			// Distinct keeps the first occurrence, so English stays first. Example: English device
			// with an English UI gives a single entry.
			return languages.Distinct().ToList();
		}

		/// <summary> Gets the available languages.
		/// </summary>
		public override IEnumerable<StdDriveLanguage> AvailableLanguages
		{
			get { return m_availableLanguages; }
		}

		/// <summary> Gets the current language.
		/// </summary>
		public override StdDriveLanguage CurrentLanguage
		{
			get { return m_currentLanguage; }
		}

		/// <summary> Gets the default languages.
		/// </summary>
		public override IList<StdDriveLanguage> DefaultLanguages
		{
			get { return m_defaultLanguages; }
		}
	}
}
