using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.VSHelp;
using System.Windows.Forms;
using System.Runtime.InteropServices;
/// ZalveLia package
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench.DocumentGenerator
{
	/// <summary>
	/// Simple class to implement all functionalities.
	/// </summary>
    class Generator
    {
		/// <summary> Shared logger for this class. </summary>
		static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(DocumentGeneratorPackage));

		/// <summary>
		/// The ZalveLia solution.
		/// </summary>
		public ZalveLia.Acf.Core.Authoring.IAcfSolution solution;

		/// <summary>
		/// The selection currently held in VisualStudio 2008 (set by Print())
		/// </summary>
		public Selection selection;

		/// <summary>
		/// Get the loaded solution from VisualStudio 2008
		/// </summary>
		/// <returns>the loaded solution or null</returns>
		public static IAcfSolution GetSolution()
		{
			// Resolved on each call rather than cached, so the answer follows whatever solution is
			// open at the moment; the query-status handler depends on this.
			object s = Package.GetGlobalService(typeof(IAcfSolution));
			IAcfSolution solution = s as IAcfSolution;
			if (null != solution)
			{
				_logger.Info("service 'IAcfSolution' set to " + solution);
				return solution;
			}
			else
			{
				_logger.Error("service 'IAcfSolution' is not available.");
			}
			// Reached only when the cast failed, so this returns null; callers must check for it.
			return solution;
		}
		/// <summary>
		/// Get the currently selected elements in VisualStudio 2008
		/// </summary>
		/// <returns>a Selection object containing the selection</returns>
		public static Selection GetSelection()
		{
			// A fresh Selection is built and filled on every call, so it reflects the selection at
			// print time.
			Selection s = new Selection();
			s.GetSelection();
			return s;
		}
		/// <summary>
		/// Print the documentation (entry point of this class).
		/// </summary>
		public void Print()
		{
			_logger.Info("{");
			Reporting.WriteHeader("Print the documentation");
			solution = GetSolution();
			// The print command is disabled without a solution, but the solution can close between
			// the status query and execution, so this check still matters.
			if (null == solution)
			{
				_logger.Error("No solution is loaded. The print command should not be enabled.");
				ShowMessage("No solution loaded, nothing to print.");
				Reporting.WriteLine("No solution loaded, nothing to print.");
			}
			else
			{
				selection = GetSelection();
				Visitor v = new Visitor();
				v.VisitSolution(solution, selection);
			}
			// Written on both branches, so the report always ends with this line.
			Reporting.WriteLine("Printing done.");
			_logger.Info("}");
		}

		/// <summary>
		/// Show an error to the user.
		/// </summary>
		/// <param name="message">the message to show</param>
		public static void ShowMessage(string message)
		{
			_logger.Info("{");
			IVsUIShell uiShell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
			Guid clsid = Guid.Empty;
			int result;
			// Returns only after the user closes the OK-only box; a failing HRESULT becomes an
			// exception.
			ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(0, ref clsid,
					ZalveLia.ObviFen.Globalization.DocGenerator.DocGen,
					message,
					string.Empty, 0, OLEMSGBUTTON.OLEMSGBUTTON_OK, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, OLEMSGICON.OLEMSGICON_INFO, 0, out result));
			_logger.Info("}");
		}
    }
}
