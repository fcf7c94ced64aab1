namespace ZalveLia.Workbench.Core.Authoring
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;

	using ZalveLia.Acf;
	using ZalveLia.Workbench.Aam.Core.Authoring;

	/// <summary>
	/// This class is based on <see cref="RegistrationAttribute"/> to register a workbench UI source manager into the global registry.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class WbUISourceManagerAttribute : RegistrationAttribute
	{
		/// <summary>
		/// Subkey under the registry root where UI source managers are listed.
		/// </summary>
		public const string WB_SOURCES = "WbUISource";
		public const string NAME = "Name";

		private readonly Type _type;

		/// <summary>
		/// Initializes a new instance of the <see cref="WbUISourceManagerAttribute"/> class.
		/// </summary>
		/// <param name="type">The type.</param>
		public WbUISourceManagerAttribute(Type type)
		{
			_type = type;
		}

		/// <summary>
		/// Gets the type of the service to register.
		/// </summary>
		public Type ServiceType
		{
			get { return _type; }
		}

		/// <summary>
		/// Gets the format for the name that identifies the UI source manager in the global registry file.
		/// </summary>
		private string RegKeyNameFormat
		{
			get
			{
				// Builds "WbUISource\{guid}", because format "B" wraps the GUID in braces, e.g.
				// "WbUISource\{0a1b...}".
				return string.Format(
					"{0}\\{1}",
					WB_SOURCES,
					_type.GUID.ToString("B"));
			}
		}

		/// <summary>
		/// Called to register this component with the given context. The context contains the location
		/// where the registration inforomation should be placed. It also contains other information
		/// such as the type being registered and path information.
		/// </summary>
		/// <param name="context">Contains information which helps to determine the UI source manager information to save.</param>
		public override void Register(RegistrationAttribute.RegistrationContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			context.Log.WriteLine(string.Format(
				"Register WbUISourceManager {0} {1}",
				_type.Name,
				_type.GUID.ToString("B")));

			// One key per type GUID; the Name value holds the type's short name, which the main
			// manager reads back.
			using (Key key = context.CreateKey(RegKeyNameFormat))
			{
				key.SetValue(NAME, _type.Name);
			}
		}

		/// <summary>
		/// Unregisters this UI source manager.
		/// </summary>
		/// <param name="context">Contains information which helps to determine the UI source manager information to save.</param>
		public override void Unregister(RegistrationAttribute.RegistrationContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			// Removes the whole per-type key, including its Name value.
			context.RemoveKey(RegKeyNameFormat);
		}
	}

	/// <summary>
	/// Gathers the registered UI source managers and exposes the union of their sources.
	/// </summary>
	public class WbMainUISourceManager : AcfClsidServiceCollection, IWbMainUISourceManager, IWbUISourceManager
	{
		private Dictionary<Guid, IWbUISourceManager> _services;
		private List<IWbUISource> _sources;

		public WbMainUISourceManager(IServiceProvider parentProvider)
			: base(parentProvider)
		{ }

		private Dictionary<Guid, IWbUISourceManager> Services
		{
			get
			{
				// Built on first access, then cached in _services.
				return _services ?? InitializeServicesChain();
			}
		}

		private Dictionary<Guid, IWbUISourceManager> InitializeServicesChain()
		{
			List<KeyValuePair<string, string>> wbServiceNamesAndClsids = new List<KeyValuePair<string, string>>();
			// Reads the user-settings registry root of the shell.
			using (var vsRootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
			{
				using (var wbServiceKey = vsRootKey.OpenSubKey(WbDataTemplateManagerAttribute.WB_SOURCES, false))
				{
					if (wbServiceKey != null)
					{
						foreach (var subKeyName in wbServiceKey.GetSubKeyNames())
						{
							using (var subKey = wbServiceKey.OpenSubKey(subKeyName))
							{
								// Pairs the stored type name with the subkey name, the CLSID in
								// brace form, for the base class to create instances.
								string displayName = (string)subKey.GetValue(WbUISourceManagerAttribute.NAME);
								wbServiceNamesAndClsids.Add(new KeyValuePair<string, string>(displayName, subKeyName));
							}
						}
					}
				}
			}

			var services = new Dictionary<Guid, IWbUISourceManager>();
			IEnumerable<IWbUISourceManager> i = base.GetServices<IWbUISourceManager>(wbServiceNamesAndClsids);
			foreach (IWbUISourceManager instance in i)
			{
				// Keyed by the instance type GUID, so a type created twice keeps only the last
				// instance.
				services[instance.GetType().GUID] = instance;
			}
			_services = services;
			return services;
		}

		#region IWbUISourceManager Members
		public IEnumerable<IWbUISource> GetUISources()
		{
			// Sources are collected once; managers or sources added later are not seen.
			if (_sources == null)
			{
				_sources = new List<IWbUISource>();
				foreach (IWbUISourceManager sourceManager in Services.Values)
				{
					_sources.AddRange(sourceManager.GetUISources());
				}
			}
			return _sources;
		}

		public IEnumerable<IWbUISource> GetUISources(Guid sourceId)
		{
			// Deferred filter over the cached list, evaluated on each enumeration.
			return GetUISources().Where(s => s.SourceId == sourceId);
		}

		public IEnumerable<T> GetUISources<T>(Guid sourceId, object element) where T : IWbUISource
		{
			// OfType runs first, so CanProvideUserControl is only asked of sources of type T.
			return GetUISources().OfType<T>().Where(s => s.SourceId == sourceId && s.CanProvideUserControl(element));
		}
		#endregion
	}
}
