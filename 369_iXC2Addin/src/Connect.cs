using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using EnvDTE80;

using ZalveLia.Acf.VsxBase.Utility;

using iXC2Addin.WorkBench;

namespace iXC2Addin
{
	/// <summary>
	/// Rebuilds the build time from the assembly version. Build counts days from 2000-01-01, and
	/// MinorRevision counts two-second steps. Example: Build 10 and MinorRevision 1800 give
	/// 2000-01-11 01:00:00.
	/// </summary>
	internal static class AssemblyCreationDate
	{
		public readonly static DateTime Value;

		static AssemblyCreationDate()
		{
			Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
			//set the default date to midnight 1.1.2000
			DateTime sctDefault = new DateTime(2000, 1, 1);
			sctDefault = sctDefault.AddDays(version.Build);
			//MinorRevision increments ever 2 seconds since midnight and is therefore doubled
			Value = sctDefault.AddSeconds(version.MinorRevision * 2);
		}
	}



	/// <summary>The object for implementing an Add-in.</summary>
	/// <seealso class='IDTExtensibility2' />
	public class Connect :
		Extensibility.IDTExtensibility2, // Required interface to connect an AddIn to a host application
		EnvDTE.IDTCommandTarget, // Required interface to support user defined commands
		IVsSolutionEvents3 // IVsSolutionEvents3 interface to hook into solution events
	{
		/// <summary>
		/// The cookie returned by AdviseSolutionEvents, which is needed later to unadvise.
		/// </summary>
		private uint _solutionEventCookies;
		private IVsSolution _vsSolution;

		DTE2 _applicationObject;
		EnvDTE.AddIn _addInInstance;

		/// <summary>
		/// The minor version is padded to two digits, so version 1.5 prints as "1.05".
		/// </summary>
		public static string addinCompiledVersion
		{
			get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString()
				 + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString("00");
			}
		}

		public static string addinCompiledDate
		{
			get { return AssemblyCreationDate.Value.ToShortDateString(); }
		}

		/// <summary>
		/// Implements the constructor for the Add-in object. Place your initialization code within this method.
		/// </summary>
		public Connect()
		{
			VsOutput.PrintToOutputWindow("iXC2 Addin Instantiation : Connect : Version " 
				+ addinCompiledVersion + " (" + addinCompiledDate + ")", "iXC2 Addin");
		}

		/// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
		/// <param term='application'>Root object of the host application.</param>
		/// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
		/// <param term='addInInst'>Object representing this Add-in.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
		{
			// Hold on to the reference to the DTE Application
			_applicationObject = (DTE2)application;
			_addInInstance = (EnvDTE.AddIn)addInInst;

			//communicate the Application Object to the AamUtil class
			WorkBench.BuildHelper.Instance.ApplicationObject = _applicationObject;
			WorkBench.BuildHelper.Instance.AddinInstance = this._addInInstance;

			// Advise (subscribe) to global solution open/close events sent by the IDE
			_vsSolution = AddinDteUtil.GetService(_applicationObject, typeof(SVsSolution)) as IVsSolution;
			// Without the solution service the add-in cannot subscribe to events, so loading fails
			// with an exception.
			if (_vsSolution != null)
				ErrorHandler.ThrowOnFailure(_vsSolution.AdviseSolutionEvents(this, out _solutionEventCookies));
			else
				throw new InvalidOperationException();
		}


		/// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
		/// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
		{
			// Unsubscribes with the saved cookie. This runs only if the subscription was made.
			if (_vsSolution != null)
				ErrorHandler.ThrowOnFailure(_vsSolution.UnadviseSolutionEvents(_solutionEventCookies));
		}

		/// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification when the collection of Add-ins has changed.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />		
		public void OnAddInsUpdate(ref System.Array custom)
		{
		}

		/// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnStartupComplete(ref System.Array custom)
		{
		}

		/// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnBeginShutdown(ref System.Array custom)
		{
		}

		/// <summary>Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.</summary>
		/// <param term='commandName'>The name of the command to execute.</param>
		/// <param term='executeOption'>Describes how the command should be run.</param>
		/// <param term='varIn'>Parameters passed from the caller to the command handler.</param>
		/// <param term='varOut'>Parameters passed from the command handler to the caller.</param>
		/// <param term='handled'>Informs the caller if the command was handled or not.</param>
		/// <seealso class='Exec' />
		public void Exec(string CmdName, EnvDTE.vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
		{
		}

		/// <summary>Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated</summary>
		/// <param term='commandName'>The name of the command to determine state for.</param>
		/// <param term='neededText'>Text that is needed for the command.</param>
		/// <param term='status'>The state of the command in the user interface.</param>
		/// <param term='commandText'>Text requested by the neededText parameter.</param>
		/// <seealso class='Exec' />
		public void QueryStatus(string CmdName, EnvDTE.vsCommandStatusTextWanted NeededText, ref EnvDTE.vsCommandStatus StatusOption, ref object CommandText)
		{
		}

		#region IVsSolutionEvents3 members
		/// <summary>Fired after a solution has been closed.</summary>
		/// <param name="pUnkReserved">Reserved for future use</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnAfterCloseSolution(object pUnkReserved)
		{
			// None of the solution events are handled here, and each one returns E_NOTIMPL.
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>Fired after a project has been closed.</summary>
		/// <param name="pHierarchy">[in] Pointer to the <c>IVsHierarchy</c> interface. </param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnAfterClosingChildren(IVsHierarchy pHierarchy)
		{
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>Fired after a project has been loaded.</summary>
		/// <param name="pStubHierarchy">[in] Original <c>IVsHierarchy</c> of project that was unloaded.</param>
		/// <param name="pRealHierarchy">[in] <c>IVsHierarchy</c> of the newly loaded project.</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
		{
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>
		/// Fired after a solution has finished merging.
		/// </summary>
		/// <param name="pUnkReserved">Reserved for future use</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnAfterMergeSolution(object pUnkReserved)
		{
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>Called after a project has been opened.</summary>
		/// <param name="pHierarchy">[in] Pointer to the <c>IVsHierarchy</c> interface.</param>
		/// <param name="fAdded">[in] Flag that identifies whether this was an added project (nonzero) or a loading project (zero).</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
		{
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>
		/// Fired after a solution has been opened or created.
		/// </summary>
		/// <param name="pUnkReserved">Reserved for future use</param>
		/// <param name="fNewSolution">Indicates whether the solution is a new or existing solution</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
		{
			return VSConstants.E_NOTIMPL;
		}

		public int OnAfterOpeningChildren(IVsHierarchy pHierarchy)
		{
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>
		/// Fired before a project unload and close.
		/// </summary>
		/// <param name="pHierarchy">[in] Pointer to the <c>IVsHierarchy</c> interface.</param>
		/// <param name="fRemoved">[in] Flag that identifies whether this project was closed(asynchronously)(nonzero) or unloaded(zero)</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
		{
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>
		/// Fired before a solution is closed.
		/// </summary>
		/// <param name="pUnkReserved">Reserved for future use</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnBeforeCloseSolution(object pUnkReserved)
		{
			return VSConstants.E_NOTIMPL;
		}

		public int OnBeforeClosingChildren(IVsHierarchy pHierarchy)
		{
			return VSConstants.E_NOTIMPL;
		}

		public int OnBeforeOpeningChildren(IVsHierarchy pHierarchy)
		{
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>Fired before a project is unloaded.</summary>
		/// <param name="pRealHierarchy">[in] <c>IVsHierarchy</c> of the project to be unloaded.</param>
		/// <param name="pStubHierarchy">[in] <c>IVsHierarchy</c> that replaces the unloaded project.</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
		{
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>Queries if a specific project can be closed.</summary>
		/// <param name="pHierarchy">[in] Pointer to the project's <c>IVsHierarchy</c> interface.</param>
		/// <param name="fRemoving">[in] Zero if project is closing; non-zero if project is asynchronously closing because of an Undo of a Open Project operation.</param>
		/// <param name="pfCancel">[out] true if the project cannot close, otherwise false.</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
		{
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>
		/// Queries if the solution can be closed.
		/// <seealso cref="Microsoft.VisualStudio.Shell.Interop.IVsSolutionEvents3.OnQueryCloseSolution(object, out int)"/>.
		/// </summary>
		/// <param name="pUnkReserved">Reserved for future use</param>
		/// <param name="pfCancel">In .NET Framework, a boolean indicating whether the hierarchy should be closed.</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
		{
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>Queries if the project can be unloaded.</summary>
		/// <param name="pRealHierarchy">[in] Pointer to the project's <c>IVsHierarchy</c> interface.</param>
		/// <param name="pfCancel">[out] true if the project cannot be unloaded, otherwise false.</param>
		/// <returns>S_OK indicates success; any other return value prevents further actions.</returns>
		public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
		{
			return VSConstants.E_NOTIMPL;
		}
		#endregion
	}
}
