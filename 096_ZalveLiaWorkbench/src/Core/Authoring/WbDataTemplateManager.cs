namespace ZalveLia.Workbench.Core.Authoring
{
	using System;
	using System.ComponentModel.Composition;
	using System.Collections.Generic;
	using System.Linq;

	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;

	using ZalveLia.Acf;
	using ZalveLia.Acf.Core.Shell;
	using ZalveLia.Workbench.Aam.Core.Authoring;

	/// <summary>
	/// This class is based on <see cref="RegistrationAttribute"/> to register a workbench data template source manager into the global registry.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class WbDataTemplateManagerAttribute : RegistrationAttribute
	{
		/// <summary>
		/// Subkey under the registry root where data template managers are listed.
		/// </summary>
		public const string WB_SOURCES = "WbDataTemplateSource";
		public const string NAME = "Name";

		private readonly Type _type;

		/// <summary>
		/// Initializes a new instance of the <see cref="WbDataTemplateManagerAttribute"/> class.
		/// </summary>
		/// <param name="type">The type.</param>
		public WbDataTemplateManagerAttribute(Type type)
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
		/// Gets the format for the name that identifies the data template manager in the global registry file.
		/// </summary>
		private string RegKeyNameFormat
		{
			get
			{
				// Builds "WbDataTemplateSource\{guid}", with the type GUID in brace form.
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
		/// <param name="context">Contains information which helps to determine the data template manager information to save.</param>
		public override void Register(RegistrationAttribute.RegistrationContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			context.Log.WriteLine(string.Format(
				"Register WbDataTemplateManager {0} {1}",
				_type.Name,
				_type.GUID.ToString("B")));

			using (Key key = context.CreateKey(RegKeyNameFormat))
			{
				key.SetValue(NAME, _type.Name);
			}
		}

		/// <summary>
		/// Unregisters this data template manager.
		/// </summary>
		/// <param name="context">Contains information which helps to determine the data template manager information to save.</param>
		public override void Unregister(RegistrationAttribute.RegistrationContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			context.RemoveKey(RegKeyNameFormat);
		}
	}

	/// <summary>
	/// Merges data template managers from the registry with those imported through MEF.
	/// </summary>
	public class WbMainDataTemplateManager : AcfClsidServiceCollection, IWbMainDataTemplateManager, IWbDataTemplateManager
	{
		private Dictionary<Guid, IWbDataTemplateManager> _servicesDictionary;

		/// <summary>
		/// Filled by SatisfyImportsOnce in the constructor.
		/// </summary>
		[ImportMany(typeof(IWbDataTemplateManager))]
		private IEnumerable<IWbDataTemplateManager> _importedServices;
		private IList<IWbDataTemplateManager> _services;

		private List<IWbDataTemplateSource> _sources;

		public WbMainDataTemplateManager(IServiceProvider parentProvider)
			: base(parentProvider)
		{
			// Must run before InitializeServicesChain, which enumerates _importedServices.
			AcfShell.ComponentModel.DefaultCompositionService.SatisfyImportsOnce(this);
		}

		#region IWbDataTemplateManager Members

		public IEnumerable<IWbDataTemplateSource> GetDataTemplateSources()
		{
			if (_sources == null)
			{
				// Sources are gathered once from every manager and then cached.
				_sources = new List<IWbDataTemplateSource>();
				foreach (IWbDataTemplateManager sourceManager in Services.Values)
				{
					_sources.AddRange(sourceManager.GetDataTemplateSources());
				}
			}

			return _sources;
		}

		public IEnumerable<IWbDataTemplateSource> GetDataTemplateSources(Guid parent)
		{
			// Deferred filter by parent source id over the cached list.
			return GetDataTemplateSources()
				.Where(t => t.ParentSourceId == parent);
		}
		#endregion

		private Dictionary<Guid, IWbDataTemplateManager> Services
		{
			get
			{
				return _servicesDictionary ?? InitializeServicesChain();
			}
		}

		private Dictionary<Guid, IWbDataTemplateManager> InitializeServicesChain()
		{
			List<KeyValuePair<string, string>> wbServiceNamesAndClsids = new List<KeyValuePair<string, string>>();
			using (var vsRootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
			{
				// A missing root key just leaves the registry list empty.
				if (vsRootKey != null)
				{
					using (var wbServiceKey = vsRootKey.OpenSubKey(WbDataTemplateManagerAttribute.WB_SOURCES, false))
					{
						if (wbServiceKey != null)
						{
							foreach (var subKeyName in wbServiceKey.GetSubKeyNames())
							{
								using (var subKey = wbServiceKey.OpenSubKey(subKeyName))
								{
									string displayName = (string)subKey.GetValue(WbDataTemplateManagerAttribute.NAME);
									wbServiceNamesAndClsids.Add(new KeyValuePair<string, string>(displayName, subKeyName));
								}
							}
						}
					}
				}
			}

			var services = new Dictionary<Guid, IWbDataTemplateManager>();
			// Registry managers come first and imported ones are appended after them.
			_services = base.GetServices<IWbDataTemplateManager>(wbServiceNamesAndClsids).ToList();
			foreach (IWbDataTemplateManager instance in _importedServices)
			{
				_services.Add(instance);
			}

			foreach (IWbDataTemplateManager inst in _services)
			{
				// When GUIDs collide, the later entry (an imported one) replaces the registry one.
				services[inst.GetType().GUID] = inst;
			}
			_servicesDictionary = services;
			return services;
		}
	}
}
