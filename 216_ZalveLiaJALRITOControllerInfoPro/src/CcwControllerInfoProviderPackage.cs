/*
 * Sets up a Visual Studio package that configures logging, publishes three controller-information
 * services and watches the solution. Initialize first configures a logger whose file names come
 * from the executing assembly's name. It then runs the base initialization and registers the local
 * provider, the import provider and the import validator in the package's own service container.
 * Last, it starts a solution listener. Dispose releases that listener before the base cleanup.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.JALRITO.ClientBase.ControllerInfoProvider;
using ZalveLia.JALRITO.ControllerInfoProvider.Info;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model;
using ZalveLia.Setup;
using Microsoft.VisualStudio.Shell;

using System.Diagnostics;
using ZalveLia.JALRITO.ControllerInfoProvider.Vsx.Resources;
using ZalveLia.JALRITO.ControllerInfoProvider.Validation;
using Microsoft.VisualStudio.Shell.Interop;
  using ZalveLia.Acf;

namespace ZalveLia.JALRITO.ControllerInfoProvider.Vsx
{
	/// <summary>
	/// Keeps the command-set GUID both as a string and as a parsed Guid.
	/// </summary>
	static class GuidList
	{
		/// <summary>
		/// Must be a const string because the Guid attribute on the package needs a compile-time
		/// constant.
		/// </summary>
		public const string guidZalveLia_CCW_ControllerInfoProvider_VsxCmdSetString = "7F673416-040D-4113-8064-E96EEBE7562C";
		public static readonly Guid guidZalveLia_CCW_ControllerInfoProvider_VsxCmdSet = new Guid(guidZalveLia_CCW_ControllerInfoProvider_VsxCmdSetString);
	}


	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
	[Guid(GuidList.guidZalveLia_CCW_ControllerInfoProvider_VsxCmdSetString)]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
	[ProvideService(typeof(SCcwLocalControllerInfoProvider))]
	[ProvideService(typeof(SCcwImportControllerInfoProvider))]
	[ProvideService(typeof(IIsa5XmlImportValidator))]
	public sealed class CcwControllerInfoProviderPackage : AcfPackage
	{
		/// <summary>
		/// Stays null until Initialize runs, which is why Dispose checks it.
		/// </summary>
		private ControllerInfoProviderListener _solutionListener;

		public CcwControllerInfoProviderPackage()
		{

      System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this));
		}


		protected override void Initialize()
		{
      System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this));

			// Runs before base.Initialize and the service registration, so logging is configured
			// before any of those steps.
			InitializeLogger();

			base.Initialize();


			IServiceContainer container = this;

			// Passing true promotes each service to the parent container, so it can be resolved
			// outside this package.
			container.AddService(typeof(SCcwLocalControllerInfoProvider),new LocalControllerInfoProvider(), true);
			container.AddService(typeof(SCcwImportControllerInfoProvider), new ImportControllerInfoProvider(), true);
			container.AddService(typeof (IIsa5XmlImportValidator), new ImportValidator(), true);

			// Gets the package as its service provider, and uses it later to look up IAcfSolution.
			_solutionListener = new ControllerInfoProviderListener(this);
			_solutionListener.Initialize();
		}

		private void InitializeLogger()
		{
			// For an assembly at C:\x\Foo.dll this gives the log file "Foo.log" and the config
			// file "FooLogConfig.xml". Both are bare file names with no directory.
			string configFile = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
			string logFile = configFile + ".log";
			configFile += "LogConfig.xml";

			Log.ConfigureXmlLogger(configFile, logFile, Resources.Resources.ZalveLia_CCW_ControllerInfoProvider_VsxLogConfig);
			ControllerInfoProviderLogger.Logger.Info("CCW ControllerInfoProvider - Logger initialized.");
		}

		protected override void Dispose(bool disposing)
		{
			// The listener exists only if Initialize ran.
			if (disposing && _solutionListener != null)
			{
				_solutionListener.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
