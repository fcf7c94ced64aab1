/*
 * Hosts two content panes in a WPF user control and stores their split as the ratio of the primary
 * height to the secondary height. That ratio is kept in step with a shared setting service, which
 * is found through the Visual Studio global service provider. At construction the control reads
 * the saved visibility and the last expanded ratio, applies them, and listens to the service so
 * that positions written there elsewhere are mirrored here. The collapse button and splitter drags
 * raise SplitterBarChanged, which the control handles itself by writing the current ratio back to
 * the service and persisting it. A connection flag changes what gets written, and connecting
 * collapses the primary pane until disconnecting restores the earlier state.
 */
namespace SELDALOR.Mlge.CustomContainer.Controls.WbSplitContainer
{
    #region Using directives
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using SELDALOR.Mlge.CustomContainer.Resources;
    #endregion

    /// <summary>
    /// Carries the name of the setting that changed, in the shape of a property-change handler; the
    /// control raises it with SplitterBarPositionNameSync after collapse toggles and splitter
    /// drags.
    /// </summary>
    public delegate void SplitterBarDelegate(object sender, PropertyChangedEventArgs e);
	public partial class WbSplitContainer : UserControl, INotifyPropertyChanged
    {
        #region Fields

        private bool flipPanesEnabled = true;
        private bool horizontalPaneCollapsed;
        private bool collapsePrimaryPaneEnabled;
        /// <summary>
        /// Used both as the event name passed through SplitterBarChanged and as the service
        /// property name that incoming notifications are compared with.
        /// </summary>
        private const string SplitterBarPositionNameSync = "SplitterBarPositionSync";
        /// <summary>
        /// Remembers whether the pane was collapsed when a connection started, so that
        /// disconnecting can restore either ratio 0 or the last expanded ratio.
        /// </summary>
        protected bool IsCollapseBeforeConnect;
        private bool swapPanesEnabled = true;
        private Dock contentLocation = Dock.Top;
        private Orientation orientation;
        /// <summary>
        /// Ratios below this collapse the primary pane completely.
        /// </summary>
        private const float MinRatio = 0.02f;
        /// <summary>
        /// The getter reports this value when the secondary pane is collapsed, and the setter
        /// collapses the secondary pane at or above it.
        /// </summary>
        private const float MaxRatio = 100;
        protected ILdSettingManager.ILdSettingManagerService LdSettingManager = null;
        protected string InstructiontoolbarShowName = "InstructionToolbarVisable";
        private const string TextEditorViewShowName = "TextEditorViewVisable";
        private const string TextEditorViewDefaultName = "TextEditorViewDefault";
        /// <summary>
        /// While true, SaveLdSettings leaves the remembered expansion ratio and both
        /// before-connection visibility settings untouched.
        /// </summary>
        protected bool IsConnected;
        /// <summary>
        /// Length to restore into a collapsed pane; ModifyPanesGridLength stores a pane's last
        /// nonzero length here when it collapses that pane. It starts at 0*, which the toggle
        /// replaces with a nonzero default before restoring.
        /// </summary>
        private GridLength height = new GridLength(0, GridUnitType.Star);
        /// <summary>
        /// Star values below this count as zero, meaning the pane is collapsed.
        /// </summary>
        private const float Tolerance = 0.1f;
        #endregion

        #region INotifyPropertyChanged Members
        public virtual event PropertyChangedEventHandler PropertyChanged;
        public event SplitterBarDelegate SplitterBarChanged;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WbSplitContainer" /> class.
        /// </summary>
        /// <param name="isConnected">Task is connected or not.</param>
        public WbSplitContainer(bool isConnected)
        {
            // Must run before InitLdSetting, because setting SplitterBarPosition writes the pane
            // heights that the markup defines.
            this.InitializeComponent();
            // Makes bindings in the markup resolve against this control's own properties.
            this.DataContext = this;
            IsConnected = isConnected;
            InitLdSetting(isConnected);
            // Subscribing to its own event is what makes collapse toggles and splitter drags
            // persist the ratio.
            SplitterBarChanged += OnSplitterBarChanged;
        }

        #endregion

        /// <summary>
        /// Reads the saved visibility and last expanded ratio from the service and applies them to
        /// the panes; the service is looked up only if no instance is set yet.
        /// </summary>
        private void InitLdSetting(bool isConnected)
        {
            if (LdSettingManager == null)
            {
                LdSettingManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(ILdSettingManager.ILdSettingManagerService)) as ILdSettingManager.ILdSettingManagerService;
            }

            if (LdSettingManager != null)
            {
                // A hidden text editor view starts the primary pane collapsed at ratio 0;
                // otherwise the last expanded ratio is restored, so 0.5 gives heights of 1* and
                // 2*.
                horizontalPaneCollapsed = !LdSettingManager.TextEditorViewVisable;

                SplitterBarPosition = (LdSettingManager.TextEditorViewVisable == true)
                                        ? LdSettingManager.SplitterBarPositionLastExpansion
                                        : 0;
                this.IsCollapseBeforeConnect = horizontalPaneCollapsed;

                if (isConnected)
                {
                    // Starting connected collapses an open primary pane at once and records that
                    // it was open, so a later disconnect can reopen it.
                    this.SetSplitterBarPositonByConnectionStatus(true);
                }

                // Lets changes to the sync ratio or the default view on the service flow back into
                // this control.
                LdSettingManager.PropertyChanged += ldSettingManager_PropertyChanged;
            }
            else
            {
                // Without the service, the primary pane starts collapsed.
                SplitterBarPosition = 0;
            }
        }

        void ldSettingManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // When the default-view flag turns on, the primary pane collapses and its restore
            // length becomes the last expanded ratio, so a later toggle that restores the primary
            // pane reopens it at that ratio.
            if (e.PropertyName.Equals(TextEditorViewDefaultName) && LdSettingManager.TextEditorViewDefault)
            {
                height = new GridLength(LdSettingManager.SplitterBarPositionLastExpansion, GridUnitType.Star);
                SplitterBarPosition = 0;
            }

            if (!e.PropertyName.Equals(SplitterBarPositionNameSync))
            {
                return;
            }

            // The small threshold skips reassigning when the synced value already matches what the
            // panes show, which avoids a needless layout change.
            if (Math.Abs(SplitterBarPosition - LdSettingManager.SplitterBarPositionSync) > 0.0001)
            {
                SplitterBarPosition = LdSettingManager.SplitterBarPositionSync;
            }
        }

        /// <summary>
        /// Gives 0 when the primary pane is collapsed and MaxRatio when the secondary one is. When
        /// both panes are open, the setter keeps the primary at 1*, so a value of 0.5 gives 1* and
        /// 2*, and the getter reads 1/2 back as 0.5.
        /// </summary>
        private float SplitterBarPosition
        {
            get
            {
                float temp;
                // The primary pane is checked first, so if both heights are near zero the result
                // is 0.
                if (Math.Abs(primaryPaneHeight.Height.Value) < Tolerance)
                {
                    temp = 0;
                }
                else if (Math.Abs(secondaryPaneHeight.Height.Value) < Tolerance)
                {
                    temp = MaxRatio;
                }
                else
                {
                    temp = (float)(primaryPaneHeight.Height.Value / secondaryPaneHeight.Height.Value);
                }

                return temp;
            }
            set
            {
                if (value < MinRatio)
                {
                    primaryPaneHeight.Height = new GridLength(0, GridUnitType.Star);
                    secondaryPaneHeight.Height = new GridLength(1, GridUnitType.Star);

                }
                else if (value < MaxRatio)
                {
                    primaryPaneHeight.Height = new GridLength(1, GridUnitType.Star);
                    // The secondary pane gets the reciprocal: a value of 4 gives 1* and 0.25*, so
                    // the primary pane takes four fifths of the space.
                    secondaryPaneHeight.Height = new GridLength(1 / value, GridUnitType.Star);
                }
                else
                {
                    primaryPaneHeight.Height = new GridLength(1, GridUnitType.Star);
                    secondaryPaneHeight.Height = new GridLength(0, GridUnitType.Star);
                }
            }
        }

        /// <summary>
        /// Gets the orientation of the splitter (vertical or horizontal).
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return orientation;
            }
        }

        /// <summary>
        /// Gets or sets the location of the first content.
        /// </summary>
        /// <value>The location of the first content.</value>
        public Dock ContentLocation
        {
            get
            {
                return contentLocation;
            }
            set
            {
                if (contentLocation != value)
                {
                    this.SetContentLocation(value);
                }

                // Fires on every assignment, even when the location is unchanged, and uses the
                // name Content1Location.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Content1Location"));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether collapsing the primary pane is enabled.
        /// </summary>
        /// <value>A value that indicates whether collapsing of the primary pane is enabled.</value>
        public bool CollapsePrimaryPaneEnabled
        {
            get
            {
                return collapsePrimaryPaneEnabled;
            }
            set
            {
                collapsePrimaryPaneEnabled = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("CollapsePrimaryPaneEnabled"));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether flipping the orientation is enabled.
        /// </summary>
        /// <value>A value that indicates whether flipping the orientation is enabled.</value>
        public bool FlipPanesEnabled
        {
            get
            {
                return flipPanesEnabled;
            }
            set
            {
                flipPanesEnabled = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("FlipPanesEnabled"));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether swapping the panes' content is enabled.
        /// </summary>
        /// <value>A value that indicates whether swapping the panes´ content is enabled.</value>
        public bool SwapPanesEnabled
        {
            get
            {
                return swapPanesEnabled;
            }
            set
            {
                swapPanesEnabled = value;

                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SwapPanesEnabled"));
                }
            }
        }

        public virtual bool HorizontalPaneCollapsed
        {
            get
            {
                return horizontalPaneCollapsed;
            }
            // Also records the state as the pre-connection state, and raises no change
            // notification, unlike the size-change handler.
            set
            {				
                horizontalPaneCollapsed = value;
                IsCollapseBeforeConnect = value;
            }
        }

        /// <summary>
        /// Returns true here, so CollapseButtonTooltip yields LdPanelTooltip unless an override
        /// returns false.
        /// </summary>
        public virtual bool IsLdSpliterBar
        {
            get
            {
                return true;
            }
        }

        public string CollapseButtonTooltip
        {
            get
            {
                if (IsLdSpliterBar)
                {
                    return ResWbSplitContainer.LdPanelTooltip;
                }

                return ResWbSplitContainer.InstructionTooltip;
            }
        }

        #region Public Methods

        /// <summary>
        /// Set the content of the panes.
        /// </summary>
        /// <param name="content1">Content of the first pane.</param>
        /// <param name="content2">Content of the second pane.</param>
        public void SetPanesContent(object content1, object content2)
        {
            // Replaces both pane contents directly; ContentLocation is not consulted.
            primaryHorizontalPane.Content = content1;
            secondaryHorizontalPane.Content = content2;
        }
        #endregion
        #region Private Methods

        private void SetContentLocation(Dock location)
        {
            if (contentLocation == location)
            {
                return;
            }

            // Only a move to the opposite side of the same axis swaps the contents; a change such
            // as Top to Left only records the new location.
            if ((contentLocation == Dock.Bottom && location == Dock.Top) || (contentLocation == Dock.Top && location == Dock.Bottom))
            {
                this.SwapPanesContent();
            }
            else if ((contentLocation == Dock.Left && location == Dock.Right) || (contentLocation == Dock.Right && location == Dock.Left))
            {
                this.SwapPanesContent();
            }

            contentLocation = location;
        }

        protected virtual void OnCollapseHorizontalPaneClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ModifyCollapseStatusOfHorizontalPane();
        }		

        /// <summary>
        /// Toggle helper: a near-zero oldLength means a collapsed pane, which gets the remembered
        /// gridLength back; otherwise oldLength is remembered in gridLength and 0* is returned. So
        /// collapsing a 3* pane stores 3* and returns 0*, and the next call on 0* returns 3*.
        /// </summary>
        private static GridLength ModifyPanesGridLength(GridLength oldLength, ref GridLength gridLength)
        {
            GridLength modifyLenth;

            if (Math.Abs(oldLength.Value) < Tolerance)
            {
                modifyLenth = gridLength;
            }
            else
            {
                gridLength = oldLength;
                modifyLenth = new GridLength(0, GridUnitType.Star);
            }

            return modifyLenth;
        }

        private static void SwapContent(ContentPresenter presenter1, ContentPresenter presenter2)
        {
            object temp;

            // If either pane is empty nothing moves, so content is never swapped into an empty
            // pane.
            if (presenter1.Content == null || presenter2.Content == null)
            {
                return;
            }

            temp = presenter1.Content;
            presenter1.Content = presenter2.Content;
            presenter2.Content = temp;
        }

        private void SwapPanesContent()
        {
            WbSplitContainer.SwapContent(primaryHorizontalPane, secondaryHorizontalPane);
        }

        private void HorizontalPane_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Collapsed state is read from the pane that the toggle controls: the secondary pane
            // by default, or the primary pane when CollapsePrimaryPaneEnabled is set.
            if (!CollapsePrimaryPaneEnabled)
            {
                horizontalPaneCollapsed = secondaryPaneHeight.Height.Value < Tolerance;
            }
            else
            {
                horizontalPaneCollapsed = primaryPaneHeight.Height.Value < Tolerance;
            }

            // Saves visibility as the inverse of collapsed; SaveLdSettings skips that value while
            // connected but still persists storage.
            SaveLdSettings(!horizontalPaneCollapsed, TextEditorViewShowName);
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs("HorizontalPaneCollapsed"));
            }       
        }

        /// <summary>
        /// This writes one named setting to the shared manager and persists storage at the end.
        /// It does nothing when LdSettingManager was not resolved, and value must box the type expected for
        /// propertyName: a float for the position and a bool for the other names.
        /// </summary>
        protected void SaveLdSettings(object value, string propertyName)
        {
            if (LdSettingManager == null)
            {
                return;
            }

            if (propertyName.Equals(WbSplitContainer.SplitterBarPositionNameSync))
            {
                // Neither a near-zero ratio nor any ratio set while connected replaces the
                // remembered expansion, so restoring after a collapse or a disconnect returns the
                // last real open size; the sync value is written in every case.
                if (Math.Abs((float)value) > Tolerance && IsConnected == false)
                {
                    LdSettingManager.SplitterBarPositionLastExpansion = (float)value;
                }

                LdSettingManager.SplitterBarPositionSync = (float)value;
            }

            if (propertyName.Equals(TextEditorViewShowName))
            {
                if (IsConnected == false)
                {
                    LdSettingManager.TextEditorViewVisable = (bool)value;
                }
            }

            if (propertyName.Equals(InstructiontoolbarShowName))
            {
                // The before-connection visibility is kept only while disconnected, but the
                // current toolbar visibility is written in both states.
                if (IsConnected == false)
                {
                    LdSettingManager.InstructionToolbarVisableBeforeConnected = (bool) value;
                }

                LdSettingManager.InstructionToolbarVisable = (bool) value;
            }
            // Runs for every call that gets past the null check, unrecognized names included,
            // because the three name checks are independent.
            LdSettingManager.SaveSettingsToStorage();
        }

        private void ModifyCollapseStatusOfHorizontalPane()
        {
            // The default mode toggles the secondary pane; if that pane is collapsed and the
            // remembered length is also 0*, there is nothing to restore, so 1* is used instead.
            if (!CollapsePrimaryPaneEnabled)
            {
                if (Math.Abs(secondaryPaneHeight.Height.Value) < Tolerance && secondaryPaneHeight.Height == height)
                {
                    height = new GridLength(1, GridUnitType.Star);
                }

                secondaryPaneHeight.Height = ModifyPanesGridLength(secondaryPaneHeight.Height, ref height);

                // If both panes end up at zero, the primary pane receives the restored length so
                // that one pane stays visible.
                if (Math.Abs(primaryPaneHeight.Height.Value) < Tolerance)
                {
                    if (Math.Abs(secondaryPaneHeight.Height.Value) < Tolerance)
                    {
                        primaryPaneHeight.Height = height;
                    }
                }
            }
            else
            {
                // This mode toggles the primary pane and defaults to the last expanded ratio, or 1
                // without the service; because a collapsed primary leaves the secondary at 1*,
                // restoring the primary to 0.5* reproduces ratio 0.5.
                if (Math.Abs(primaryPaneHeight.Height.Value) < Tolerance && primaryPaneHeight.Height == height)
                {
                    height = new GridLength(LdSettingManager != null ? LdSettingManager.SplitterBarPositionLastExpansion : 1, GridUnitType.Star);
                }               
                primaryPaneHeight.Height = ModifyPanesGridLength(primaryPaneHeight.Height, ref height);
                if (Math.Abs(primaryPaneHeight.Height.Value) < Tolerance)
                {
                    if (Math.Abs(secondaryPaneHeight.Height.Value) < Tolerance)
                    {
                        secondaryPaneHeight.Height = height;
                    }
                }
            }
       
            // Persists the new ratio through OnSplitterBarChanged.
            RaisedSplitterBarChanged(SplitterBarPositionNameSync);
        }

        protected void HorizontalSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Saves the ratio once a splitter drag ends, not during the drag.
            this.RaisedSplitterBarChanged(SplitterBarPositionNameSync);
        }

        private void RaisedSplitterBarChanged(string propertyName)
        {
            if (this.SplitterBarChanged != null)
            {
                this.SplitterBarChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        private void OnSplitterBarChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the sync name leads to a save; the ratio is read back from the pane heights and
            // passed as a float, the type SaveLdSettings casts to for that name.
            if (!e.PropertyName.Equals(SplitterBarPositionNameSync))
            {
                return;
            }

            SaveLdSettings(this.SplitterBarPosition, SplitterBarPositionNameSync);
        }

        public void SetSplitterBarPositonByConnectionStatus(bool isConnected)
        {
            // IsConnected is assigned first because later saves through SaveLdSettings check it.
            // Connecting collapses an open primary pane and records which state to return to;
            // disconnecting restores ratio 0 if the pane was collapsed, or else the last expanded
            // ratio, or 1 without the service.
            IsConnected = isConnected;
            if (isConnected)
            {
                if (!horizontalPaneCollapsed)
                {
                    SplitterBarPosition = 0;
                    IsCollapseBeforeConnect = false;
                }
                else
                {
                    IsCollapseBeforeConnect = true;
                }
            }
            else
            {
                SplitterBarPosition = IsCollapseBeforeConnect
                                          ? 0
                                          : LdSettingManager != null ? LdSettingManager.SplitterBarPositionLastExpansion : 1;
            }
        }

        #endregion
    }
}
