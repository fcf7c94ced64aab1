/*
 * Keeps the instruction toolbar row of a host Grid either shown or hidden, in step with the global
 * LD settings service and with the debugger connection. The constructor reads the saved
 * visibility, subscribes to the settings' change event and detaches the base splitter's drag
 * handler. After that, the row height changes in three ways: through the collapse button, through
 * a settings change and through a connection change. Each of these sets row 0 of the shared Grid
 * to zero or to the stored toolbar height, and each ends by raising PropertyChanged for
 * HorizontalPaneCollapsed.
 */
namespace SELDALOR.Mlge.CustomContainer.Controls
{
    using System.Windows.Controls;

    public class InstructionHideBar : SELDALOR.Mlge.CustomContainer.Controls.WbSplitContainer.WbSplitContainer
    {
        /// <summary>
        /// The Grid owned by the hosting container. Only its first row definition is read or
        /// resized here, so the Grid must already hold a row when this bar is constructed with the
        /// settings service available.
        /// </summary>
        private readonly Grid rowPanel;

        public InstructionHideBar(Grid layoutPanel, bool isConnected)
        : base(isConnected)
        {
            this.rowPanel = layoutPanel;
            this.InitLdSetting(isConnected);
            // Detaches the base class's drag-completed handler from its splitter, so that handler
            // does not run when a drag on this bar ends.
            this.horizontalSplitter.DragCompleted -= this.HorizontalSplitter_DragCompleted;
        }

        /// <summary>
        /// Raised here with the name HorizontalPaneCollapsed after a settings change, a collapse
        /// click or a connection change.
        /// </summary>
        public override event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private bool horizontalPaneCollapsed;

        /// <summary>
        /// Pixel height given to row 0 when the toolbar is shown. It holds 0 until
        /// SetInstructionHeight stores a value; the container passes 79 right after construction.
        /// </summary>
        private float instructionHeight;

        /// <summary>
        /// The setter only stores the flag. It neither resizes the row nor raises PropertyChanged.
        /// </summary>
        public override bool HorizontalPaneCollapsed
        {
            get
            {
                return this.horizontalPaneCollapsed;
            }

            set
            {
                this.horizontalPaneCollapsed = value;
            }
        }

        public override bool IsLdSpliterBar
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up the settings service only when the base has none yet. When connected, the saved
        /// pre-connection visibility is kept in IsCollapseBeforeConnect and the toolbar is then
        /// forced hidden. When disconnected, the current visibility setting sizes row 0 directly.
        /// Without the service, the bar only reports collapsed and never hears of setting changes.
        /// </summary>
        private void InitLdSetting(bool isConnected)
        {
            if (this.LdSettingManager == null)
            {
                this.LdSettingManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SELDALOR.ILdSettingManager.ILdSettingManagerService)) as SELDALOR.ILdSettingManager.ILdSettingManagerService;
            }

            if (this.LdSettingManager != null)
            {
                if (isConnected)
                {
                    this.horizontalPaneCollapsed = !this.LdSettingManager.InstructionToolbarVisableBeforeConnected;
                    this.IsCollapseBeforeConnect = this.horizontalPaneCollapsed;
                    // Forces the collapsed state for the connected session. The value computed
                    // just above survives only in IsCollapseBeforeConnect, where it is used for
                    // restoring after a disconnect.
                    this.SetInstructionToolBarPositonByConnectionStatus(true);
                }
                else
                {
                    this.horizontalPaneCollapsed = !this.LdSettingManager.InstructionToolbarVisable;
                    this.IsCollapseBeforeConnect = this.horizontalPaneCollapsed;
                    this.rowPanel.RowDefinitions[0].Height = this.horizontalPaneCollapsed ? new System.Windows.GridLength(0, System.Windows.GridUnitType.Pixel) : new System.Windows.GridLength(this.instructionHeight, System.Windows.GridUnitType.Pixel);
                }

                this.LdSettingManager.PropertyChanged += this.ldSettingManager_PropertyChanged;
            }

            else
            {
                this.horizontalPaneCollapsed = true;
            }
        }

        /// <summary>
        /// Only a change to the property named by InstructiontoolbarShowName resizes the row and
        /// refreshes both states. PropertyChanged is still raised for every property change of the
        /// service, whatever its name.
        /// </summary>
        private void ldSettingManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(this.InstructiontoolbarShowName))
            {
                this.horizontalPaneCollapsed = !this.LdSettingManager.InstructionToolbarVisable;
                this.rowPanel.RowDefinitions[0].Height = this.horizontalPaneCollapsed ? new System.Windows.GridLength(0, System.Windows.GridUnitType.Pixel) : new System.Windows.GridLength(this.instructionHeight, System.Windows.GridUnitType.Pixel);
                this.IsCollapseBeforeConnect = !this.LdSettingManager.InstructionToolbarVisableBeforeConnected;
            }

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.HorizontalPaneCollapsed)));
            }
        }

        protected override void OnCollapseHorizontalPaneClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.CollapseOrExpandInstructionToolBar(!this.horizontalPaneCollapsed);

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.HorizontalPaneCollapsed)));
            }
        }

        /// <summary>
        /// Resizes row 0, stores the new state and then passes the visibility, which is the inverse
        /// of collapse, to SaveLdSettings under InstructiontoolbarShowName.
        /// </summary>
        private void CollapseOrExpandInstructionToolBar(bool collapse)
        {
            this.rowPanel.RowDefinitions[0].Height = collapse ? new System.Windows.GridLength(0, System.Windows.GridUnitType.Pixel) : new System.Windows.GridLength(this.instructionHeight, System.Windows.GridUnitType.Pixel);
            this.horizontalPaneCollapsed = collapse;
            this.SaveLdSettings(!this.horizontalPaneCollapsed, this.InstructiontoolbarShowName);
        }

        public void SetInstructionHeight(float height)
        {
            this.instructionHeight = height;
        }

        /// <summary>
        /// IsConnected is updated first in either case. Connected always hides the toolbar.
        /// Disconnected restores the state recorded before connecting: with IsCollapseBeforeConnect
        /// false and a stored height of 79, row 0 becomes 79 pixels and the bar reports expanded;
        /// with it true, row 0 stays at 0.
        /// </summary>
        public void SetInstructionToolBarPositonByConnectionStatus(bool isConnected)
        {
            this.IsConnected = isConnected;

            if (isConnected)
            {
                this.rowPanel.RowDefinitions[0].Height = new System.Windows.GridLength(0, System.Windows.GridUnitType.Pixel);
                this.horizontalPaneCollapsed = true;
            }
            else
            {
                if (!this.IsCollapseBeforeConnect)
                {
                    this.rowPanel.RowDefinitions[0].Height = new System.Windows.GridLength(this.instructionHeight, System.Windows.GridUnitType.Pixel);
                    this.horizontalPaneCollapsed = false;
                }
                else
                {
                    this.rowPanel.RowDefinitions[0].Height = new System.Windows.GridLength(0, System.Windows.GridUnitType.Pixel);
                    this.horizontalPaneCollapsed = true;
                }
            }

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.HorizontalPaneCollapsed)));
            }
        }
    }
}
