namespace ZalveLia.Workbench.Core.Authoring
{
	using System;
	using System.Collections.Generic;

	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;

	using ZalveLia.Acf;
	using ZalveLia.Workbench.Aam.Core.Authoring;

	/// <summary>
	/// This class is based on <see cref="RegistrationAttribute"/> to register a workbench language kind editor manager into the global registry.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class WbLanguageKindEditorAttribute : RegistrationAttribute
	{
		/// <summary>
		/// Subkey under the registry root where language kind editor managers are listed.
		/// </summary>
		public const string WB_LANGUAGE_EDITOR = "WbLanguageEditor";
		public const string NAME = "Name";

		private readonly Type _type;

		/// <summary>
		/// Initializes a new instance of the <see cref="WbLanguageKindEditorAttribute"/> class.
		/// </summary>
		/// <param name="type">The type.</param>
		public WbLanguageKindEditorAttribute(Type type)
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
		/// Gets the format for the name that identifies the language kind editor manager in the global registry file.
		/// </summary>
		private string RegKeyNameFormat
		{
			get
			{
				// Builds "WbLanguageEditor\{guid}", with the type GUID in brace form ("B").
				return string.Format(
					"{0}\\{1}",
					WB_LANGUAGE_EDITOR,
					_type.GUID.ToString("B"));
			}
		}

		/// <summary>
		/// Called to register this component with the given context. The context contains the location
		/// where the registration inforomation should be placed. It also contains other information
		/// such as the type being registered and path information.
		/// </summary>
		/// <param name="context">Contains information which helps to determine the language kind editor manager information to save.</param>
		public override void Register(RegistrationAttribute.RegistrationContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			context.Log.WriteLine(string.Format(
				"Register WbLanguageKindEditor {0} {1}",
				_type.Name,
				_type.GUID.ToString("B")));

			// The Name value stores the type's short name; InitializeServicesChain reads it back.
			using (Key key = context.CreateKey(RegKeyNameFormat))
			{
				key.SetValue(NAME, _type.Name);
			}
		}

		/// <summary>
		/// Unregisters this language kind editor manager.
		/// </summary>
		/// <param name="context">Contains information which helps to determine the language kind editor manager information to save.</param>
		public override void Unregister(RegistrationAttribute.RegistrationContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			// Deletes the whole per-type key.
			context.RemoveKey(RegKeyNameFormat);
		}
	}

	/// <summary>
	/// Collects the language kind editor managers registered under WbLanguageEditor.
	/// </summary>
	public class WbMainLanguageKindEditorManager : AcfClsidServiceCollection, IWbMainLanguageKindEditorManager
	{
		private Dictionary<Guid, IWbLanguageKindEditorManager> _services;

		public WbMainLanguageKindEditorManager(IServiceProvider parentProvider)
			: base(parentProvider)
		{ }

		private Dictionary<Guid, IWbLanguageKindEditorManager> Services
		{
			get
			{
				// Lazy: the first access builds and caches the dictionary.
				return _services ?? InitializeServicesChain();
			}
		}

		private Dictionary<Guid, IWbLanguageKindEditorManager> InitializeServicesChain()
		{
			List<KeyValuePair<string, string>> wbServiceNamesAndClsids = new List<KeyValuePair<string, string>>();
			using (var vsRootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
			{
				using (var wbServiceKey = vsRootKey.OpenSubKey(WbLanguageKindEditorAttribute.WB_LANGUAGE_EDITOR, false))
				{
					if (wbServiceKey != null)
					{
						foreach (var subKeyName in wbServiceKey.GetSubKeyNames())
						{
							using (var subKey = wbServiceKey.OpenSubKey(subKeyName))
							{
								string displayName = (string)subKey.GetValue(WbLanguageKindEditorAttribute.NAME);
								// Pairs the type name with the subkey name, the CLSID string, for
								// GetServices.
								wbServiceNamesAndClsids.Add(new KeyValuePair<string, string>(displayName, subKeyName));
							}
						}
					}
				}
			}

			var services = new Dictionary<Guid, IWbLanguageKindEditorManager>();
			IEnumerable<IWbLanguageKindEditorManager> i = base.GetServices<IWbLanguageKindEditorManager>(wbServiceNamesAndClsids);
			foreach (IWbLanguageKindEditorManager instance in i)
			{
				// Duplicate type GUIDs collapse to the last instance created.
				services[instance.GetType().GUID] = instance;
			}
			_services = services;
			return services;
		}

		#region IWbMainLanguageKindEditorManager Members
		public IEnumerable<IWbLanguageKindEditorManager> GetLanguageKindEditorManager()
		{
			// Returns the live values of the cached dictionary; dictionary order is not
			// guaranteed.
			return Services.Values;
		}
		#endregion
	}
}
