using System;
using System.Globalization;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace ZalveLia.Acf.ProjectType.Authoring
{
	/// <summary>
	/// This attribute is used to register components inside a specific entry
	/// in the registry. It takes care of saving a priority that define the order
	/// a list of components (with the same chain) must appears.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class AcfChainOfResponsibilityAttribute : RegistrationAttribute
	{
		/// <summary>
		/// Builds an instance of AcfChainOfResponsibility.
		/// </summary>
		/// <param name="chain">Chain guid.</param>
		/// <param name="type">The type of the component we register.</param>
		/// <param name="priority">Priority of the component in the chain order.</param>
		public AcfChainOfResponsibilityAttribute(string chain, Type type, int priority)
		{
			// An empty chain is rejected too, since the key path would then start with a bare
			// separator.
			if (string.IsNullOrEmpty(chain))
			{
				throw new ArgumentNullException("chain");
			}
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			this.Chain = chain;
			this.Type = type;
			this.Priority = priority;
			// The key is the chain name plus the registered type's GUID in braces, so two types in
			// one chain get separate keys while a repeated type overwrites its own.
			this.KeyName = chain + "\\" + type.GUID.ToString("B");
		}

		#region Accessors

		/// <summary>
		/// Gets the component chain id.
		/// </summary>
		public string Chain
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the managed object Type for this component.
		/// </summary>
		public Type Type
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the priority of the component in the chain Order.
		/// </summary>
		public int Priority
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the registration key name.
		/// </summary>
		public string KeyName
		{
			get;
			private set;
		}

		#endregion

		#region RegistrationAttribute overriden

		/// <summary>
		/// Called to register this attribute with the given context.  The context
		/// contains the location where the registration inforomation should be placed.
		/// It also contains other information such as the type being registered and path information.
		/// </summary>
		/// <param name="context"></param>
		public override void Register(RegistrationContext context)
		{
			context.Log.WriteLine(string.Format(CultureInfo.InvariantCulture, "Register DocumentManager {0}", this.KeyName));
			using(Key childKey = context.CreateKey(KeyName))
			{
				childKey.SetValue("Name", this.Type.Name);
				// Priority is stored as a string value, so readers must parse it rather than read
				// a registry number.
				childKey.SetValue("Priority", this.Priority.ToString());
			}

		}

		/// <summary>
		/// Unregister this component.
		/// </summary>
		/// <param name="context"></param>
		public override void Unregister(RegistrationContext context)
		{
			context.Log.WriteLine(string.Format(CultureInfo.InvariantCulture, "Un-register DocumentManager {0}", this.KeyName));
			// Only the per-type key is removed; the shared chain key stays for other components.
			context.RemoveKey(KeyName);
		}

		#endregion
	}

	/// <summary>
	/// This attribute is used to register document managers inside a specific entry
	/// in the registry. It takes care of saving a priority that define the order of
	/// the document managers.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class AcfDocumentManagerAttribute : AcfChainOfResponsibilityAttribute
	{
		/// <summary>
		/// Builds an instance of AcfDocumentManagerAttribute.
		/// </summary>
		/// <param name="type">The type of the component we register.</param>
		/// <param name="priority">Priority of the component in the chain order.</param>
		public AcfDocumentManagerAttribute(Type type, int priority)
			: base("DocumentManagers", type, priority)
		{
			// Empty.
		}
	}
}
