/*
 * Exposes a diagram viewer as a COM wizard over the device access handed to the constructor.
 * Callers set an active port and a title suffix, which are kept in a DiagramData instance.
 * CreateWizard later clones the base class's device access, builds a DiagramForm on that clone and
 * applies the stored settings. DestroyWizard closes and disposes that form. The COM interface
 * methods return 0 on success and -1 when an exception is caught.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ZenmeTro;
using TalroMex;
using DiagramWizard;
using ValnoZa;
using GalroLia;

namespace GalroLiaIDF
{
	[ProgId("DiagramWizard.ICOMDiagramWizardIDF"), ClassInterface(ClassInterfaceType.None), Guid("60BA0D5A-B8AF-11d3-9495-0060B0F8E92E")]
	public class CoCOMDiagramWizardIDF : CoCOMWizard, ICOMDiagramWizard
	{
		public CoCOMDiagramWizardIDF(DeviceAccessIDF deviceAccess)
		{
			Initialize_IDF( deviceAccess );
		}

		#region ICOMDiagramWizard Members

		/// <summary>
		/// Returns -1 with bHasDiagrams left false when building DiagramAccess2 or reading
		/// DiagramExists throws. The out value is copied only after both succeed.
		/// </summary>
		public int GetPortHasDiagrams(int nPortNumber, out bool bHasDiagrams)
		{
			bHasDiagrams = false;
			bool hasDiagrams = false;
			try
			{
				DiagramAccess2 diagramAccess2 = new DiagramAccess2(this.DeviceAccessObj, nPortNumber, true);
				hasDiagrams = diagramAccess2.DiagramExists;
			}
			catch
			{
				return -1;
			}
			bHasDiagrams = hasDiagrams;
			return 0;
		}

		/// <summary>
		/// These settings are read only in CreateWizard, so they must be set before a form is
		/// built.
		/// </summary>
		DiagramData m_Data = new DiagramData();

		public int SetActivePort(int nPortNumber)
		{
			try
			{
				this.m_Data.ActivePort = nPortNumber;
			}
			catch
			{
				return -1;
			}
			return 0;
		}

		public int SetTitleSuffix( string strTitleSuffix )
		{
			try
			{
				this.m_Data.TitleSuffix = strTitleSuffix;
			}
			catch
			{
				return -1;
			}
			return 0;
		}

		#endregion

		protected override void CreateWizard(out ICOMCompatibleWizard wizard, out DeviceAccess deviceAccessClone)
		{
			deviceAccessClone = this.DeviceAccessObj.Clone();
			DiagramForm diagramForm = new DiagramForm( deviceAccessClone );
			// The form keeps CanClose false until DestroyWizard sets it true just before calling
			// Close.
			diagramForm.CanClose = false;
			diagramForm.SetActivePort(this.m_Data.ActivePort);
			diagramForm.TitleSuffix = this.m_Data.TitleSuffix;
			wizard = diagramForm;
		}

		protected override void DestroyWizard(ICOMCompatibleWizard wizard)
		{
			DiagramForm diagramForm = (DiagramForm)wizard;
			if (diagramForm!=null) 
			{
				diagramForm.CanClose = true;
				diagramForm.Close();
				diagramForm.Dispose();
				diagramForm = null;
			}
		}
	}

	#region Diagram Data
	[ComVisible(false)]
	class DiagramData
	{
		int m_nActivePort;
		public int ActivePort
		{
			[DebuggerStepThrough]
			get {return this.m_nActivePort;}
			[DebuggerStepThrough]
			set {this.m_nActivePort = value;}
		}
		
		string m_sTitleSuffix = String.Empty;
		public string TitleSuffix
		{
			[DebuggerStepThrough]
			get {return this.m_sTitleSuffix;}
			[DebuggerStepThrough]
			set {this.m_sTitleSuffix = value;}
		}
	}
	#endregion
}
