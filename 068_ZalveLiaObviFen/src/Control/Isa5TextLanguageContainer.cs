/*
 * A text-based language container that provides a port factory and a source code generator as
 * services. Its identity comes from the owning POU definition plus its name. Breakpoints depend on
 * the nearest IIsa5Pou ancestor having IsGenerateDebugInfo set. When it is set,
 * CreateBreakpointCore makes a conditional breakpoint and registers it with the library's online
 * session manager. Equality needs the same kind, the same name, and text that matches once
 * trimmed. The hash uses the name alone, so equal containers hash alike.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using EnvDTE;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.ObviFen.Control
{
	public class Isa5TextLanguageContainer : AcfTextLanguageContainer, IAcfBreakpointFactory
	{
		public Isa5TextLanguageContainer(AcfLanguageContainerKind kind, string languageName, string text)
			: base(kind, languageName, text)
		{
		}

		/// <summary>
		/// Any text passes validation in this container.
		/// </summary>
		protected override void ValidateTextCore(string text)
		{
			// Do nothing
		}

		protected override object GetServiceCustomCore(Type serviceType)
		{
			// Each request builds a new port factory or generator, and nothing is cached. Other
			// service types go to the base class.
			if (serviceType == typeof(IAcfPortFactory)) return GetPortFactory();
			if (serviceType == typeof(IIsa5SourceCodeGenerator)) return GetStfGenerator();
			return base.GetServiceCustomCore(serviceType);
		}

		protected override bool IsSelfServiceAvailable(Type serviceType)
		{
			// Handle special cases such as breakpoint creation
			if (serviceType == typeof(IAcfBreakpointFactory))
			{
				// If the PLU support break point,then support break point in language container
				IIsa5Pou pou = AcfUtility.SearchInParent<IIsa5Pou>(Parent);
				// With no POU ancestor, or with debug info turned off, the container does not
				// offer breakpoint creation itself.
				if (pou != null)
				{
					if (pou.IsGenerateDebugInfo)
					{
						return true;
					}
				}
				return false;
			}

			return base.IsSelfServiceAvailable(serviceType);
		} 

		protected virtual IAcfPortFactory GetPortFactory()
		{
			// The port factory gets this container as its Parent.
			return new Isa5LanguageContainerPortFactory { Parent = this };
		}

		private static IIsa5SourceCodeGenerator GetStfGenerator()
		{
			return new Isa5TextLanguageContainerGenerator();
		}

		protected override AcfPersistId CreateIdCore()
		{
			// When there is no POU definition among the thread elements, the POU part of the ID is
			// null and only the name is set.
			IAcfPouDefinition pou = GetThreadElements<IAcfPouDefinition>().FirstOrDefault();
			return new Isa5LanguageContainerPersistId(pou != null ? (AcfPersistId)pou.Id : null, GetName());
		}

		public IAcfBreakpoint CreateBreakpoint(IAcfLocation location)
		{
			return CreateBreakpointCore(location, null);
		}

		public IAcfBreakpoint CreateBreakpoint(IAcfLocation location, IAcfServiceProviderElement context)
		{
			return CreateBreakpointCore(location, context);
		}

		/// <summary>
		/// No POU is required among the thread elements, since the table is built
		/// from this container alone.
		/// </summary>
		public override IAcfSymbolicElementTable CreateSymbolicElementTable()
		{
			// Search for a POU
			var pou = GetThreadElements<IAcfPou>().FirstOrDefault();

			// Create symbol table
			return new Isa5TextSymbolicElementTable(this);
		}

		IAcfBreakpoint CreateBreakpointCore(IAcfLocation location, IAcfServiceProviderElement context)
		{
			// A null location throws before any ancestor lookup.
			if (location == null) throw new ArgumentNullException("location");

			Isa5Breakpoint breakpoint = null;
			IIsa5Pou pou = AcfUtility.SearchInParent<IIsa5Pou>(Parent);
			// Without debug info, no breakpoint is made and null is returned. The status bar
			// message is shown only when the shell provides a DTE.
			if (pou != null && pou.IsGenerateDebugInfo)
			{
				breakpoint = new Isa5ConditionalBreakpoint(this, location);
				if (context != null)
				{
					breakpoint.Context = context;
				}
			}
			else
			{
				// If the text is not ready to debug, display error message in statusber
				var dte = AcfShell.Shell.GetService(typeof(DTE)) as DTE;
				if (dte != null)
				{
					dte.StatusBar.Text = ObviFen.Globalization.Control.BreakPointAddFail;
					dte.StatusBar.Highlight(true);
				}
			}

			// Create breakpoint
			IIsa5Library library = AcfUtility.SearchInParent<IIsa5Library>(this);
			// Registration happens only when the library's session manager is an
			// Isa5OnlineSessionManager. Otherwise the breakpoint is returned unregistered and is
			// never marked running.
			Isa5OnlineSessionManager online = library != null ? library.OnlineSessionManager as Isa5OnlineSessionManager : null;

			// If the plu support break point,then add break point 
			if (breakpoint != null && online != null)
			{
				// The result of AddBreakpoint becomes the breakpoint's running state.
				breakpoint.SetRunning(online.AddBreakpoint(breakpoint));
			}

			return breakpoint;
		}


		public override string HelpLink
		{
			get
			{
				// The help link is looked up by the kind's type and value. It falls back to an
				// empty string when there is no provider or the link is null.
				var provider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
				if (provider == null) return String.Empty;
				string link = provider.GetHelpLink(GetKind().GetType(), GetKind()).HelpLink;
				return link ?? String.Empty;
			}
		}

		public override int GetHashCode()
		{
			// Hashing by name alone agrees with Equals, which requires equal names.
			return GetName().GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (Object.ReferenceEquals(obj, this)) return true;
			if (obj == null) return false;
			// A different hash means a different name, so the method can return early before the
			// type check.
			if (obj.GetHashCode() != GetHashCode()) return false;
			Isa5TextLanguageContainer container = obj as Isa5TextLanguageContainer;
			if (container == null) return false;
			return container.GetKind().Equals(GetKind()) &&
			       container.GetName().Equals(GetName()) &&
			       TextEquals(container.Text);
		}


		/// <summary>
		/// Compare the text for content equal, regardless of leading and trailing white space and new lines
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		private bool TextEquals(string other)
		{
			// Trim removes whitespace and new lines at both ends only. For example, "  x := 1;\n"
			// equals "x := 1;", but inner spacing must match.
			string thisText = Text.Trim();
			string otherText = other.Trim();

			return thisText.Equals(otherText);
		}
	}
}
