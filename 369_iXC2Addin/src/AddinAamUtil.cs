/*
 * Finds the authoring solution through the Visual Studio service provider, and derives folder
 * paths and variables from a selection. GetSolution() reads the DTE that BuildHelper holds, so it
 * only yields a solution after the add-in's connection has stored that object. The three path
 * methods build on each other: first the project folder, then the configuration subfolder, then
 * the resource subfolder. An empty string from an earlier step is passed along unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using EnvDTE80;

using ZalveLia.Acf.Core.Authoring;

using System.IO;

using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;

using iXC2Addin.WorkBench;

namespace iXC2Addin
{
	public static class AddinAamUtil
	{
		#region AAM
		/// <summary>
		/// Returns null when application is null or when the service it yields is not an
		/// IAcfSolution.
		/// </summary>
		public static IAcfSolution GetSolution(DTE2 application)
		{
			IAcfSolution objRet = null;

			if (application != null)
			{
				ServiceProvider sp = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)application);
				object unknonwService = sp.GetService(typeof(IAcfSolution));
				objRet = unknonwService as IAcfSolution;
			}

			return objRet;
		}

		public static IAcfSolution GetSolution()
		{
			IAcfSolution objRet = null;

			DTE2 application = BuildHelper.Instance.ApplicationObject;

			objRet = AddinAamUtil.GetSolution(application);

			return objRet;
		}

		/// <summary>
		/// The project's Moniker is read as a file path and its folder is returned. Selections
		/// whose project is not an IIsa5Library give an empty string.
		/// </summary>
		public static string GetProjectFullPath(IAcfSelection selection)
		{
			string strRet = string.Empty;

			if (selection != null)
			{
				if (selection.CamProject is IIsa5Library)
				{
					FileInfo objFi = new FileInfo(((IIsa5Library)selection.CamProject).Moniker);
					strRet = objFi.DirectoryName;
				}
			}

			return strRet;
		}

		public static string GetConfigurationFullPath(IAcfSelection selection)
		{
			string strRet = string.Empty;
			string strTmp =  GetProjectFullPath(selection);

			if (strTmp != string.Empty)
			{
				// For a project folder D and configuration C1 this gives D\C1, and
				// GetResourceFullPath then appends the resource name, giving D\C1\R1.
				strRet = strTmp + "\\" + selection.Configuration.Name;
			}

			return strRet;
		}

		public static string GetResourceFullPath(IAcfSelection selection)
		{
			string strRet = string.Empty;
			string strTmp = GetConfigurationFullPath(selection);

			if (strTmp != string.Empty)
			{
				strRet = strTmp + "\\" + selection.Resource.Name;
			}

			return strRet;
		}

		public static IAcfVariable GetIAcfVariable(IAcfSelection selection, string variable, string parent)
		{
			IAcfVariable varTmp = null;

			IAcfResource resource = selection.Resource;
			// Drops the '@' and everything after it, so "Speed@2" is looked up as "Speed";
			// variable must not be null.
			if (variable.Contains('@'))
			{
				variable = variable.Remove(variable.IndexOf('@'));
			}

			// A parent equal to the resource name searches the resource-level variables. Any other
			// parent selects the first POU with that name. Null is returned when no POU or
			// variable matches.
			if (parent == resource.Name)
			{
				IEnumerable<IAcfVariable> i_variables = resource.GetCollectionsItems<IAcfVariable>();

				if (i_variables.Count() > 0)
				{
					IEnumerable<IAcfVariable> i_collectVar = i_variables.Where(v => v.Name == variable);
					if (i_collectVar.Count() > 0)
					{
						varTmp = i_collectVar.First();
					}
				}
			}
			else
			{
				IEnumerable<IAcfPou> i_psous = resource.GetCollectionsItems<IAcfPou>();

				IEnumerable<IAcfPou> i_collectPsou = i_psous.Where(p => p.Name == parent);
				if (i_collectPsou.Count() > 0)
				{
					IAcfPou psouTmp = i_collectPsou.First();

					IEnumerable<IAcfVariable> i_variables = psouTmp.GetCollectionsItems<IAcfVariable>();
					IEnumerable<IAcfVariable> i_collectVar = i_variables.Where(v => v.Name == variable);
					if (i_collectVar.Count() > 0)
					{
						varTmp = i_collectVar.First();
					}
				}
			}

			return varTmp;
		}

		public static IAcfConfiguration FindConfiguration(string configurationName)
		{
			IAcfConfiguration AcfConfigurationT = null;

			// get an AAM Solution Object
			IAcfSolution AcfSolutionA = AddinAamUtil.GetSolution();

			return AcfConfigurationT;
		}
		#endregion AAM
	}
}
