/*
 * Hosts the WPF settings editor inside a Windows Forms user control by placing an ElementHost,
 * docked to fill, in a panel. It also pairs the editor with a ScreensSettingObject so that each
 * one's property-change event calls the other's OnPropertyChanged. InitializeEditor refreshes the
 * editor and then the settings object. TrackSelection publishes the settings object to the Visual
 * Studio selection-tracking service, which it finds through the service provider passed to the
 * constructor.
 */
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcBridgePackage.Interfaces;
using PVcBridgePackage.Interfaces;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcSettingsPackage.Communication;
using JALROTIX.PVcValidationUIPackage.Interfaces;
using System;
using System.ComponentModel;
using System.Windows;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// The host controller for settings editor
    /// </summary>
    public class ScreenSettingsContainerWPF : System.Windows.Forms.UserControl
    {
        private readonly ScreenSettingsEditorWPF m_ScreenSettingsEditorWPF;
        private delegate void EnableWindowDelegate(bool bEnable);
        private readonly IPVcSettingsManager m_Service;
        private ApplicationConfigService m_AppConfigService;
        private IServiceProvider m_ServiceProvider;
        private ScreensSettingObject m_screensSettingObject;
        private SelectionContainer m_SelContainer;
        private IContainer components = null;
        private System.Windows.Forms.Panel m_MainPanel;


        /// <summary>
        /// InitializeComponent has to run first because it creates m_MainPanel, which the
        /// ElementHost is added to on the following lines.
        /// </summary>
        public ScreenSettingsContainerWPF(IServiceProvider serviceProvider)
        {
            this.InitializeComponent();
            m_ScreenSettingsEditorWPF = new ScreenSettingsEditorWPF();
            var ctlHost = new System.Windows.Forms.Integration.ElementHost();
            this.m_MainPanel.Controls.Add(ctlHost);
            ctlHost.Child = m_ScreenSettingsEditorWPF;
            ctlHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ServiceProvider = serviceProvider;

            if (m_screensSettingObject == null)
            { 
                m_screensSettingObject = new ScreensSettingObject(new VisualStudioShellInstance());
            }

            // These two subscriptions wire changes in both directions: editor view-model changes
            // reach the settings object, and settings-object changes reach the editor.
            this.m_ScreenSettingsEditorWPF.SubscribeEvent(new PropertyEventHandler(m_screensSettingObject.OnPropertyChanged));
            this.m_screensSettingObject.SubscribeEvent(new PropertyEventHandler(this.m_ScreenSettingsEditorWPF.OnPropertyChanged));
        }

        public void InitializeEditor()
        {
            if (m_Service != null)
            {
                m_Service.GetRuntimeProperties(ref m_AppConfigService);
            }

            // The editor reloads and rebinds its own view model before ReloadSettings runs, so any
            // change events the settings object raises arrive at an editor that is already
            // initialized.
            this.m_ScreenSettingsEditorWPF.InitializeEditor();

            m_screensSettingObject.ReloadSettings();
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread, BeginInvoke posts the call back to
        /// this same method, so the caller returns before Enabled actually changes.
        /// </summary>
        public void EnableWindow(bool bEnable)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EnableWindowDelegate(EnableWindow), new object[] { bEnable });
            }
            else
            {
                this.Enabled = bEnable;
            }
        }
        
        public string ObjectName
        {
            get
            {
                return m_screensSettingObject.Name;
            }

            set
            {
                m_screensSettingObject.Name = value;
            }
        }

        public void TrackSelection()
        {
            // The selection holds the settings object as its only entry.
            System.Collections.ArrayList selectedObjects = new System.Collections.ArrayList() { m_screensSettingObject };

            // The container is created on the first call and reused on later calls; only its
            // SelectedObjects list is replaced.
            if (m_SelContainer == null)
                m_SelContainer = new SelectionContainer();
            
            m_SelContainer.SelectedObjects = selectedObjects;
            
            // If the provider has no selection-tracking service, the call does nothing and no
            // selection is published.
            ITrackSelection objTrackSelection = m_ServiceProvider.GetService(typeof(STrackSelection)) as ITrackSelection;
            if (objTrackSelection != null)
            {
                objTrackSelection.OnSelectChange(m_SelContainer);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel's location and size set here are overridden at run time, because the
        /// constructor docks the panel to fill the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_MainPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_MainPanel
            // 
            this.m_MainPanel.Location = new System.Drawing.Point(3, 3);
            this.m_MainPanel.Name = "m_MainPanel";
            this.m_MainPanel.Size = new System.Drawing.Size(619, 408);
            this.m_MainPanel.TabIndex = 0;
            // 
            // ScreenSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_MainPanel);
            this.Name = "ScreenSettingsControl";
            this.Size = new System.Drawing.Size(625, 433);
            this.ResumeLayout(false);
        }
    }
}
