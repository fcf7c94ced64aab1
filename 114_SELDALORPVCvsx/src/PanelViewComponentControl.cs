/*
 * A WinForms user control that hosts a tab control of embedded browsers. The first tab is a
 * dashboard created in the constructor. Any browser's new-window request becomes a new editor tab,
 * unless OpenHelpWin has set a one-shot flag. OpenReportWin sets a one-shot flag that renames the
 * next titled tab as a report. The handlers always act on the selected tab and cast its
 * Controls[0] to ExtendedWebBrowser, so each page must hold exactly its browser first. Dropped XML
 * tag lists are turned into tab-separated rows, placed on the clipboard, and pasted by clicking
 * the page's paste image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace SELDALOR.PVC.vsx
{
    /// <summary>
    /// User control hosting the PanelView browser tabs.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true),
    System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class PanelViewComponentControl : System.Windows.Forms.UserControl
    {
        #region Member fields

        /// <summary>
        /// Device anchor node holding all necessary data
        /// </summary>
        SELDALOR.PVC.vsx.Nodes.PvcNode m_pvcNode = null;

        /// <summary>
        /// Defines the default tab text/title
        /// </summary>
        private const string m_sDefaultTabText = "Loading...";

        /// <summary>
        /// Is a report window to be added
        /// </summary>
        bool m_ReportWin = false;

        /// <summary>
        /// Is a help window to be added
        /// </summary>
        bool m_HelpWin = false;

        /// <summary>
        /// Indicates Panel View client is loaded itself
        /// </summary>
        bool m_PVcLoaded = false;
        
        /// <summary>
        /// Milliseconds the UI thread sleeps in SourceBrowser_NewWindow2 before it hands the new
        /// browser to the request.
        /// </summary>
        private const int LOAD_SLEEPTIME = 500;
        
        /// <summary>
        /// Milliseconds the UI thread waits after ShutdownPVC calls the page's shutdown script.
        /// </summary>
        private const int UNLOAD_SLEEPTIME = 1000;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Control methods

        /// <summary>
        /// Wrapper property to return/set device anchor node if overridden for custom objects if needed.
        /// </summary>
        /// <returns>PanelView device anchor node</returns>
        public SELDALOR.PVC.vsx.Nodes.PvcNode PanelViewNode
        {
            get
            {
                return m_pvcNode;
            }
            set
            {
                m_pvcNode = value;
                // UpdateForPvcNodeChange runs only for a non-null node; assigning null just clears
                // the field.
                if (m_pvcNode != null)
                    this.UpdateForPvcNodeChange();
            }
        }

        /// <summary>
        /// PVcLoaded. Indicates that PVc has been loaded
        /// </summary>
        public bool PVcLoaded
        {
            get
            {
                return m_PVcLoaded;
            }
            set
            {
                m_PVcLoaded = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PanelViewComponentControl()
        {
            InitializeComponent();

            //Add the Dashboard tab
            System.Windows.Forms.TabPage oTabPage = new System.Windows.Forms.TabPage()
            {
                Name = "PVc_Dashboard",
                Text = m_sDefaultTabText
            };

            // Setting Parent makes the browser the page's Controls[0], which every cast elsewhere
            // in this control relies on.
            ExtendedWebBrowser oBrowser = new ExtendedWebBrowser()
            {
                Parent = oTabPage,
                Dock = DockStyle.Fill,
                Tag = oTabPage
            };

            //Updates internet explorer for application to show dialog boxes
            ExtendedWebBrowser.CoInternetSetFeatureEnabled(ExtendedWebBrowser.INTERNETFEATURELIST.FEATURE_LOCALMACHINE_LOCKDOWN, 
                2, false);

            // Events are wired before the page is added, so the first title and completion events
            // are handled.
            InitializeBrowserEvents(oBrowser);

            tabBrowser.TabPages.Add(oTabPage);
            // Cleared again by ClosePanelViewDashboard and ShutdownPVC.
            this.m_PVcLoaded = true;
        }

        private void UpdateForPvcNodeChange()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="SourceBrowser"></param>
        private void InitializeBrowserEvents(ExtendedWebBrowser SourceBrowser)
        {
            // Exposing this control as ObjectForScripting lets page script call its public
            // members; the class's ComVisible attribute is required for that.
            SourceBrowser.ObjectForScripting = this;
            SourceBrowser.NewWindow2 += new EventHandler<NewWindow2EventArgs>(SourceBrowser_NewWindow2);
            SourceBrowser.DocumentTitleChanged += new EventHandler(SourceBrowser_DocumentTitleChanged);
            SourceBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(SourceBrowser_DocumentCompleted);
        }

        private void ExtendDashboardFunctionality(ExtendedWebBrowser webBrowser)
        {
        }

        private void ExtendEditorFunctionality(ExtendedWebBrowser webBrowser)
        {
        }

        private void SourceBrowser_DocumentTitleChanged(object sender, EventArgs e)
        {
            // The title comes from the selected tab's browser, not from the sender, so an event
            // raised by a background tab relabels whichever tab is selected.
            string sTitle = ((ExtendedWebBrowser)tabBrowser.SelectedTab.Controls[0]).Document.Title;

            // The label is replaced while it still reads "Loading...", or when the new title is
            // non-blank, so a blank title never wipes an existing label.
            if (tabBrowser.SelectedTab.Text == m_sDefaultTabText || sTitle.Trim() != "")
            {
                if (tabBrowser.SelectedTab.Name == "PVc_Report")
                    tabBrowser.SelectedTab.Text = "Report - " + sTitle;
                else
                    tabBrowser.SelectedTab.Text = sTitle;
            }

            // The report flag is consumed on the first title change after OpenReportWin. For
            // example, the editor tab just created by NewWindow2 is renamed PVc_Report and
            // labelled "Report - " plus its title.
            if (m_ReportWin)
            {
                tabBrowser.SelectedTab.Name = "PVc_Report";
                tabBrowser.SelectedTab.Text = "Report - " + sTitle;
                m_ReportWin = false;
            }

            // Access and null errors from the editor hook are ignored, so a page that is not ready
            // or is restricted does not break title handling.
            if (tabBrowser.SelectedTab.Name == "PVc_Editor")
            {
                try
                {
                    ExtendEditorFunctionality((ExtendedWebBrowser)tabBrowser.SelectedTab.Controls[0]);
                }
                catch (UnauthorizedAccessException)
                {
                    //DO NOTHING
                }
                catch (NullReferenceException)
                {
                    //DO NOTHING
                }
            }
        }

        private void SourceBrowser_DocumentCompleted(object sender, EventArgs e)
        {
            // Only the dashboard gets its hook after a document loads, with the same ignored
            // exceptions.
            if (tabBrowser.SelectedTab.Name == "PVc_Dashboard")
            {
                try
                {
                    ExtendDashboardFunctionality((ExtendedWebBrowser)tabBrowser.SelectedTab.Controls[0]);
                }
                catch (UnauthorizedAccessException)
                {
                    //DO NOTHING
                }
                catch (NullReferenceException)
                {
                    //DO NOTHING
                }
            }
        }

        /// <summary>
        /// Event when a new tab needs to be created
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceBrowser_NewWindow2(object sender, NewWindow2EventArgs e)
        {
            // After OpenHelpWin, the next new-window request creates no tab and leaves e.PPDisp
            // unset; the flag is reset so later requests open tabs again.
            if (this.m_HelpWin)
            {
                this.m_HelpWin = false;
                return;
            }

            System.Windows.Forms.TabPage oTabPage = new System.Windows.Forms.TabPage()
            {
                Name = "PVc_Editor",
                Text = m_sDefaultTabText
            };

            ExtendedWebBrowser oBrowser = new ExtendedWebBrowser()
            {
                Parent = oTabPage,
                Dock = DockStyle.Fill,
                Tag = oTabPage
            };
            
            // Blocks the UI thread for LOAD_SLEEPTIME before the request is redirected.
            System.Threading.Thread.Sleep(LOAD_SLEEPTIME);
            // Giving the request the new browser's Application object makes the new window load
            // inside this tab's browser.
            e.PPDisp = oBrowser.Application;

            InitializeBrowserEvents(oBrowser);

            tabBrowser.TabPages.Add(oTabPage);
            // Selecting the tab matters because the title and completion handlers work only on
            // SelectedTab.
            tabBrowser.SelectedTab = oTabPage;
        }

        #region Dashboard Button Events

        private void PanelViewComponentControl_HomeControl_MouseUp(object sender, HtmlElementEventArgs e)
        {
            // Index 0 is the dashboard page added by the constructor.
            tabBrowser.SelectedTab = tabBrowser.TabPages[0];
        }

        private void PanelViewComponentControl_Quit_MouseUp(object sender, HtmlElementEventArgs e)
        {
            this.ClosePanelViewDashboard();
        }

        #endregion

        #region Editor Button Events

        private void PanelViewComponentControl_CloseProjectControl_MouseUp(object sender, HtmlElementEventArgs e)
        {
            this.CloseCurrentTab();
        }

        private void PanelViewComponentControl_FrameWorkTags_MouseLeave(object sender, HtmlElementEventArgs e)
        {
            ExtendEditorFunctionality((ExtendedWebBrowser)tabBrowser.SelectedTab.Controls[0]);
        }

        private void PanelViewComponentControl_PasteControl_MouseUp(object sender, HtmlElementEventArgs e)
        {
            this.TranslateTags();
        }

        #endregion

        #region Tab Events

        private void tabBrowser_MouseUp(object sender, MouseEventArgs e)
        {
            // User right-clicked -- let's generate a menu and show it!
            if (e.Button == MouseButtons.Right)
            {
                // Each tab rectangle is tested against the click point. The matching index only
                // positions the menu, and "Close" acts on the selected tab. No menu appears while
                // the dashboard or an editor tab is selected.
                for (int i = 0; i < tabBrowser.TabCount; i++)
                    if (tabBrowser.GetTabRect(i).Contains(e.Location))
                    {
                        System.Windows.Forms.ContextMenu mnuTab = new System.Windows.Forms.ContextMenu();
                        System.Windows.Forms.MenuItem mnuTabClose = new System.Windows.Forms.MenuItem();

                        mnuTab.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { mnuTabClose });
                        mnuTabClose.Index = 0;
                        mnuTabClose.Text = SELDALOR.PVC.Globalization.ShellAndIFRes.PvcControlTabBrowserCloseItemCaption;
                        mnuTabClose.Click += new EventHandler(closeItem_Click);
                        try
                        {
                            // An ArgumentException from Show is swallowed, so no menu appears in
                            // that case.
                            if (tabBrowser.SelectedTab.Name != "PVc_Dashboard" && tabBrowser.SelectedTab.Name != "PVc_Editor")
                                mnuTab.Show(tabBrowser.TabPages[i], e.Location);
                        }
                        catch(ArgumentException)
                        {
                            //default
                        }
                    }
            }

        }

        private void closeItem_Click(object sender, EventArgs e)
        {
            this.CloseCurrentTab();
        }

        /// <summary>
        /// Closes the currently selected tab
        /// </summary>
        public void CloseCurrentTab()
        {
            // The dashboard is never closed here. The browser is disposed before its page is
            // removed and disposed.
            if (tabBrowser.SelectedTab.Name != "PVc_Dashboard")
            {
                if (tabBrowser.SelectedTab.Controls.Count > 0)
                    ((ExtendedWebBrowser)tabBrowser.SelectedTab.Controls[0]).Dispose();
                
                System.Windows.Forms.TabPage oTabPage = tabBrowser.SelectedTab;
                tabBrowser.TabPages.Remove(oTabPage);
                oTabPage.Dispose();
            }
        }

        public void ClosePanelViewTabs()
        {
            // Pages are taken from the end, so removal never shifts the index of a page still to
            // be visited. The loop stops when one page is left.
            tabBrowser.SelectedTab = tabBrowser.TabPages[0];

            while (tabBrowser.TabCount > 1)
            {
                System.Windows.Forms.TabPage oTabPage = tabBrowser.TabPages[tabBrowser.TabCount - 1];
                if (oTabPage.Name != "PVc_Dashboard")
                {
                    if (oTabPage.Controls.Count > 0)
                        ((ExtendedWebBrowser)oTabPage.Controls[0]).Dispose();
                    tabBrowser.TabPages.Remove(oTabPage);
                    oTabPage.Dispose();
                }
            }
        }

        public void ClosePanelViewDashboard()
        {
            // The flag is cleared first, so callers that check PVcLoaded skip ShutdownPVC once the
            // dashboard is gone.
            this.m_PVcLoaded = false;

            //Close any PV Editor Windows
            ClosePanelViewTabs();

            // After ClosePanelViewTabs the first page is selected, and it is removed only if it is
            // the dashboard.
            if (tabBrowser.SelectedTab.Name == "PVc_Dashboard")
            {
                System.Windows.Forms.TabPage oTabPage = tabBrowser.SelectedTab;
                if (oTabPage.Controls.Count > 0)
                    ((ExtendedWebBrowser)tabBrowser.SelectedTab.Controls[0]).Dispose();
                tabBrowser.TabPages.Remove(oTabPage);
                oTabPage.Dispose();
            }
        }

        public void ClosePanelViewHelp()
        {
            // Only the first page named PVc_Help is closed; the method returns right after it.
            for (int i = 0; i < tabBrowser.TabCount; i++)
            {
                if (tabBrowser.TabPages[i].Name == "PVc_Help")
                {
                    if (tabBrowser.TabPages[i].Controls.Count > 0)
                        ((ExtendedWebBrowser)tabBrowser.TabPages[i].Controls[0]).Dispose();
                    
                    System.Windows.Forms.TabPage oTabPage = tabBrowser.TabPages[i];
                    tabBrowser.TabPages.Remove(oTabPage);
                    oTabPage.Dispose();
                    return;
                }
            }
        }

        #endregion

        public void OpenReportWin()
        {
            // Consumed by SourceBrowser_DocumentTitleChanged.
            m_ReportWin = true;
        }

        public void OpenHelpWin()
        {
            // Consumed by SourceBrowser_NewWindow2.
            m_HelpWin = true;
        }

        public void ShowStartupWin()
        {
            tabBrowser.SelectedTab = tabBrowser.TabPages[0];
        }

        public void ShowEditorWin()
        {
            // Selects the first editor tab found; nothing changes if none exists.
            for (int i = 0; i < tabBrowser.TabCount; i++)
            {
                if (tabBrowser.TabPages[i].Name == "PVc_Editor")
                {
                    tabBrowser.SelectedTab = tabBrowser.TabPages[i];
                    return;
                }
            }
        }

        public void ShutdownPVC()
        {
            // Runs only when the first page's browser has a document. It clears the loaded flag,
            // calls the page function RTEShutdown with false, then blocks for UNLOAD_SLEEPTIME.
            if (tabBrowser.TabCount > 0 && ((ExtendedWebBrowser)tabBrowser.TabPages[0].Controls[0]).Document != null)
            {
                m_PVcLoaded = false;
                ((ExtendedWebBrowser)tabBrowser.TabPages[0].Controls[0]).Document.InvokeScript("RTEShutdown",
                    new object[] { false });
                System.Threading.Thread.Sleep(UNLOAD_SLEEPTIME);
            }
        }

        public bool PVCAppModified()
        {
            if (tabBrowser.TabCount > 0 && ((ExtendedWebBrowser)tabBrowser.TabPages[0].Controls[0]).Document != null)
            {
                // Asks the first page's AppModified script function; a null result gives false.
                object objProjectIsDirty = ((ExtendedWebBrowser)tabBrowser.TabPages[0].Controls[0]).Document.InvokeScript("AppModified", null);

                if (objProjectIsDirty != null)
                    return (bool)(objProjectIsDirty);                    
            }

            return false;
        }

        #region Drag and Drop senders

        /// <summary>
        /// Translate String Data Received
        /// </summary>
        private void TranslateTags()
        {
        }

        /// <summary>
        /// The flow is: accept Unicode text, translate it from XML into tab-separated rows, put the
        /// result on the clipboard, then click the page's paste image.
        /// </summary>
        private void Drag_Drop(object sender, DragEventArgs e)
        {
            // Check if the Dataformat of the data can be accepted 
            if (e.Data.GetDataPresent(DataFormats.UnicodeText))
            {
                //---get data in text format
                e.Data.GetData(DataFormats.UnicodeText);
                string strDropData = (string)e.Data.GetData(DataFormats.UnicodeText);

                if (string.IsNullOrEmpty(strDropData))
                {
                    return;
                }

                // An empty translation, after its message box, is still put on the clipboard and
                // pasted.
                string strTranslatedData = TranslateDropData(strDropData);

                //put new data into the clipboard buffer
                Clipboard.SetDataObject(strTranslatedData);

                //Invoke the click to show the paste appliquet
                InvokePaste();
            }
        }

        /// <summary>
        /// TranslateData
        /// </summary>
        /// <param name="strSourceData">strSourceData</param>
        /// <returns>string</returns>
        private string TranslateDropData(string strSourceData)
        {
            // Every failure path returns this empty string.
            string strTranslatedData = "";

            // A null XmlResolver stops LoadXml from fetching external entities or DTDs; malformed
            // XML is reported to the user and gives an empty string.
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            xDoc.XmlResolver = null;
            try
            {
                xDoc.LoadXml(strSourceData);
            }
            catch (System.Xml.XmlException)
            {
                MessageBox.Show(SELDALOR.PVC.Globalization.ShellAndIFRes.PvcControlNoDropDataMessage);
                return strTranslatedData;
            }

            // The Name, DataType and Comment lists are read by the same index i, so the n-th Name
            // pairs with the n-th DataType and the n-th Comment in document order.
            System.Xml.XmlNodeList nNCTagRowName = xDoc.GetElementsByTagName("Name");
            System.Xml.XmlNodeList nNCTagRowType = xDoc.GetElementsByTagName("DataType");
            System.Xml.XmlNodeList nNCTagRowComment = xDoc.GetElementsByTagName("Comment");
            System.Xml.XmlNodeList nNCTagRowAttribute = xDoc.GetElementsByTagName("Attribute");

            // With no Name elements the user gets the no-data message and nothing is translated.
            if (nNCTagRowName.Count < 1)
            {
                MessageBox.Show(SELDALOR.PVC.Globalization.ShellAndIFRes.PvcControlNoDropDataMessage);
                return strTranslatedData;
            }

            string strTranslatedRecord;
            string strCription = "";
            string strRawMin = "";
            string strRawMax = "";
            string strObjectTagName = "";

            string strAddress = "";
            string strPvcType = "";
            // The poll rate, access, device type and the four trailing empty columns are the same
            // for every row.
            string strPollRate = "500";
            string strRWORO = "Read/Write";
            // Appended to each record as four tab-prefixed empty columns.
            string strMSServiceStrings = "\t{0}\t{1}\t{2}\t{3}";
            string strMSServiceParams = string.Format(strMSServiceStrings, "", "", "", "");

            string strUseOnRead = "false";
            string strDeviceType = "Optimus";

            //MAIN CONVERSION CODE

            #region Type Selection

            for (int i = 0; i < nNCTagRowName.Count; i++)
            {
                // The address is built from the tag name, so "Motor1" gives "Addr_Motor1".
                strObjectTagName = nNCTagRowName[i].InnerText;
                strAddress = string.Format("Addr_{0}", strObjectTagName);
                // Reset for each tag, so a data type that is not listed below stays "Unsupported"
                // and its row is skipped.
                strPvcType = "Unsupported";
                strUseOnRead = "false";

                // BOOL sets the use-on-read column to "0" where the other types give "false", and
                // it leaves the raw range blank.
                if (nNCTagRowType[i].InnerText == "BOOL")
                {
                    strPvcType = "Boolean";
                    strUseOnRead = "0";
                    strRawMin = "";
                    strRawMax = "";
                }
                else if (nNCTagRowType[i].InnerText == "SINT")
                {
                        strPvcType = "8 bit Integer";
                        strRawMin = "-128";
                        strRawMax = "127";
                }
                else if (nNCTagRowType[i].InnerText == "INT")
                {
                        strPvcType = "16 bit Integer";
                        strRawMin = "-32768";
                        strRawMax = "32767";
                }
                else if (nNCTagRowType[i].InnerText == "DINT")
                {
                        strPvcType = "32 bit Integer";
                        strRawMin = "-2147483648";
                        strRawMax = "2147483647";
                }
                else if (nNCTagRowType[i].InnerText == "USINT") 
                {
                        strPvcType = "Unsigned 8 bit Integer";
                        strRawMin = "0";
                        strRawMax = "255";
                }
                else if (nNCTagRowType[i].InnerText == "UINT")
                {
                        strPvcType = "Unsigned 16 bit Integer";
                        strRawMin = "0";
                        strRawMax = "65535";
                }
                else if (nNCTagRowType[i].InnerText == "UDINT")
                {
                        strPvcType = "Unsigned 32 bit Integer";
                        strRawMin = "0";
                        strRawMax = "4294967295";
                }
                else if (nNCTagRowType[i].InnerText == "REAL")
                {
                        strPvcType = "Real";
                        strRawMin = "-9999999";
                        strRawMax = "9999999";
                }
                else if (nNCTagRowType[i].InnerText == "STRING")
                {
                    strPvcType = "String";
                    strRawMin = "";
                    strRawMax = "";
                }
                
                if (strPvcType != "Unsupported")
                {
                    // The comment is read only for supported rows.
                    strCription = nNCTagRowComment[i].InnerText;

                    //Here's the final translation
                    strTranslatedRecord = String.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
                        strObjectTagName, strPvcType, strAddress, strDeviceType, strCription, strRawMin,
                        strRawMax, strRWORO, strPollRate, strUseOnRead);
                    // For Name Motor1, DataType INT and Comment Speed, the row is "Motor1, 16 bit
                    // Integer, Addr_Motor1, Optimus, Speed, -32768, 32767, Read/Write, 500, false"
                    // joined by tabs, then four empty columns, 14 fields in all.
                    strTranslatedRecord = strTranslatedRecord + strMSServiceParams;

                    strTranslatedData = strTranslatedData + strTranslatedRecord + Environment.NewLine;
                }

            }

            // If no tag had a supported type, the user gets the incompatible-data message and an
            // empty string is returned.
            if (strTranslatedData.Length < 1)
                MessageBox.Show(SELDALOR.PVC.Globalization.ShellAndIFRes.PvcControlInCompatibleDataMessage);

            return strTranslatedData;

            #endregion
        }

        private bool InvokePaste()
        {
            // Clicks every img element in the selected page whose outer HTML contains "paste_",
            // and returns true even when none matched.
            foreach (System.Windows.Forms.HtmlElement oElement in ((ExtendedWebBrowser)tabBrowser.SelectedTab.Controls[0]).Document.GetElementsByTagName("img"))
                if (oElement.OuterHtml.Contains("paste_"))
                {
                    oElement.InvokeMember("click");
                }

            return true;
        }

        private bool IsPasteSupported()
        {
            // Uses the same test as InvokePaste and returns true at the first match.
            foreach (System.Windows.Forms.HtmlElement oElement in ((ExtendedWebBrowser)tabBrowser.SelectedTab.Controls[0]).Document.GetElementsByTagName("img"))
                if (oElement.OuterHtml.Contains("paste_"))
                {
                    return true;
                }

            return false;
        }

        private void Drag_Enter(object sender, DragEventArgs e)
        {
            //Don't need to do anything here
        }

        private void Drag_Over(object sender, DragEventArgs e)
        {
            //Data has to be Unicode (dataset is in XML - after a drop, translate the data, paste it, then hit the appropriate button
            if (!e.Data.GetDataPresent(DataFormats.UnicodeText))
            {
                // Drops without Unicode text are refused.
                e.Effect = DragDropEffects.None;
                return;
            }
            
            //Set the drop effect
            if (IsPasteSupported() == true)
            {
                // Copy is offered only when the selected page shows a paste image; otherwise the
                // effect is left unchanged here.
                e.Effect = DragDropEffects.Copy;
            }

        }

        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Every page is torn down from the last one backward, browser first, whatever the
            // value of disposing.
            while (tabBrowser.TabCount > 0)
            {
                System.Windows.Forms.TabPage oTabPage = tabBrowser.TabPages[tabBrowser.TabCount - 1];
                if (oTabPage.Controls.Count > 0)
                    ((ExtendedWebBrowser)oTabPage.Controls[0]).Dispose();
                tabBrowser.TabPages.Remove(oTabPage);
                oTabPage.Dispose();
            }

            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
            // Forces a full collection after the base dispose.
            System.GC.Collect();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for the Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._tabBrowser = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tabBrowser
            // 
            this.tabBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabBrowser.Location = new System.Drawing.Point(0, 0);
            this.tabBrowser.Name = "tabBrowser";
            this.tabBrowser.SelectedIndex = 0;
            this.tabBrowser.Size = new System.Drawing.Size(573, 398);
            this.tabBrowser.TabIndex = 6;
            this.tabBrowser.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tabBrowser_MouseUp);
            // 
            // PanelViewComponentControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tabBrowser);
            this.MinimumSize = new System.Drawing.Size(575, 400);
            this.Name = "PanelViewComponentControl";
            this.Size = new System.Drawing.Size(573, 398);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.Drag_Over);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Drag_Drop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Drag_Enter);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TabControl _tabBrowser;
        /// <summary>
        /// Read-only access to the tab control, so outside code can read its pages and subscribe to
        /// its events.
        /// </summary>
        public System.Windows.Forms.TabControl tabBrowser
        {
            get { return this._tabBrowser; }
        }

        #endregion
        #endregion
    }
}
