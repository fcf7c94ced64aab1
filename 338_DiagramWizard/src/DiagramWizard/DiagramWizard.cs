/*
 * Exposes the diagram wizard to COM clients. Settings passed in before a window exists are kept in
 * a DiagramData object, and CreateWizard applies them to each new DiagramForm built on a clone of
 * the device access. DestroyWizard marks the form closable, closes it and disposes it. The COM
 * methods return 0 on success and -1 when an exception is thrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenmeTro;
using ValnoZa;

namespace DiagramWizard
{
    [
   Guid("60BA0D57-B8AF-11D3-9495-0060B0F8E92E"),
   ClassInterface(ClassInterfaceType.None), ProgId("DiagramWizard.ICOMDiagramWizard"), ComVisible(true)
    ]
    public class CoCOMDiagramWizard : GalroLia.CoCOMWizard, ICOMDiagramWizard
    {
        DiagramData m_Data = new DiagramData();

        public CoCOMDiagramWizard()
            : base()
        {
        }

        /// <summary>
        /// bHasDiagrams stays false when building the DiagramAccess2 or reading DiagramExists
        /// throws, and -1 is returned.
        /// </summary>
        public int GetPortHasDiagrams(int nPortNumber, out bool bHasDiagrams)
        {
            bHasDiagrams = false;
            bool hasDiagrams = false;

            try
            {
                DiagramAccess2 diagramAccess = new DiagramAccess2(DeviceAccessObj, nPortNumber, true);
                hasDiagrams = diagramAccess.DiagramExists;
            }
            catch
            {
                return -1;
            }

            bHasDiagrams = hasDiagrams;
            return 0;
        }

        public int SetActivePort(int nPortNumber)
        {
            try
            {
                m_Data.ActivePort = nPortNumber;
            }
            catch
            {
                return -1;
            }
            return 0;
        }

        public int SetTitleSuffix(string strTitleSuffix)
        {
            try
            {
                m_Data.TitleSuffix = strTitleSuffix;
            }
            catch
            {
                return -1;
            }
            return 0;
        }

        protected override void CreateWizard(out GalroLia.ICOMCompatibleWizard wizard, out DeviceAccess deviceAccessClone)
        {
            // Each form gets its own DeviceAccess clone, which is handed back to the caller
            // through deviceAccessClone.
            deviceAccessClone = DeviceAccessObj.Clone();
            DiagramForm form = new DiagramForm(deviceAccessClone);

            form.CanClose = false;
            form.SetActivePort(m_Data.ActivePort);
            form.TitleSuffix = m_Data.TitleSuffix;
            wizard = form;
        }

        protected override void DestroyWizard(GalroLia.ICOMCompatibleWizard wizard)
        {
            DiagramForm dForm = (DiagramForm)wizard;

            if (dForm != null)
            {
                // CanClose is set before Close so the form is marked closable when it closes.
                dForm.CanClose = true;

                dForm.Close();
                dForm.Dispose();
                dForm = null;
            }
        }

    }

    [
    ComVisible(false)]
    class DiagramData
    {
        string m_sTitleSuffix = string.Empty;
        int m_nActivePort;
        public int ActivePort
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_nActivePort; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_nActivePort = value; }
        }

        public string TitleSuffix
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_sTitleSuffix; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_sTitleSuffix = value; }
        }
    }
}
