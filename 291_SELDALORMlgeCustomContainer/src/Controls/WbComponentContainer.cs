/*
 * Builds a WinForms user control whose content is a WPF Grid of up to three rows: an optional
 * instruction toolbar, the hide bar that shows or hides it, and the editor area. The editor area
 * holds either the bare main control or a split container with the main control and a panel. The
 * debugger listener from the service provider sets the initial connected state. Later, through
 * OnDebugModeChanged, it drives both the hide bar and the split container. Derived classes supply
 * the controls by calling Initialize.
 */
namespace SELDALOR.Mlge.CustomContainer.Controls
{
    using ZalveLia.Acf.DebugEngine;
    using SELDALOR.Mlge.CustomContainer.Controls.WbSplitContainer;
    using SELDALOR.Mlge.CustomContainer.Resources;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms.Integration;
    using System.Windows.Media;

    public class WbComponentContainer : System.Windows.Forms.UserControl
    {
        #region Fields

        private IContainer components;
        private IAcfDebuggerListener debuggerListener;
        /// <summary>
        /// Number of rows in the Grid: 3 when there is an instruction control (toolbar, hide bar,
        /// editor), otherwise 1. The editor always goes in the last row, at index rowCount - 1.
        /// </summary>
        private int rowCount;
        private RowDefinition rowInstructionToolBar = new RowDefinition();
        private RowDefinition rowInstructionHideBar = new RowDefinition();

        /// <summary>
        /// Pixel heights of the toolbar row when shown and of the hide bar row.
        /// </summary>
        private const float InstructionToolbarHeight = 79;
        private const float InstructionHidebarHeight = 14;

        private SELDALOR.Mlge.CustomContainer.Controls.WbSplitContainer.WbSplitContainer wbSplitContainer;
        private InstructionHideBar instructionHideBar;
        private Grid rowPanel;
        #endregion

        #region Methods

        /// <summary>
        /// Entry point for derived classes. They pass the main WinForms control, an optional
        /// instruction control, an optional panel and the service provider used to find the
        /// debugger listener.
        /// </summary>
        protected void Initialize(System.Windows.Forms.Control mainControl, System.Windows.Controls.Control instructionControl, System.Windows.Controls.Control panelControl, IServiceProvider serviceProvider)
        {
            this.InitializeComponent(mainControl, instructionControl, panelControl, serviceProvider);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of steps matters. The toolbar row definition is added before the hide bar is
        /// created, because the hide bar's constructor may size row 0. SetRowGridLayOut then adds
        /// the hide bar and editor rows and hosts the Grid, and the editor content is placed last.
        /// Any debug mode other than Design counts as connected for both the split container and
        /// the hide bar. Layout stays suspended through all of it.
        /// </summary>
        private void InitializeComponent(System.Windows.Forms.Control mainControl, System.Windows.Controls.Control instructionControl, System.Windows.Controls.Control panelControl, IServiceProvider serviceProvider)
        {
            if (this.debuggerListener == null)
            {
                this.debuggerListener = serviceProvider.GetService(typeof(IAcfDebuggerListener)) as IAcfDebuggerListener;
            }

            if (this.debuggerListener != null)
            {
                this.debuggerListener.OnDebugModeChanged += this.OnDebugModeChanged;
            }

            this.rowCount = instructionControl != null ? 3 : 1;

            this.rowPanel = new Grid();
            this.SuspendLayout();

            this.rowPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            this.rowPanel.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            if (instructionControl != null)
            {
                this.rowPanel.RowDefinitions.Add(this.rowInstructionToolBar);
            }

            this.wbSplitContainer = new SELDALOR.Mlge.CustomContainer.Controls.WbSplitContainer.WbSplitContainer(this.debuggerListener != null && (ulong)this.debuggerListener.DebugMode != (ulong)AcfDBGMODE.DBGMODE_Design);

            if (instructionControl != null)
            {
                this.InitializeInstructionToolBar(instructionControl);
            }

            this.SetRowGridLayOut(instructionControl, this.instructionHideBar);

            this.SetTextEditorPanel(mainControl, panelControl);

            this.ResumeLayout(false);
        }

        private void SetTextEditorPanel(System.Windows.Forms.Control mainControl, System.Windows.Controls.Control panelControl)
        {
            var hostViewH = new WindowsFormsHost();
            hostViewH.Child = mainControl;

            var colorTransparent = System.Drawing.Color.Transparent;
            System.Windows.Media.Color transparentColor = System.Windows.Media.Color.FromRgb(colorTransparent.R, colorTransparent.G, colorTransparent.B);
            hostViewH.Background = new SolidColorBrush(transparentColor);

            if (panelControl != null)
            {
                // With a panel, the split container takes the last row and receives the hosted
                // main control and the panel as its two panes.
                this.rowPanel.Children.Add(this.wbSplitContainer);
                this.wbSplitContainer.SetValue(Grid.RowProperty, this.rowCount - 1);
                this.InitializeSplitContainer(hostViewH, panelControl);
            }
            else
            {
                // Without a panel, the main control is docked to fill its host and placed alone in
                // the last row, on a transparent background.
                mainControl.Dock = System.Windows.Forms.DockStyle.Fill;
                hostViewH.Child = mainControl;
                hostViewH.Background = Brushes.Transparent;
                this.rowPanel.Children.Add(hostViewH);
                hostViewH.SetValue(Grid.RowProperty, this.rowCount - 1);
            }
        }

        /// <summary>
        /// The hosted main control and the panel become the split container's panes, with content
        /// docked at the bottom. Pane flipping and swapping are turned off, and only collapsing the
        /// primary pane is allowed.
        /// </summary>
        private void InitializeSplitContainer(WindowsFormsHost hostViewH, System.Windows.Controls.Control panelControl)
        {
            this.wbSplitContainer.SetPanesContent(hostViewH, panelControl);

            this.wbSplitContainer.ContentLocation = System.Windows.Controls.Dock.Bottom;
            this.wbSplitContainer.FlipPanesEnabled = false;
            this.wbSplitContainer.SwapPanesEnabled = false;
            this.wbSplitContainer.CollapsePrimaryPaneEnabled = true;
        }

        /// <summary>
        /// The hide bar gets the same connection flag and pane options as the split container, plus
        /// the 79-pixel toolbar height. The toolbar sits in row 0 and the hide bar in row 1. A
        /// white border, one pixel at the bottom, is added to row 1 afterwards, so it is drawn over
        /// the hide bar.
        /// </summary>
        private void InitializeInstructionToolBar(System.Windows.Controls.Control instructionControl)
        {
            if (instructionControl != null)
            {
                this.instructionHideBar = new InstructionHideBar(this.rowPanel, this.debuggerListener != null && (ulong)this.debuggerListener.DebugMode != (ulong)AcfDBGMODE.DBGMODE_Design);
                this.instructionHideBar.ContentLocation = System.Windows.Controls.Dock.Bottom;
                this.instructionHideBar.FlipPanesEnabled = false;
                this.instructionHideBar.SwapPanesEnabled = false;
                this.instructionHideBar.CollapsePrimaryPaneEnabled = true;
                this.instructionHideBar.SetInstructionHeight(InstructionToolbarHeight);

                this.rowPanel.Children.Add(instructionControl);
                this.rowPanel.Children.Add(this.instructionHideBar);
                instructionControl.SetValue(Grid.RowProperty, 0);
                this.instructionHideBar.SetValue(Grid.RowProperty, 1);

                Border instructionBorder = new Border();
                instructionBorder.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White);
                instructionBorder.BorderThickness = new Thickness(0, 0, 0, 1);
                this.rowPanel.Children.Add(instructionBorder);
                instructionBorder.SetValue(Grid.RowProperty, 1);
            }
        }

        /// <summary>
        /// Row 0 is sized again from the hide bar's collapsed state: expanded gives 79 pixels and
        /// collapsed gives 0. The hide bar row is fixed at 14 pixels, and the editor row, added
        /// with default star sizing, takes the rest. The Grid is then placed in an ElementHost that
        /// fills this WinForms control.
        /// </summary>
        private void SetRowGridLayOut(System.Windows.Controls.Control instructionControl, InstructionHideBar instructionHideBar)
        {
            if (instructionHideBar != null)
            {
                if (!instructionHideBar.HorizontalPaneCollapsed)
                {
                    this.rowPanel.RowDefinitions[0].Height = new System.Windows.GridLength(InstructionToolbarHeight);
                }
                else
                {
                    this.rowPanel.RowDefinitions[0].Height = new System.Windows.GridLength(0);
                }

                this.rowInstructionHideBar.Height = new System.Windows.GridLength(InstructionHidebarHeight);
                this.rowPanel.RowDefinitions.Add(this.rowInstructionHideBar);
            }

            var rowEditor = new RowDefinition();
            this.rowPanel.RowDefinitions.Add(rowEditor);

            var hostViewV = new ElementHost();
            hostViewV.Dock = System.Windows.Forms.DockStyle.Fill;
            hostViewV.Child = this.rowPanel;
            this.Controls.Add(hostViewV);
        }

        /// <summary>
        /// Every mode except Design is treated as connected: the toolbar is hidden and the split
        /// container is told of the connection. Returning to Design restores both. The hide bar is
        /// null when no instruction control was given, hence the null-conditional calls.
        /// </summary>
        private void OnDebugModeChanged(AcfDBGMODE newMode)
        {
            if (newMode != AcfDBGMODE.DBGMODE_Design)
            {
                this.instructionHideBar?.SetInstructionToolBarPositonByConnectionStatus(true);
                this.wbSplitContainer.SetSplitterBarPositonByConnectionStatus(true);
            }
            else
            {
                this.instructionHideBar?.SetInstructionToolBarPositonByConnectionStatus(false);
                this.wbSplitContainer.SetSplitterBarPositonByConnectionStatus(false);
            }
        }

        #endregion
    }
}
