using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using SELDALOR.IOFramework;
using SELDALOR.Micro800.Globalization;
using SELDALOR.RunModeDownload;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.Micro800Controller;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SELDALOR.CatalogService;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsWinFormGUI
{
    /// <summary>
    ///  Represents the Configuration Overview tray
    /// </summary>
    public class Micro800ConfigOverview : CCWUserControl
    {
        #region Private Constants

        /// <summary>
        /// Overlay region category for the Ethernet port state label. Labels in this category get
        /// the double-click handler and are shown, hidden and given a tooltip by
        /// DealwithEthernetPortImage.
        /// </summary>
        private const string OverlayCategoryEthernetState = "ethernetState";
        /// <summary>
        /// Compared for exact equality with the ToString of an overlay image's Tag, both in the
        /// double-click handler and when picking the Ethernet tooltip text.
        /// </summary>
        private const string ACDErrorImageTag = "ACD (ACDError)";
        /// <summary>
        /// Matched in the same way as the tag above; when a double-click finds either of these two
        /// tags, the feature selection moves to "Ethernet".
        /// </summary>
        private const string EthernetPortDisabledImageTag = "EthernetDisabled (EthernetPortDisabled)";
        /// <summary>
        /// Overlay region category for the USB port state label, which is handled by
        /// DealwithUSBPortImage and also gets the double-click handler.
        /// </summary>
        private const string OverlayCategoryUSBState = "usbState";
        /// <summary>
        /// When a double-click finds an image whose Tag text equals this string, the feature
        /// selection moves to "USBPort".
        /// </summary>
        private const string USBPortDisabledImageTag = "USBDisabled (EthernetPortDisabled)";
        #endregion

        #region private fields

        /// <summary>
        /// Drag threshold rectangle centred on the last left-button press over an expansion slot.
        /// Rectangle.Empty means no press is active, so MouseMove cannot start a drag; MouseUp sets
        /// it back to Empty.
        /// </summary>
        private Rectangle expansionIOdragBoxFromMouseDown = Rectangle.Empty;
        /// <summary>
        /// Cap picture inside the controller panel that is placed just right of the last occupied
        /// expansion slot. It stays null when expansion I/O is not supported, and every use of it
        /// first checks for null.
        /// </summary>
        private PictureBox expansionIOCap = null;
        /// <summary>
        /// Bracket drawn above the controller panel while a drag hovers over an expansion gap. Its
        /// parent is this control rather than the panel, so it can sit outside the panel's bounds.
        /// </summary>
        private OverlayLabel topExpansionIOGapComponent = null;
        /// <summary>
        /// Matching bracket drawn just below the controller panel for the same gap; both brackets
        /// are shown and hidden together.
        /// </summary>
        private OverlayLabel endExpansionIOGapComponent = null;
        /// <summary>
        /// Background colour given to every overlay label and to both gap brackets.
        /// </summary>
        private Color overLayLabelBackColor = Color.FromArgb(184, 220, 233);
        /// <summary>
        /// Blue border colour used for drag highlighting of slots, gaps and brackets; invalid slots
        /// use red instead.
        /// </summary>
        private Color overLayLabelBorderColor = Color.FromArgb(41, 153, 255);
        /// <summary>
        /// Border width in pixels for highlights. It also sets the bracket height: 2 * 2 + 3 = 7
        /// pixels.
        /// </summary>
        private const int OverLayLabelBorderThickness = 2;
        /// <summary>
        /// One-shot timer that closes an open landing zone. It is created with no due time, so it
        /// stays idle until StartLandingZoneTimer arms it, and its callback runs on a thread-pool
        /// thread.
        /// </summary>
        private System.Threading.Timer landingZoneTimer;
        /// <summary>
        /// Last mouse position over an expansion label, in that label's coordinates, recorded only
        /// while a landing zone is shown. MouseLeave reads it and then sets it back to Point.Empty.
        /// </summary>
        private Point tempPointForLandingZone = Point.Empty;

        #endregion

        public Micro800ConfigOverview()
        {
            // Must run first, because it creates controllerImagePnl, which the next lines
            // subscribe to.
            InitializeComponent();
            OverlayLabels = new List<OverlayLabel>();
            // Resize fires whenever the panel's size changes, including the size set by
            // UpdatePresenterInfo, and the handler widens the panel to make room for the expansion
            // slots.
            this.controllerImagePnl.Resize += new EventHandler(this.controllerImagePnl_Resize);
            // No due time is given here, so the callback only runs after StartLandingZoneTimer
            // calls Change.
            this.landingZoneTimer = new System.Threading.Timer(LandingZoneTimerCallback);
            // The control subscribes to a singleton event that can outlive it, so Dispose removes
            // this handler.
            ConnectedController.Instance.IsOnlineChanged += this.ConnectedController_IsOnlineChanged;
        }

        #region properties

        /// <summary>
        /// Resolved through GetPresenter on every access rather than cached; UpdatePresenterInfo
        /// checks it for null before using it.
        /// </summary>
        private ControllerPresenter ControllerPresenter
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return GetPresenter<ControllerPresenter>();
            }
        }

        private SelectionPresenter SelectionPresenter
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return GetPresenter<SelectionPresenter>();
            }
        }

        /// <summary>
        /// One label per controller overlay region, added in region index order by
        /// UpdatePresenterInfo. HandleValueChanged uses the OverlayImageProp index directly as a
        /// position in this list, so list position and region index must stay equal.
        /// </summary>
        private List<OverlayLabel> OverlayLabels { get; set; }

        #endregion

        #region private <Event Handlers>

        private void Overview_MouseEnter(object sender, EventArgs e)
        {
            // The keyword is refreshed on each mouse entry, so it follows whichever feature label
            // is selected at that moment.
            string helpTopic = GetHelpTopic();

            CCWHelpContextProvider.Instance.SetKeyword(helpTopic);           
        }

        private string GetHelpTopic()
        {
            // The loop stops at the first selected label; one is enough to use the selection
            // presenter's topic.
            bool hasSelectOverLabel = false;
            foreach (OverlayLabel overlabel in this.OverlayLabels)
            {
                if (overlabel.IsSelected)
                {
                    hasSelectOverLabel = true;
                    break;
                }
            }
            
            string helpTopic = null;
            if(hasSelectOverLabel)
            {
                // With a selected label, the help topic comes from the selection presenter.
                // Otherwise the general overview topic is used.
                helpTopic= this.SelectionPresenter.CurrHelpTopic;
            }
            else
            {
                helpTopic = HelpTopicProvider.Instance.GetTopic("DeviceDetailsOverview");
            }
            return helpTopic;
        }
        #endregion

        #region private <UI manipulations>

        private void OverlayLabel_MouseClick(object sender, MouseEventArgs e)
        {
            OverlayLabel overlayLbl = sender as OverlayLabel;
            if (overlayLbl != null)
            {
                // Only left clicks on labels marked SelectWhenClicked change the selection.
                // ReDrawExpansionIOCap clears that flag on empty expansion slots, so clicking an
                // empty slot selects nothing.
                if (e.Button == MouseButtons.Left && overlayLbl.SelectWhenClicked)
                {
                    // Writes the region name as the new feature selection and passes this control
                    // as initiator. The change comes back through HandleValueChanged, which sets
                    // IsSelected on the matching label.
                    this.SelectionPresenter.ChangeValue<string>(this.SelectionPresenter.FeatureSelectionProp, overlayLbl.OverlayRegion.Name, this);
                }
            }
        }

        private void OverlayLabel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OverlayLabel overlayLbl = sender as OverlayLabel;
            if (overlayLbl != null)
            {
                // This handler is attached only to the Ethernet and USB state labels, and reacts
                // only when the label shows an image.
                if (overlayLbl.Image != null && e.Button == MouseButtons.Left)
                {
                    // Ethernet tags are checked first and return at once, so a label can only move
                    // the selection once per double-click.
                    if (overlayLbl.Image.Tag.ToString() == EthernetPortDisabledImageTag || overlayLbl.Image.Tag.ToString() == ACDErrorImageTag)
                    {
                        this.SelectionPresenter.ChangeValue<string>(this.SelectionPresenter.FeatureSelectionProp, "Ethernet", this);
                        return;
                    }

                    if (overlayLbl.Image.Tag.ToString() == USBPortDisabledImageTag)
                    {
                        this.SelectionPresenter.ChangeValue<string>(this.SelectionPresenter.FeatureSelectionProp, "USBPort", this);
                    }
                }
            }
        }

        /// <summary>
        /// when the imagepanel is loaded, initially size should add the expansion io image's width;
        /// So when resize method is invoked,the parameter size can not be used directly.
        /// </summary>
        private void controllerImagePnl_Resize(object sender, EventArgs e)
        {
            // Expected panel size: the background image, plus room for every expansion slot and
            // the cap when expansion I/O is supported.
            Size imageSize;
            Size currentSize = controllerImagePnl.Size;
            if (ExpansionIOPresenter.Instance != null && ExpansionIOPresenter.Instance.IsSupport)
            {
                // Example: empty slot image 40 wide, 4 slots and a cap 20 wide give 40 * 4 + 20 =
                // 180, so a 293-pixel background needs a panel 473 wide.
                int moduleWidth = ExpansionIOPresenter.Instance.GetEmptyImage().Width * ExpansionIOPresenter.Instance.NumSlotsProp.GetCurrValue() +
                                  ExpansionIOPresenter.Instance.GetCapImage().Width;
                imageSize = new Size(controllerImagePnl.BackgroundImage.Width + moduleWidth, controllerImagePnl.BackgroundImage.Height);
            }
            else
            {
                imageSize = controllerImagePnl.BackgroundImage.Size;
            }

            // BeginInvoke below needs a window handle, and Resize can fire before the handle
            // exists, so one is created here.
            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }

            // The resize is posted instead of done inline, so the panel size does not change
            // inside its own Resize event. The second Resize it causes finds matching sizes, which
            // stops the loop.
            if (currentSize != imageSize)
            {
                this.BeginInvoke(new Action(() =>
                    {

                        this.ResizeControllerImageSize(imageSize);
                    }));
            }
        }

        /// <summary>
        /// Order matters: the expansion label geometry depends on the new panel height, and
        /// ReDrawExpansionIOCap places the cap from the recalculated label locations.
        /// </summary>
        private void ResizeControllerImageSize(Size controllerImageSize)
        {
            this.controllerImagePnl.Size = controllerImageSize;
            this.ReCalculateExpasnionIOOverlaySizeLocation();
            this.ReDrawExpansionIOCap(false);
        }

        private void ExpansionIOOverlayLbl_MouseDown(object sender, MouseEventArgs e)
        {
            // Example: with a 4 by 4 drag size, a press at (10, 10) gives the rectangle at (8, 8)
            // sized 4 by 4. A drag starts only once the pointer leaves it.
            Size dragSize = SystemInformation.DragSize;
            expansionIOdragBoxFromMouseDown = new Rectangle(
                                                    new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2))
                                                    , dragSize);
        }

        /// <summary>
        /// Opens the landing zone on an empty expansion slot. This happens only when no zone is
        /// open yet, the hovered slot is the index the presenter returns, and the cap currently
        /// sits at that slot's X, which means the slot is the first free one.
        /// </summary>
        private void ModuleOverlayLbl_MouseHover(object sender, EventArgs e)
        {
            OverlayLabel overlay = (OverlayLabel)sender;
            var catalogName = GetCatalogName(overlay);
            // Plug-in labels share this handler, but the category check limits it to expansion
            // slots. A slot that already has a catalog ID never opens a landing zone.
            if (overlay.OverlayRegion.Category == "expansionIO" && string.IsNullOrEmpty(catalogName) && !ExpansionIOPresenter.Instance.IsShowLandingZone)
            {
                int? lastValidationSlotIndex = ExpansionIOPresenter.Instance.GetLandingZoneIndex();
                if (lastValidationSlotIndex.HasValue)
                {
                    if (overlay.Index == lastValidationSlotIndex)
                    {
                        // The empty-slot image shows the landing zone, and the cap is pushed one
                        // slot width right so it stays after the visible slot.
                        overlay.Image = ExpansionIOPresenter.Instance.GetEmptyImage();
                        overlay.IsHidden = false;
                        ExpansionIOPresenter.Instance.IsShowLandingZone = true;
                        if (this.expansionIOCap != null)
                        {
                            if (overlay.Location.X == this.expansionIOCap.Location.X)
                            {
                                this.expansionIOCap.Location = new Point(overlay.Location.X + overlay.Width, this.expansionIOCap.Location.Y);
                                this.expansionIOCap.BringToFront();
                                // Arms the five-second auto-close. It sits inside the cap-position
                                // check, so no timer starts when the cap was elsewhere.
                                StartLandingZoneTimer();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the catalog ID text from the presenter that owns the label's category, indexed by
        /// the label's Index. Null labels and any other category give an empty string.
        /// </summary>
        private string GetCatalogName(OverlayLabel overlay)
        {
            if (overlay == null)
            {
                return string.Empty;
            }
            if (overlay.OverlayRegion.Category == "expansionIO")
            {
                return ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetCurrValue(overlay.Index);
            }
            if (overlay.OverlayRegion.Category == "plugin")
            {
                return UPConfigPresenter.Instance.PluginCatalogIDProp.GetCurrValue(overlay.Index);
            }
            return string.Empty;
        }

        private void ModuleOverlayLbl_MouseLeave(object sender, EventArgs e)
        {
            OverlayLabel overlay = (OverlayLabel)sender;

            // Leaving a slot only matters for expansion labels. A slot that has both an overlay
            // image and a catalog ID is occupied and keeps its state.
            if (overlay.OverlayRegion.Category == "expansionIO")
            {
                var catalogName = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetCurrValue(overlay.Index);
                // The controller's overlay image list is indexed by position in OverlayLabels, not
                // by slot index, so the slot's list position is looked up first.
                int currIndex = this.OverlayLabels.Cast<OverlayLabel>().IndexOfFirst(overlaylabel => overlaylabel.OverlayRegion.Category == "expansionIO"
                                                                                        && overlaylabel.OverlayRegion.Index == overlay.Index);
                if (this.ControllerPresenter.OverlayImageProp.GetCurrValue(currIndex) != null && !string.IsNullOrEmpty(catalogName))
                {
                    return;
                }

                ContextMenuStrip overLayLabelConextMenuStrip = overlay.OverLayLabelContextMenuStrip;
                // An open context menu keeps the landing zone up; MouseLeave fires when the menu
                // takes the pointer, and the menu's Closed handler clears the zone later.
                if (overLayLabelConextMenuStrip == null || !overLayLabelConextMenuStrip.Visible)
                {
                    ExpansionIOPresenter.Instance.IsShowLandingZone = false;
                    // Passing true tells ReDrawExpansionIOCap that the slot is emptied for a
                    // landing zone, so it does not reset a selection that points at the slot.
                    this.ReDrawExpansionIOCap(true);
                    if (ExpansionIOPresenter.Instance.IsAutoClosedLandingZone)
                    {
                        // Adding the label's X to the recorded point gives a panel X. The
                        // auto-closed flag, which makes the next cap hover do nothing, is cleared
                        // only when the pointer was last seen past the cap's right edge.
                        if (this.tempPointForLandingZone.X + overlay.Location.X > this.expansionIOCap.Location.X + this.expansionIOCap.Width)
                        {
                            ExpansionIOPresenter.Instance.IsAutoClosedLandingZone = false;
                        }
                    }
                    else
                    {
                        ExpansionIOPresenter.Instance.IsAutoClosedLandingZone = false;
                    }
                    // Clearing the point makes a later leave start from a fresh position.
                    this.tempPointForLandingZone = Point.Empty;
                }
            }

        }

        private void ExpansionIOOverlayLbl_MouseMove(object sender, MouseEventArgs e)
        {
            OverlayLabel targetOverLabel = sender as OverlayLabel;
            // Starts a move drag only with the left button held, a recorded press and the pointer
            // outside the drag threshold.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left
                && expansionIOdragBoxFromMouseDown != Rectangle.Empty
                    && !expansionIOdragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                var selectedCatalogName = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetCurrValue(targetOverLabel.Index);
                // Empty slots have no catalog ID and cannot be dragged.
                if (!string.IsNullOrEmpty(selectedCatalogName))
                {
                    IdentifiedValue selectedCatalogIDValue = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetValueFromString(selectedCatalogName);
                    // The drag data carries the source slot index. DragOver and DragDrop compare
                    // it with the target index and use it to adjust positions.
                    selectedCatalogIDValue.Index = targetOverLabel.Index;

                    this.HighlightExpansionSlots();
                    // DoDragDrop blocks until the drop or cancel, so the slots stay highlighted
                    // for the whole drag and are restored on the next line. Only the Move effect
                    // is offered.
                    targetOverLabel.DoDragDrop(selectedCatalogIDValue, DragDropEffects.Move);
                    this.CancelHighlightExpansionSlots();
                }
            }

            // While a landing zone is shown, the pointer position is tracked for the next
            // MouseLeave.
            if (ExpansionIOPresenter.Instance.IsShowLandingZone)
            {
                this.tempPointForLandingZone = e.Location;
            }
        }

        private void ExpansionIOOverlayLbl_MouseUp(object sender, MouseEventArgs e)
        {
            // Without this reset, moving with the left button held after a new press elsewhere
            // could start a drag from an old rectangle.
            this.expansionIOdragBoxFromMouseDown = Rectangle.Empty;
        }

        private void ExpansionIOOverlayLbl_DragDrop(object sender, DragEventArgs e)
        {
            // The target comes from a hit test at the drop point in panel coordinates rather than
            // from sender, because the label under the pointer may not be the one that raised the
            // event.
            Point clientPoint = this.controllerImagePnl.PointToClient(new Point(e.X, e.Y));
            OverlayLabel targetOverlaybel = this.controllerImagePnl.GetChildAtPoint(clientPoint) as OverlayLabel;
            if (targetOverlaybel == null)
            {
                return;
            }
            int changedIndex = targetOverlaybel.Index;

            // The two drop kinds are told apart by effect and data type: a Move carrying
            // IdentifiedValue is a slot-to-slot move, and a Copy carrying a TreeNode is a new
            // module from the catalog tree.
            if ((e.Effect == DragDropEffects.Move) && (e.Data.GetDataPresent(typeof(IdentifiedValue))))
            {
                this.HandleMoveExpansionModule(e, targetOverlaybel, changedIndex);
            }
            else if ((e.Effect == DragDropEffects.Copy) && (e.Data.GetDataPresent(typeof(TreeNode))))
            {
                this.HandleAddOrReplaceExpansionModule(e, targetOverlaybel);
            }
        }

        private void HandleAddOrReplaceExpansionModule(DragEventArgs e, OverlayLabel targetOverlaybel)
        {
            // The catalog module is read from the tree node's Tag; DragOver only accepts a Copy
            // when this chain yields an expansion module.
            IIOModule selectedCatalog = ((e.Data.GetData(typeof(TreeNode)) as TreeNode).Tag as IDeviceCatalogItem).CatalogItemData as IIOModule;
            IdentifiedValue selectedCatalogIDValue = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetValueFromString(selectedCatalog.CatalogName);
            selectedCatalogIDValue.Index = targetOverlaybel.Index;
            // The configuration data uses a 1-based slot number, so the label at index 0 becomes
            // slot 1.
            IDictionary<string, object> expansionIOConfigData = ExpansionIOPresenter.Instance.FormatExpasnionIOConfigData(selectedCatalog, (uint)(targetOverlaybel.Index+1));

            if (targetOverlaybel.OverlayRegion.Category == "expansionIO")
            {
                string oldCatalogName = string.Empty;
                // IsExpansionIOReplace reports whether the target slot is occupied and gives back
                // the old catalog name by ref; an occupied slot needs the user's confirmation.
                if (ExpansionIOPresenter.Instance.IsExpansionIOReplace(targetOverlaybel.Index, ref oldCatalogName))
                {
                    //ConfirmReplaceMessage
                    var shouldReplace = MessageBox.Show(PresentationAndUIRes.ExpansionIOConfirmReplaceModuleMessage,
                                                        PresentationAndUIRes.ExpansionIOMessageCaption,
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (shouldReplace == DialogResult.Yes)
                    {
                        ExpansionIOPresenter.Instance.AddOrReplaceExpansionIO(selectedCatalogIDValue, targetOverlaybel, expansionIOConfigData, false);
                    }
                    else
                    {
                        // DragOver cleared the target's image as a placeholder, so declining
                        // restores the image the presenter still holds for that slot.
                        Image previousImage = ExpansionIOPresenter.Instance.ExpansionIOImageProp.GetCurrValue(targetOverlaybel.Index);
                        targetOverlaybel.Image = previousImage;
                    }
                }
                else
                {
                    ExpansionIOPresenter.Instance.AddOrReplaceExpansionIO(selectedCatalogIDValue, targetOverlaybel, expansionIOConfigData, false);
                }
            }
            else if (targetOverlaybel.OverlayRegion.Category == "expansionIOGap")
            {
                // A gap target inserts the module between slots instead of replacing one.
                ExpansionIOPresenter.Instance.InsertExpansionIO(selectedCatalogIDValue, targetOverlaybel, expansionIOConfigData);
            }
        }

        private void HandleMoveExpansionModule(DragEventArgs e, OverlayLabel targetOverlaybel, int changedIndex)
        {
            // Source value as written by MouseMove, with Index holding the original slot.
            IdentifiedValue preSelectedCatalogIDValue = (IdentifiedValue)e.Data.GetData(typeof(IdentifiedValue));
            // A second identified value for the same catalog ID; its Index is the target slot, so
            // the presenter gets both the source and the target.
            IdentifiedValue selectedCatalogIDValue = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetValueFromString(preSelectedCatalogIDValue.Value.ToString());
            selectedCatalogIDValue.Index = targetOverlaybel.Index;
            if (targetOverlaybel.OverlayRegion.Category == "expansionIO")
            {
                string oldCatalogName = string.Empty;
                if (ExpansionIOPresenter.Instance.IsExpansionIOReplace(targetOverlaybel.Index, ref oldCatalogName))
                {
                    //ConfirmReplaceMessage
                    var shouldReplace = MessageBox.Show(string.Format(PresentationAndUIRes.ExpansionIOConfirmReplaceModuleMessage, oldCatalogName),
                                                        PresentationAndUIRes.ExpansionIOMessageCaption,
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (shouldReplace == DialogResult.Yes)
                    {
                        // Moves the module from its source slot onto the confirmed occupied
                        // target.
                        ExpansionIOPresenter.Instance.MoveExpansionIO(preSelectedCatalogIDValue, selectedCatalogIDValue, targetOverlaybel);
                    }
                    else
                    {
                        Image previousImage = ExpansionIOPresenter.Instance.ExpansionIOImageProp.GetCurrValue(targetOverlaybel.Index);
                        targetOverlaybel.Image = previousImage;
                    }
                }
                else
                {
                    ExpansionIOPresenter.Instance.MoveExpansionIO(preSelectedCatalogIDValue, selectedCatalogIDValue, targetOverlaybel);
                }
            }
            else if (targetOverlaybel.OverlayRegion.Category == "expansionIOGap")
            {
                // Removing the source shifts every later slot left by one, so a gap after the
                // source needs an index one lower. Example: source slot 1 dropped on gap 3 inserts
                // at 2.
                if (preSelectedCatalogIDValue.Index < selectedCatalogIDValue.Index)
                {
                    selectedCatalogIDValue.Index--;
                    changedIndex--;
                }
                ExpansionIOPresenter.Instance.InsertExpansionIO(preSelectedCatalogIDValue, selectedCatalogIDValue, targetOverlaybel);
            }
        }

        private void PluginOverlayLbl_DragDrop(object sender, DragEventArgs e)
        {
            Point clientPoint = this.controllerImagePnl.PointToClient(new Point(e.X, e.Y));
            OverlayLabel targetOverlaybel = this.controllerImagePnl.GetChildAtPoint(clientPoint) as OverlayLabel;
            if (targetOverlaybel == null)
            {
                return;
            }

            // Plug-in slots accept only catalog tree copies; moves between plug-in slots are not
            // handled here.
            if ((e.Effect == DragDropEffects.Copy) && (e.Data.GetDataPresent(typeof(TreeNode))))
            {
                IIOModule selectedCatalog = ((e.Data.GetData(typeof(TreeNode)) as TreeNode).Tag as IDeviceCatalogItem).CatalogItemData as IIOModule;
                // An occupied slot goes through the confirmed replace path, and an empty one is
                // filled directly.
                if (UPConfigPresenter.Instance.IsNotEmptySlot(targetOverlaybel.Index))
                {
                    this.ReplaceUPModule(selectedCatalog, targetOverlaybel);
                }
                else
                {
                    this.AddUPModule(selectedCatalog, targetOverlaybel);
                }
            }
        }

        /// <summary>
        /// Hands the module and slot index to the plug-in presenter; no confirmation is needed for
        /// an empty slot.
        /// </summary>
        private void AddUPModule(IIOModule iomodule, OverlayLabel targetOverlaybel)
        {
            UPConfigPresenter.Instance.ChangeUPModuleByIOModule(iomodule, targetOverlaybel.Index);
        }

        private void ReplaceUPModule(IIOModule iomodule, OverlayLabel targetOverlaybel)
        {
            // The dialog controls only whether the change is made; the image is reset below in
            // both cases.
            if (MessageBox.Show(PresentationAndUIRes.PlugInConfirmReplaceModuleMessage,
                                PresentationAndUIRes.ConnectedComponentsCaption,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                this.ChangeUPModuleWithHscCheck(iomodule, targetOverlaybel.Index);
            }

            // DragOver cleared the image, so it is reloaded from the presenter. After Yes this
            // shows whatever the presenter now holds; after No or a cancelled check it restores
            // the old module.
            Image previousImage = UPConfigPresenter.Instance.PluginImageProp.GetCurrValue(targetOverlaybel.Index);
            targetOverlaybel.Image = previousImage;
        }

        private void ChangeUPModuleWithHscCheck(IIOModule iomodule, int slot)
        {
            string errorMessage = string.Empty;
            // When ExistFBAxisNode reports true for the slot, it fills errorMessage, and the user
            // can go on with OK or stop with Cancel before the module changes.
            if (UPConfigPresenterExtensions.ExistFBAxisNode(slot, ref errorMessage))
            {
                if (CCWMessageBox.Show(errorMessage, PresentationAndUIRes.ConnectedComponentsCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    return;
                }
            }

            UPConfigPresenter.Instance.ChangeUPModuleByIOModule(iomodule, slot);
        }

        private void ExpansionIOOverlayLbl_DragOver(object sender, DragEventArgs e)
        {
            Point clientPoint = this.controllerImagePnl.PointToClient(new Point(e.X, e.Y));
            OverlayLabel targetOverLay = this.controllerImagePnl.GetChildAtPoint(clientPoint) as OverlayLabel;
            // Every drag starts as rejected, so each early return below leaves the drop refused.
            e.Effect = DragDropEffects.None;
            e.Effect = DragDropEffects.None;
            // Only expansion slots and gaps can take a drop through this handler.
            if (targetOverLay == null || (targetOverLay.OverlayRegion.Category != "expansionIO"
                && targetOverLay.OverlayRegion.Category != "expansionIOGap"))
            {
                return;
            }
            // No changes while the controller presenter reports online or the IsInRmd query
            // returns true.
            if (ControllerPresenter.Instance.IsOnlineProp.GetCurrValue() || RmdFacade.GetRmdStatusQuerier().IsInRmd())
                return;
            // Internal slot drags offer exactly Move, so an exact match is required. Catalog drags
            // only need the Copy bit together with a TreeNode.
            if (e.AllowedEffect == DragDropEffects.Move
                && e.Data.GetDataPresent(typeof(IdentifiedValue)))
            {
                this.HandleExpansionDragOverForMoveAction(e, targetOverLay, clientPoint);
            }
            else if (((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                && e.Data.GetDataPresent(typeof(TreeNode)))
            {
                this.HandleExpansionDragOverForCopyAction(e, targetOverLay, clientPoint);
            }
        }

        private void HandleExpansionDragOverForCopyAction(DragEventArgs e, OverlayLabel targetOverLay, Point clientPoint)
        {
            // Keeps the drop rejected when the tree node's Tag is not a catalog item or its data
            // is not an I/O module.
            IDeviceCatalogItem device = (e.Data.GetData(typeof(TreeNode)) as TreeNode).Tag as IDeviceCatalogItem;
            if (device != null)
            {
                IIOModule module = device.CatalogItemData as IIOModule;
                // Only modules whose Category flags include expansion are shown over slots; others
                // leave the effect at None without changing the display.
                if (module != null && ((module.Category & Categories.expansion) != 0))
                {
                    HandleContolsDisplayedForExpansionIODragOver(targetOverLay, clientPoint);
                    // Clears the image as a drop placeholder; DragLeave or the drop handlers put
                    // it back.
                    targetOverLay.Image = null;
                    // The display was updated before this check, so the user still sees the target
                    // even when the module is refused.
                    if (!CheckDragableExpansionModule(module))
                    {
                        return;
                    }

                    if (targetOverLay.OverlayRegion.Category == "expansionIOGap")
                    {
                        // Gap targets ask the presenter whether an insert at this index is
                        // allowed. The first argument false marks a new module rather than a move.
                        if (ExpansionIOPresenter.Instance.AllowInsertExpansionIO(false, null, targetOverLay.Index, module))
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                    }
                    else
                    {
                        string warningInfo;
                        // Slot targets pass the module's identity fields for the add-or-replace
                        // check; the returned warning text is not used during DragOver.
                        if (ExpansionIOPresenter.Instance.AllowAddOrReplaceExpansionIO(false
                            , module.VendorID, module.ProductType, module.ProductCode, module.ModuleRevision, targetOverLay.Index, null, out warningInfo))
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rejects null modules, a second power supply module, and generic modules when the
        /// controller is a simulator. Anything else is allowed here.
        /// </summary>
        private bool CheckDragableExpansionModule(IIOModule module)
        {
            if (module == null)
                return false;

            if (ExpansionIOUtility.IsExpansionPowerSupply(module.ProductType))
            {
                if (ExpansionIOPresenter.Instance.HasPowerSupply())
                {
                    return false;
                }
            }

            if (DeviceInfo.Instance.Controller.IsSimulator())
            {
                if (module is IGenericIOModule)
                {
                    return false;
                }
            }
            return true;
        }

        private void HandleExpansionDragOverForMoveAction(DragEventArgs e, OverlayLabel targetOverLay, Point clientPoint)
        {
            IdentifiedValue selectedCatalogIDValue = (IdentifiedValue)e.Data.GetData(typeof(IdentifiedValue));
            // Hovering the source slot does nothing, so the effect stays None and dropping a
            // module on itself is refused.
            if (selectedCatalogIDValue.Index != targetOverLay.Index)
            {
                HandleContolsDisplayedForExpansionIODragOver(targetOverLay, clientPoint);
                targetOverLay.Image = null;

                if (targetOverLay.OverlayRegion.Category == "expansionIOGap")
                {
                    int sourceIndex = selectedCatalogIDValue.Index;
                    int targetIndex = targetOverLay.Index;
                    // Uses the same shift as HandleMoveExpansionModule. Example: dragging slot 0
                    // over gap 2 checks an insert at 1.
                    if (sourceIndex < targetIndex)
                    {
                        targetIndex--;
                    }

                    if (ExpansionIOPresenter.Instance.AllowInsertExpansionIO(true, sourceIndex, targetIndex, null))
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                }
                else
                {
                    string warningInfo;
                    // Move checks pass null identity fields and give the source index, so the
                    // presenter checks the module already held in that slot.
                    if (ExpansionIOPresenter.Instance.AllowAddOrReplaceExpansionIO(true
                        , null, null, null, null, targetOverLay.Index, selectedCatalogIDValue.Index, out warningInfo))
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                }
            }

        }

        private void PluginOverlayLbl_DragOver(object sender, DragEventArgs e)
        {
            Point clientPoint = this.controllerImagePnl.PointToClient(new Point(e.X, e.Y));
            OverlayLabel targetOverLay = this.controllerImagePnl.GetChildAtPoint(clientPoint) as OverlayLabel;
            // Rejected by default, as in the expansion handler.
            e.Effect = DragDropEffects.None;
            if (targetOverLay == null || (targetOverLay.OverlayRegion.Category != "plugin"))
            {
                return;
            }
            if (ControllerPresenter.Instance.IsOnlineProp.GetCurrValue() || RmdFacade.GetRmdStatusQuerier().IsInRmd())
                return;
            // Skips drags that offer exactly Move with an IdentifiedValue, which are expansion
            // slot moves; only catalog tree copies go on.
            if ((e.AllowedEffect != DragDropEffects.Move)
                || !e.Data.GetDataPresent(typeof(IdentifiedValue)))
            {
                if (((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                    && e.Data.GetDataPresent(typeof(TreeNode)))
                {
                    HandlePlugInDragOverForCopyAction(e, targetOverLay, clientPoint);
                }
            }
        }

        private void HandlePlugInDragOverForCopyAction(DragEventArgs e, OverlayLabel targetOverLay, Point clientPoint)
        {
            IDeviceCatalogItem device = (e.Data.GetData(typeof(TreeNode)) as TreeNode).Tag as IDeviceCatalogItem;
            // A tree node that is not a catalog item keeps the drop rejected.
            if (device == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            IIOModule module = device.CatalogItemData as IIOModule;
            // Only modules whose Category flags include UPM are accepted.
            if (module == null || ((module.Category & Categories.UPM) == 0))
            {
                return;
            }

            HandleContolsDisplayedForPluginDragOver(targetOverLay, clientPoint);
            targetOverLay.Image = null;
            // Repeats the online check made by the caller; when online the label stays shown with
            // no image and the drop stays rejected.
            if (ControllerPresenter.Instance.IsOnlineProp.GetCurrValue())
                return;
            string warningInfo;
            if (UPConfigPresenter.Instance.AllowAddOrReplacePlugin(false, module, targetOverLay.Index, null, out warningInfo))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void ExpansionIOOverlayLbl_DragLeave(object sender, EventArgs e)
        {
            OverlayLabel targetOverLay = sender as OverlayLabel;
            // Acts only on labels that DragOver left shown with no image; labels already restored
            // or hidden are left alone.
            if (targetOverLay != null && targetOverLay.Image == null && !targetOverLay.IsHidden)
            {
                if (targetOverLay.OverlayRegion.Category == "expansionIO")
                {
                    int currIndex = this.OverlayLabels.Cast<OverlayLabel>().IndexOfFirst(overlaylabel => overlaylabel.OverlayRegion.Category == "expansionIO"
                                                                                                     && overlaylabel.OverlayRegion.Index == targetOverLay.Index);
                    // Looks up the overlay image by list position, as in
                    // ModuleOverlayLbl_MouseLeave. A slot with no image is hidden again.
                    Image expansionImage = ControllerPresenter.OverlayImageProp.GetCurrValue(currIndex);
                    if (expansionImage != null)
                    {
                        targetOverLay.Image = expansionImage;
                    }
                    else
                    {
                        targetOverLay.IsHidden = true;
                    }
                }
                else if (targetOverLay.OverlayRegion.Category == "expansionIOGap")
                {
                    // Leaving a gap removes the brackets and hides the gap itself, since gaps are
                    // only visible during a drag.
                    this.topExpansionIOGapComponent.Visible = false;
                    this.endExpansionIOGapComponent.Visible = false;
                    targetOverLay.IsHidden = true;
                    targetOverLay.Visible = false;
                }

                // Clears any text left on the label during the drag.
                targetOverLay.Text = null;
            }
 
        }

        private void PluginOverlayLbl_DragLeave(object sender, EventArgs e)
        {
            OverlayLabel targetOverLay = sender as OverlayLabel;
            if (targetOverLay != null && targetOverLay.Image == null && !targetOverLay.IsHidden)
            {
                if (targetOverLay.OverlayRegion.Category == "plugin")
                {
                    // Restores the plug-in label from the controller overlay image at its list
                    // position, or hides it when there is none.
                    int currIndex = this.OverlayLabels.Cast<OverlayLabel>().IndexOfFirst(overlaylabel => overlaylabel.OverlayRegion.Category == "plugin"
                                                                                                     && overlaylabel.OverlayRegion.Index == targetOverLay.Index);
                    Image pluginImage = ControllerPresenter.OverlayImageProp.GetCurrValue(currIndex);
                    if (pluginImage != null)
                    {
                        targetOverLay.Image = pluginImage;
                    }
                    else
                    {
                        targetOverLay.IsHidden = true;
                    }
                }
                targetOverLay.Text = null;
            }
        }

        private void ExpansionIOSliding(object sender, ExpansionIOChangedEventArgs e)
        {
            // The value carries only the slot index and property descriptor; no catalog ID is set.
            IdentifiedValue selectedCatalogIDValue = new IdentifiedValue();
            selectedCatalogIDValue.Index = e.Index;
            selectedCatalogIDValue.PropDesc = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp;
            
            // Nothing happens unless the presenter reports that slots have to slide. Declining the
            // dialog leaves the configuration and selection as they are.
            if (ExpansionIOPresenter.Instance.IsSlidingExpansionIO())
            {
                if (MessageBox.Show(PresentationAndUIRes.ExpansionIOConfirmSlideMessage,
                                    PresentationAndUIRes.ExpansionIOMessageCaption,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    ExpansionIOPresenter.Instance.SlidingExpansionIO(selectedCatalogIDValue, sender);
                    // After a slide the selection falls back to the general expansion I/O feature,
                    // since the slot numbering has changed.
                    this.SelectionPresenter.ChangeValue<string>(this.SelectionPresenter.FeatureSelectionProp, "ExpansionIO", this);
                }
            }
        }

        private void ExpansionIODeleting(object sender, ExpansionIOChangedEventArgs e)
        {
            // Deletion runs without a confirmation dialog here. The selection then returns to the
            // general expansion feature, because the deleted slot can no longer be selected.
            IdentifiedValue selectedCatalogIDValue = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetValueFromString(e.CatalogID);
            selectedCatalogIDValue.Index = e.Index;
            ExpansionIOPresenter.Instance.DeleteExpansionIO(selectedCatalogIDValue, sender);             
            this.SelectionPresenter.ChangeValue<string>(this.SelectionPresenter.FeatureSelectionProp, "ExpansionIO", this);
        }

        private void ExpansionIONotAllowAddOrReplace(object sender, ExpansionIOChangedEventArgs e)
        {
            string message = e.ErrorMessage;
            if (string.IsNullOrWhiteSpace(message))
            {
                // The fallback message shows a 1-based slot, so index 2 is reported as slot 3.
                message = string.Format(PresentationAndUIRes.ExpansionIONotSupportInSlotMessage, e.CatalogID, e.Index + 1);
            }

            MessageBox.Show(message, PresentationAndUIRes.ExpansionIOMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void ModuleBeginDrag(object sender, ModuleDragAndDropEventArgs e)
        {
            // The event may come from another thread, so Invoke runs the highlight on the UI
            // thread and waits for it. Expansion takes priority when both flags are set.
            if (e.IsExpansion)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() =>
                    {
                        this.HighlightExpansionSlots();
                    }));
                }
                else
                {
                    this.HighlightExpansionSlots();
                }
            }
            else if (e.IsUP)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() =>
                    {
                        this.HighlightPluginSlots();
                    }));
                }
                else
                {
                    this.HighlightPluginSlots();
                }
            }
        }

        private void ModuleEndDrag(object sender, ModuleDragAndDropEventArgs e)
        {
            // Mirrors ModuleBeginDrag and removes whichever highlight it added.
            if (e.IsExpansion)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() =>
                    {
                        this.CancelHighlightExpansionSlots();
                    }));
                }
                else
                {
                    this.CancelHighlightExpansionSlots();
                }
            }
            else if (e.IsUP)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() =>
                    {
                        this.CancelHighlightPluginSlots();
                    }));
                }
                else
                {
                    this.CancelHighlightPluginSlots();
                }
            }
        }

        private void HighlightExpansionSlots()
        {
            // The query is deferred, so each Last() below runs it again over the current labels.
            var expansionOverLabels = this.OverlayLabels.Cast<OverlayLabel>()
                                                        .Where(o => o.OverlayRegion.Category == "expansionIO")
                                                        .OrderBy(o => o.Index);
            //adjust the expansionIOCap location
            if (this.expansionIOCap != null && expansionOverLabels.Any())
            {
                // During a drag, the cap moves past the highest slot and goes behind the labels so
                // it does not cover empty slots that are drop targets.
                this.expansionIOCap.Location = new Point(expansionOverLabels.Last().Location.X + expansionOverLabels.Last().Width
                                                            , expansionOverLabels.Last().Location.Y);
                this.expansionIOCap.SendToBack();
            }

            // Every expansion slot, occupied or empty, gets the blue drop border.
            foreach (OverlayLabel overLabel in expansionOverLabels)
            {
                overLabel.BorderColor = this.overLayLabelBorderColor;
                overLabel.BorderThickness = OverLayLabelBorderThickness;
                overLabel.IsDrawBorder = true;
            }
        }

        private void HighlightPluginSlots()
        {
            IEnumerable<OverlayLabel> pluginOverLabels = this.OverlayLabels.Cast<OverlayLabel>()
                                                        .Where(o => o.OverlayRegion.Category == "plugin")
                                                        .OrderBy(o => o.Index);

            // Plug-in slots get the same blue border, and the cap is left where it is.
            foreach (OverlayLabel overLabel in pluginOverLabels)
            {
                overLabel.BorderColor = this.overLayLabelBorderColor;
                overLabel.BorderThickness = OverLayLabelBorderThickness;
                overLabel.IsDrawBorder = true;
            }
        }

        private void CancelHighlightExpansionSlots()
        {
            var expansionOverLabels = this.OverlayLabels.Cast<OverlayLabel>()
                                                        .Where(o => o.OverlayRegion.Category == "expansionIO")
                                                        .OrderBy(o=>o.Index);

            // UpdateOverlayUI puts back each slot's validation state, so a red invalid border
            // returns instead of simply losing the highlight.
            foreach (OverlayLabel overLabel in expansionOverLabels)
            {
                UpdateOverlayUI(overLabel);
            }

            // Puts the cap back after the last occupied slot, since highlighting moved it past
            // every slot.
            this.ReDrawExpansionIOCap(false);
        }

        private void CancelHighlightPluginSlots()
        {
            IEnumerable<OverlayLabel> pluginOverLabels = this.OverlayLabels.Cast<OverlayLabel>()
                                                        .Where(o => o.OverlayRegion.Category == "plugin")
                                                        .OrderBy(o => o.Index);
            foreach (OverlayLabel overLabel in pluginOverLabels)
            {
                // Plug-in slots have no validation borders, so the border is simply switched off.
                overLabel.IsDrawBorder = false;
            }
        }

        private void ConnectedController_IsOnlineChanged(object sender, EventArgs e)
        {
            // Acts only on a change to offline; other notifications leave the port-state labels as
            // they are.
            if (ConnectedController.Instance.LastOnlineStatus != ConnectedController.Instance.IsOnline &&
                !ConnectedController.Instance.IsOnline)
            {
                this.HideDisabledImage();
            }
        }

        #endregion

        #region protected <Overrides>

        protected override IEnumerable<PresenterBase> GetPresenters()
        {
            // Adds the controller and selection presenter singletons to the base list; the private
            // properties look them up by type.
            List<PresenterBase> presenterBaseList = base.GetPresenters().ToList();
            presenterBaseList.Add(ControllerPresenter.Instance);
            presenterBaseList.Add(SelectionPresenter.Instance);
            return presenterBaseList;
        }

        protected override void UpdatePresenterInfo()
        {
            // The base update runs first; everything below rebuilds the overlay labels from the
            // current presenter values.
            base.UpdatePresenterInfo();

            if (this.ControllerPresenter != null)
            {
                // Binds the two value-label managers to the catalog ID and user description
                // properties, so those labels show the current values.
                this.productFamilyMgr.PropDesc = this.ControllerPresenter.CatalogIDProp;
                this.userDescriptionMgr.PropDesc = this.ControllerPresenter.UserDescriptionProp;
                Image rawControllerImage = this.ControllerPresenter.ControllerImageProp.GetCurrValue();
                if (rawControllerImage != null)
                {
                    this.controllerImagePnl.BackgroundImage = rawControllerImage;
                    Size controllerImageSize;
                    // Same size rule as controllerImagePnl_Resize: the controller image plus the
                    // width of every slot and the cap.
                    if (ExpansionIOPresenter.Instance != null && ExpansionIOPresenter.Instance.IsSupport)
                    {
                        int moduleWidth = ExpansionIOPresenter.Instance.GetEmptyImage().Width * ExpansionIOPresenter.Instance.NumSlotsProp.GetCurrValue() +
                                          ExpansionIOPresenter.Instance.GetCapImage().Width;
                        controllerImageSize = new Size(rawControllerImage.Size.Width + moduleWidth, rawControllerImage.Height);
                    }
                    else
                    {
                        controllerImageSize = rawControllerImage.Size;
                    }
                    this.controllerImagePnl.Size = controllerImageSize;
                }
            }

            // Removes and disposes every overlay label and picture box in the panel, including the
            // old cap. The cap field is cleared next, so AddExpansionIOCapComponent creates a new
            // one.
            Utilities.WinForms.Controls.RemoveAndDisposeAll<OverlayLabel>(this.controllerImagePnl);
            Utilities.WinForms.Controls.RemoveAndDisposeAll<PictureBox>(this.controllerImagePnl);

            if (this.expansionIOCap != null)
            {
                this.expansionIOCap.MouseHover -= this.ExpansionIOCapPic_MouseHover;
            }
            this.expansionIOCap = null;

            // The brackets are children of this control rather than the panel, so they are removed
            // and disposed separately.
            if (this.topExpansionIOGapComponent != null)
            {
                this.Controls.Remove(this.topExpansionIOGapComponent);
                this.topExpansionIOGapComponent.Dispose();
                this.topExpansionIOGapComponent = null;
            }

            if (this.endExpansionIOGapComponent != null)
            {
                this.Controls.Remove(this.endExpansionIOGapComponent);
                this.endExpansionIOGapComponent.Dispose();
                this.endExpansionIOGapComponent = null;
            }

            // The list is cleared and refilled, so positions keep matching region indexes.
            this.OverlayLabels.Clear();

            // MaxIndex is the highest valid index, so the bound is inclusive; a MaxIndex of -1
            // creates no labels.
            for (int index = 0; index <= this.ControllerPresenter.OverlayRegionProp.MaxIndex; index++)
            {
                OverlayRegion overlayRegion = this.ControllerPresenter.OverlayRegionProp.GetCurrValue(index);
                Image overlayImage = this.ControllerPresenter.OverlayImageProp.GetCurrValue(index);

                // A label is hidden when it has no image and clickable only when its region has a
                // name. Drops are allowed only on expansion slots, gaps and plug-in slots.
                OverlayLabel overLayLabel = new OverlayLabel(this.controllerImagePnl, overlayRegion)
                    {
                        Image = overlayImage,
                        IsHidden = overlayImage == null,
                        SelectWhenClicked = !string.IsNullOrEmpty(overlayRegion.Name),
                        BackColor = this.overLayLabelBackColor,
                        HelpTopic = string.Empty,
                        AllowDrop = overlayRegion.Category == "expansionIO" || overlayRegion.Category == "expansionIOGap" || overlayRegion.Category == "plugin"
                    };
                // Each helper checks the category itself and removes its handlers before adding
                // them, so calling all three on every label adds no duplicates.
                AddModuleEventHandler(overLayLabel);
                AddExpansionIOEventHandler(overLayLabel);
                AddPluginEventHandler(overLayLabel);
                
                if (!string.IsNullOrEmpty(overlayRegion.Name))
                {
                    overLayLabel.MouseClick += new MouseEventHandler(this.OverlayLabel_MouseClick);
                }

                // Port-state labels get the double-click shortcut, and their visibility and
                // tooltip are set from their first image.
                if (overLayLabel.OverlayRegion.Category == OverlayCategoryEthernetState)
                {
                    overLayLabel.MouseDoubleClick += new MouseEventHandler(this.OverlayLabel_MouseDoubleClick);
                    this.DealwithEthernetPortImage(overLayLabel, overLayLabel.Image);
                }
                else if (overLayLabel.OverlayRegion.Category == OverlayCategoryUSBState)
                {
                    overLayLabel.MouseDoubleClick += new MouseEventHandler(this.OverlayLabel_MouseDoubleClick);
                    this.DealwithUSBPortImage(overLayLabel, overLayLabel.Image);
                }
                this.OverlayLabels.Add(overLayLabel);
            }

            // The cap and brackets are created after the labels. The presenter events are
            // subscribed again, removing any earlier subscription first.
            this.AddExpansionIOCapComponent();
            this.AddExpansionIOGapComponent();
            this.AddExpansionIODeletedHandler();
            this.AddNotAllowAddedHandler();
            this.AddDragAndDrapHandler();
            string currSelection = string.Empty;
            // Expansion selections may carry a suffix after the first dot; for example
            // "ExpansionIO2.Config" is reduced to "ExpansionIO2" before matching label names.
            if (this.SelectionPresenter.FeatureSelectionProp.GetCurrValue().StartsWith("ExpansionIO") 
                && this.SelectionPresenter.FeatureSelectionProp.GetCurrValue().Contains("."))
            {
                currSelection = this.SelectionPresenter.FeatureSelectionProp.GetCurrValue().Substring(0, this.SelectionPresenter.FeatureSelectionProp.GetCurrValue().IndexOf("."));
            }
            else
            {
                currSelection = this.SelectionPresenter.FeatureSelectionProp.GetCurrValue();
            }
            // Applies the stored selection to the new labels, since freshly created labels start
            // unselected.
            this.UpdateSelection(currSelection, null);

            // Posted to run after layout finishes; the geometry pass runs first so the later cap
            // redraw sees the final slot locations.
            this.BeginInvoke(new Action(() =>
            {
                this.ReCalculateExpasnionIOOverlaySizeLocation();
            }));

            this.BeginInvoke(new Action(() =>
            {
                this.ReDrawExpansionIOCap(false);
            }));
        }

        private void DealwithUSBPortImage(OverlayLabel overlayLbl, Image image)
        {
            // USBPortStatusTooltip is used only for USB state labels, so RemoveAll clears that
            // label's old tooltip before a new one is set.
            overlayLbl.BackColor = System.Drawing.Color.Transparent;
            this.USBPortStatusTooltip.RemoveAll();
            // The label is shown and brought to the front only when there is an image; a null
            // image hides it.
            if (image != null)
            {
                this.USBPortStatusTooltip.SetToolTip(overlayLbl, PresentationAndUIRes.PortDisabledTooltipCaption);
                overlayLbl.Show();
                overlayLbl.BringToFront();
            }
            else
            {
                overlayLbl.Hide();
            }
        }

        private void DealwithEthernetPortImage(OverlayLabel overlayLbl, Image image)
        {
            // ACDTooltip is used only by Ethernet state labels, so clearing it affects no other
            // label.
            overlayLbl.BackColor = System.Drawing.Color.Transparent;
            this.ACDTooltip.RemoveAll();
            if (image != null)
            {
                // The tooltip text depends on the image tag. An image with any other tag is shown
                // with no tooltip.
                if (image.Tag.ToString() == EthernetPortDisabledImageTag)
                {
                    this.ACDTooltip.SetToolTip(overlayLbl, PresentationAndUIRes.PortDisabledTooltipCaption);
                }
                else if (image.Tag.ToString() == ACDErrorImageTag)
                {
                    this.ACDTooltip.SetToolTip(overlayLbl, PresentationAndUIRes.TCPIPConfigChangeIPCaption);
                }
                overlayLbl.Show();
                overlayLbl.BringToFront();
            }
            else
            {
                overlayLbl.Hide();
            }
        }

        protected override void HandleValueChanged(PresenterBase presenter, ValueChangedEventArgs e)
        {
            // Overlay image changes index straight into OverlayLabels, which relies on list
            // position matching region index.
            if (e.NewValue.PropDesc == this.ControllerPresenter.OverlayImageProp)
            {
                OverlayLabel overLayLabel = this.OverlayLabels[e.NewValue.Index];
                // Labels outside the expansion categories are updated on their own.
                if (overLayLabel.OverlayRegion.Category != "expansionIO" && overLayLabel.OverlayRegion.Category != "expansionIOGap")
                {
                    overLayLabel.Image = (Image)e.NewValue.Value;
                    overLayLabel.IsHidden = (Image)e.NewValue.Value == null;

                    if (overLayLabel.OverlayRegion.Category == OverlayCategoryEthernetState)
                    {
                        this.DealwithEthernetPortImage(overLayLabel, overLayLabel.Image);
                    }
                    else if (overLayLabel.OverlayRegion.Category == OverlayCategoryUSBState)
                    {
                        this.DealwithUSBPortImage(overLayLabel, overLayLabel.Image);
                    }
                }
                else
                {
                    // Any expansion slot or gap change refreshes the whole expansion area, since
                    // inserts, moves and deletes can shift every slot.
                    for (int index = 0; index < this.OverlayLabels.Count; index++)
                    {
                        var item = this.OverlayLabels[index];
                        // A visible gap is a leftover drag indicator, so it and both brackets are
                        // hidden.
                        if (item.OverlayRegion.Category == "expansionIOGap" && item.Visible)
                        {
                            item.Visible = false;
                            item.IsHidden = true;
                            item.Text = null;

                            this.topExpansionIOGapComponent.Visible = false;
                            this.endExpansionIOGapComponent.Visible = false;
                            continue;
                        }
                        if (item.OverlayRegion.Category == "expansionIO")
                        {
                            // Here the loop index is also the list position, so the image matches
                            // this label.
                            Image expansionImage = ControllerPresenter.OverlayImageProp.GetCurrValue(index);
                            item.Image = expansionImage;
                            item.IsHidden = expansionImage == null;
                            item.Text = null;
                            this.UpdateOverlayUI(item);
                        }
                    }

                    // After the images are in place, revalidation, geometry and cap position run
                    // in that order, because the geometry uses the slot images and the cap uses
                    // the geometry.
                    this.UpdateUIByValidation();
                    this.ReCalculateExpasnionIOOverlaySizeLocation();
                    this.ReDrawExpansionIOCap(false);
                    return;
                }
            }
            else if (e.NewValue.PropDesc == this.SelectionPresenter.FeatureSelectionProp)
            {
                string selection = (string)e.NewValue.Value;
                // The dot suffix is removed as in UpdatePresenterInfo, so "ExpansionIO3.x" selects
                // the label named "ExpansionIO3".
                if (selection.Contains("."))
                {
                    selection = selection.Substring(0, selection.IndexOf("."));
                }
                this.UpdateSelection(selection, e.Initiator);
            }
            else
            {
                base.HandleValueChanged(presenter, e);
            }
        }

        private void UpdateSelection(string selection, object initiator)
        {
            // Every label gets its IsSelected value again, so selecting one label deselects the
            // previous one.
            foreach (OverlayLabel overlayLabel in this.OverlayLabels)
            {
                overlayLabel.IsSelected = this.IsOverlayLabelSelected(overlayLabel, selection);
            }
        }

        private bool IsOverlayLabelSelected(OverlayLabel label, string selection)
        {
            // Labels without a name, and blank selections, never match.
            if (string.IsNullOrEmpty(label.OverlayRegion.Name) || string.IsNullOrWhiteSpace(selection))
            {
                return false;
            }
            // Labels that cannot be clicked, such as empty expansion slots, are never shown as
            // selected.
            if (!label.SelectWhenClicked)
            {
                return false;
            }
            // The match ignores case, so "ethernet" selects a region named "Ethernet".
            return label.OverlayRegion.Name.Equals(selection, StringComparison.OrdinalIgnoreCase);
        }

        private void HandleContolsDisplayedForExpansionIODragOver(OverlayLabel targetOverLay, Point clientPoint)
        {
          
            // Gaps get the insertion marker; slots clear any gap display left by an earlier hover.
            if (targetOverLay.OverlayRegion.Category == "expansionIOGap")
            {
                HandleExpansionIODragOverOnIOGap(targetOverLay);
            }
            else
            {
                HandleExpansionIODragOverOnSlot(targetOverLay);
            }
        }

        private void HandleExpansionIODragOverOnIOGap(OverlayLabel targetOverLay)
        {
            // Shows the brackets, then draws only the left and right edges of the gap label, so it
            // looks like a vertical insertion bar.
            if (targetOverLay == null)
            {
                return;
            }
            this.ShowExpansionIOGapTopEndComponent(targetOverLay);
            targetOverLay.Visible = true;
            targetOverLay.IsHidden = false;
            targetOverLay.IsDrawBorder = true;
            targetOverLay.BorderColor = this.overLayLabelBorderColor;
            targetOverLay.BorderThickness = OverLayLabelBorderThickness;
            // Each point array is drawn as its own line: one down the left edge and one down the
            // right edge.
            Point[] left = new Point[]{
                    new Point(0, 0),
                    new Point(0, targetOverLay.Height)
                };
            Point[] right = new Point[]{
                    new Point(targetOverLay.Width, 0),
                    new Point(targetOverLay.Width, targetOverLay.Height)
                };
            List<Point[]> pointList = new List<Point[]>() { left, right };
            targetOverLay.BorderPointsList = pointList;
        }

        private void HandleExpansionIODragOverOnSlot(OverlayLabel targetOverLay)
        {
            // Reveals the slot under the pointer, then hides both brackets and every gap, so a gap
            // marker from an earlier hover does not remain.
            targetOverLay.IsHidden = false;

            this.topExpansionIOGapComponent.Visible = false;
            this.endExpansionIOGapComponent.Visible = false;

            var expansionOverLabels = this.OverlayLabels.Cast<OverlayLabel>()
                                                        .Where(o => o.OverlayRegion.Category == "expansionIOGap")
                                                        .OrderByDescending(o => o.Index);
            foreach (OverlayLabel overLabel in expansionOverLabels)
            {
                overLabel.IsHidden = true;
                overLabel.Visible = false;
            } 
        }

        private void HandleContolsDisplayedForPluginDragOver(OverlayLabel targetOverLay, Point clientPoint)
        {
            // Plug-in slots only need to be revealed; there are no gaps or brackets to manage.
            targetOverLay.IsHidden = false;
        }

        /// <summary>
        /// Lays the expansion slots out to the right of the controller image, slot by slot, and
        /// centres gap i+1 on the right edge of slot i. Gap 0, left of the first slot, is not moved
        /// here. The gap list needs at least one more entry than the slot list.
        /// </summary>
        private void ReCalculateExpasnionIOOverlaySizeLocation()
        {
            IList<OverlayLabel> expansionOverLabels = this.OverlayLabels.Cast<OverlayLabel>()
                                                                        .Where(o => o.OverlayRegion.Category == "expansionIO")
                                                                        .OrderBy(o => o.Index).ToList();
            IList<OverlayLabel> iOGapOverLabels = this.OverlayLabels.Cast<OverlayLabel>()
                                                    .Where(o => o.OverlayRegion.Category == "expansionIOGap")
                                                    .OrderBy(o => o.Index).ToList();

            // Running horizontal position in pixels; it becomes the controller image width at the
            // first slot.
            double left = 0;
            for (int i = 0; i < expansionOverLabels.Count; i++)
            {
                var overLabel = expansionOverLabels[i];
                Image expansionIOImage = overLabel.Image;
                if (expansionIOImage == null)
                {
                    // Empty slots are measured with the empty-slot image, so they still take up a
                    // slot's width.
                    expansionIOImage = ExpansionIOPresenter.Instance.GetEmptyImage();
                }
                var overlayRegion = overLabel.OverlayRegion;
                Image controllerImage = this.ControllerPresenter.ControllerImageProp.GetCurrValue();
                if (i == 0)
                {
                    left = controllerImage.Width;
                }
                // The region's aspect ratio comes from the image actually shown, e.g. 40 / 160 =
                // 0.25.
                overlayRegion.AspectRatio = (double)expansionIOImage.Width / (double)expansionIOImage.Height;
                // Stores the horizontal offset relative to the region's vertical offset. Example:
                // left 293, image height 246, relative offset 0.1 gives 293 / 24.6 = about 11.9.
                overlayRegion.OffsetRectAspectRatio = (double)left / (double)(controllerImage.Height * overlayRegion.RelativeVerticalOffset);

                overLabel.UpdateGeometry();

                OverlayLabel overlayGap = iOGapOverLabels[i + 1];
                // The gap's left edge sits half a gap width before the slot's right edge; this
                // ratio uses the panel height instead of the controller image height.
                overlayGap.OverlayRegion.OffsetRectAspectRatio = (left + overLabel.Width - overlayGap.Width / 2) / (this.controllerImagePnl.Height * overlayRegion.RelativeVerticalOffset);
                overlayGap.UpdateGeometry();

                // Advances by the image width rather than the label width. Example: 40-pixel slots
                // after a 293-pixel controller start at 293, 333, 373.
                left = left + expansionIOImage.Width;
            }
        }

        /// <summary>
        /// Walks the slots from the highest index down and places the cap after the first one that
        /// holds a module. Empty slots are made unclickable, hidden and deselected, and a selection
        /// pointing at an emptied slot falls back to "ExpansionIO" unless isLandingZone is true.
        /// </summary>
        private void ReDrawExpansionIOCap(bool isLandingZone)
        {

            if (this.expansionIOCap != null)
            {
                // With no expansion image entries there are no slots to place the cap against.
                if (ExpansionIOPresenter.Instance.ExpansionIOImageProp.MaxIndex < 0)
                {
                    return;
                }
                var expansionOverLabels = this.OverlayLabels.Cast<OverlayLabel>()
                                                                        .Where(o => o.OverlayRegion.Category == "expansionIO")
                                                                        .OrderByDescending(o => o.Index);
                bool hasSetCapLocation = false;
                foreach (OverlayLabel overLabel in expansionOverLabels)
                {
                    Image moduleImage = ExpansionIOPresenter.Instance.ExpansionIOImageProp.GetCurrValue(overLabel.Index);
                    // Because the walk goes downward, the first slot with a module is the
                    // rightmost occupied one.
                    if (moduleImage != null && !hasSetCapLocation)
                    {
                        this.expansionIOCap.Location = new Point(overLabel.Location.X + moduleImage.Width, this.expansionIOCap.Location.Y);
                        this.expansionIOCap.BringToFront();

                        hasSetCapLocation = true;
                    }

                    if (moduleImage == null)
                    {
                        overLabel.SelectWhenClicked = false;
                        overLabel.IsHidden = true;
                        overLabel.Image = null;

                        string currFeatureSelection = SelectionPresenter.FeatureSelectionProp.GetCurrValue();
                        // Only selections that name a specific slot, such as "ExpansionIO3" or
                        // "ExpansionIO3.x", are checked against the emptied slot.
                        if (currFeatureSelection.StartsWith("ExpansionIO") && currFeatureSelection.Length != "ExpansionIO".Length)
                        {
                            int index = -1;
                            // Reads the digits between the prefix and the first dot, or to the
                            // end. Example: "ExpansionIO12.x" gives 11 for the prefix length and
                            // 13 for the dot, so the 2 characters "12" are parsed.
                            if (Int32.TryParse(currFeatureSelection.Substring("ExpansionIO".Length, currFeatureSelection.IndexOf(".") < 0 ?
                                                                                        currFeatureSelection.Length - "ExpansionIO".Length : currFeatureSelection.IndexOf(".") - "ExpansionIO".Length)
                                                , out index))
                            {
                                // Landing-zone redraws keep the selection, so closing a landing
                                // zone does not move the user off a slot view.
                                if (index == overLabel.Index && !isLandingZone)
                                {
                                    this.SelectionPresenter.ChangeValue<string>(this.SelectionPresenter.FeatureSelectionProp, "ExpansionIO", this);
                                }
                            }                            
                        }
                        overLabel.IsSelected = false;
                    }
                    else
                    {
                        overLabel.SelectWhenClicked = true;
                    }
                }

                // With no occupied slot, the cap goes to the X of the last label in descending
                // order, which is the lowest-index slot, and behind the labels.
                if (!hasSetCapLocation)
                {
                    OverlayLabel lastOverlabel = expansionOverLabels.LastOrDefault();
                    this.expansionIOCap.Location = new Point(lastOverlabel.Location.X, this.expansionIOCap.Location.Y);
                    this.expansionIOCap.SendToBack();
                }
            }
        }

        /// <summary>
        /// Hover and leave handlers serve both expansion and plug-in labels, and are added when
        /// either feature is supported.
        /// </summary>
        private void AddModuleEventHandler(OverlayLabel overlayLbl)
        {
            if (overlayLbl.OverlayRegion.Category == "expansionIO" || overlayLbl.OverlayRegion.Category == "plugin")
            {
                overlayLbl.MouseHover -= new EventHandler(this.ModuleOverlayLbl_MouseHover);
                overlayLbl.MouseLeave -= new EventHandler(this.ModuleOverlayLbl_MouseLeave);
                if (ExpansionIOPresenter.Instance.IsSupport
                    || UPConfigPresenter.Instance.IsUpmSupported)
                {
                    overlayLbl.MouseHover += new EventHandler(this.ModuleOverlayLbl_MouseHover);
                    overlayLbl.MouseLeave += new EventHandler(this.ModuleOverlayLbl_MouseLeave);
                }
            }
        }

        private void AddExpansionIOEventHandler(OverlayLabel overlayLbl)
        {
            // Only slots and gaps continue past this point.
            if (overlayLbl.OverlayRegion.Category != "expansionIO" && overlayLbl.OverlayRegion.Category != "expansionIOGap")
            {
                return;
            }
            if (overlayLbl.OverlayRegion.Category == "expansionIOGap")
            {
                // Gaps start hidden; they only appear while a drag hovers over them.
                overlayLbl.Visible = false;
            }

            AddExpansionIOOverylayHandler(overlayLbl);
            AddExpansionDragHandler(overlayLbl);
            // Revalidates the expansion labels created so far. Because this runs during
            // construction, later labels are covered when they are added.
            RrefreshExpansionOverlay();            
        }

        private void AddExpansionIOOverylayHandler(OverlayLabel overlayLbl)
        {
            if (overlayLbl.OverlayRegion.Category == "expansionIO")
            {
                overlayLbl.MouseDown -= new MouseEventHandler(this.ExpansionIOOverlayLbl_MouseDown);
                overlayLbl.MouseMove -= new MouseEventHandler(this.ExpansionIOOverlayLbl_MouseMove);
                overlayLbl.MouseUp -= new MouseEventHandler(this.ExpansionIOOverlayLbl_MouseUp);
                overlayLbl.IsSelectedChanged -= this.ExpansionIOOverlayIsSelectedChanged;
                // Removes the Closed handler from an existing menu before a new menu replaces it.
                if (overlayLbl.OverLayLabelContextMenuStrip != null)
                {
                    overlayLbl.OverLayLabelContextMenuStrip.Closed -= this.ExpansionIOContextMenuStripClosed;
                }

                if (ExpansionIOPresenter.Instance.IsSupport)
                {
                    overlayLbl.MouseDown += new MouseEventHandler(this.ExpansionIOOverlayLbl_MouseDown);
                    overlayLbl.MouseMove += new MouseEventHandler(this.ExpansionIOOverlayLbl_MouseMove);
                    overlayLbl.MouseUp += new MouseEventHandler(this.ExpansionIOOverlayLbl_MouseUp);
                    overlayLbl.IsSelectedChanged += this.ExpansionIOOverlayIsSelectedChanged;
                    // Each supported slot gets its own context menu. MouseLeave and the timer
                    // callback check its Visible flag to keep an open landing zone.
                    overlayLbl.OverLayLabelContextMenuStrip = new ContextMenuStrip();
                    overlayLbl.OverLayLabelContextMenuStrip.Closed += this.ExpansionIOContextMenuStripClosed;
                }                
            }
        }

        private void AddExpansionDragHandler(OverlayLabel overlayLbl)
        {
            overlayLbl.DragDrop -= new DragEventHandler(this.ExpansionIOOverlayLbl_DragDrop);
            overlayLbl.DragOver -= new DragEventHandler(this.ExpansionIOOverlayLbl_DragOver);
            overlayLbl.DragLeave -= new EventHandler(this.ExpansionIOOverlayLbl_DragLeave);

            // Handlers are always removed first, so turning support off leaves the label with no
            // drag handlers.
            if (!ExpansionIOPresenter.Instance.IsSupport)
                return;
            
            overlayLbl.DragDrop += new DragEventHandler(this.ExpansionIOOverlayLbl_DragDrop);
            overlayLbl.DragOver += new DragEventHandler(this.ExpansionIOOverlayLbl_DragOver);
            overlayLbl.DragLeave += new EventHandler(this.ExpansionIOOverlayLbl_DragLeave);
        }

        private void AddPluginEventHandler(OverlayLabel overlayLbl)
        {
            if (overlayLbl.OverlayRegion.Category == "plugin")
            {
                overlayLbl.DragDrop -= new DragEventHandler(this.PluginOverlayLbl_DragDrop);
                overlayLbl.DragOver -= new DragEventHandler(this.PluginOverlayLbl_DragOver);
                overlayLbl.DragLeave -= new EventHandler(this.PluginOverlayLbl_DragLeave);
                // Plug-in drag handlers are added only when the plug-in presenter reports support.
                if (UPConfigPresenter.Instance.IsUpmSupported)
                {
                    overlayLbl.DragDrop += new DragEventHandler(this.PluginOverlayLbl_DragDrop);
                    overlayLbl.DragOver += new DragEventHandler(this.PluginOverlayLbl_DragOver);
                    overlayLbl.DragLeave += new EventHandler(this.PluginOverlayLbl_DragLeave);
                }
            }
        }

        private void AddDragAndDrapHandler()
        {
            // The module manager's drag events drive slot highlighting while a catalog item is
            // dragged; removing first prevents double subscription across rebuilds.
            ExpansionIOPresenter.Instance.IOModuleManager.ModuleBeginDrag -= new EventHandler<ModuleDragAndDropEventArgs>(ModuleBeginDrag);
            ExpansionIOPresenter.Instance.IOModuleManager.ModuleEndDrag -= new EventHandler<ModuleDragAndDropEventArgs>(ModuleEndDrag);
            if (ExpansionIOPresenter.Instance.IsSupport || UPConfigPresenter.Instance.IsUpmSupported)
            {
                ExpansionIOPresenter.Instance.IOModuleManager.ModuleBeginDrag += new EventHandler<ModuleDragAndDropEventArgs>(ModuleBeginDrag);
                ExpansionIOPresenter.Instance.IOModuleManager.ModuleEndDrag += new EventHandler<ModuleDragAndDropEventArgs>(ModuleEndDrag);
            }
        }

        private void AddExpansionIODeletedHandler()
        {
            // Slide and delete notifications are handled only when expansion I/O is supported.
            ExpansionIOPresenter.Instance.ExpansionIOSliding -= new EventHandler<ExpansionIOChangedEventArgs>(ExpansionIOSliding);
            ExpansionIOPresenter.Instance.ExpansionIODeleting -= new EventHandler<ExpansionIOChangedEventArgs>(ExpansionIODeleting);
            if (ExpansionIOPresenter.Instance.IsSupport)
            {
                ExpansionIOPresenter.Instance.ExpansionIOSliding += new EventHandler<ExpansionIOChangedEventArgs>(ExpansionIOSliding);
                ExpansionIOPresenter.Instance.ExpansionIODeleting += new EventHandler<ExpansionIOChangedEventArgs>(ExpansionIODeleting);
            }
        }

        private void AddNotAllowAddedHandler()
        {
            // Removed first so a rebuild adds at most one handler.
            ExpansionIOPresenter.Instance.ExpansionIONotAllowAddOrReplace -= new EventHandler<ExpansionIOChangedEventArgs>(this.ExpansionIONotAllowAddOrReplace);
            if (ExpansionIOPresenter.Instance.IsSupport)
            {
                ExpansionIOPresenter.Instance.ExpansionIONotAllowAddOrReplace += new EventHandler<ExpansionIOChangedEventArgs>(this.ExpansionIONotAllowAddOrReplace);
            }
        }

        private void AddExpansionIOCapComponent()
        {
            if (ExpansionIOPresenter.Instance.IsSupport)
            {
                // The cap is added to the panel and sized to its image. It is created only when
                // the field is null, which UpdatePresenterInfo ensures before calling this.
                if (this.expansionIOCap == null)
                {
                    this.expansionIOCap = new PictureBox();
                    this.expansionIOCap.Image = ExpansionIOPresenter.Instance.GetCapImage();
                    this.expansionIOCap.Size = this.expansionIOCap.Image.Size;
                    this.controllerImagePnl.Controls.Add(this.expansionIOCap);
                    this.expansionIOCap.MouseHover += new EventHandler(this.ExpansionIOCapPic_MouseHover);
                }
            }
            else
            {
                // Without expansion support the cap reference and its hover handler are dropped.
                if (this.expansionIOCap != null)
                {
                    this.expansionIOCap.MouseHover -= new EventHandler(this.ExpansionIOCapPic_MouseHover);
                }
                this.expansionIOCap = null;                
            }
        }

        private void ExpansionIOCapPic_MouseHover(object sender, EventArgs e)
        {
            // Right after the timer closes a landing zone, the first cap hover only clears the
            // auto-closed flag, so the zone does not reopen immediately.
            if (ExpansionIOPresenter.Instance.IsAutoClosedLandingZone)
            {
                ExpansionIOPresenter.Instance.IsAutoClosedLandingZone = false;
                return;
            }
            int? lastValidationSlotIndex = ExpansionIOPresenter.Instance.GetLandingZoneIndex();
            if (lastValidationSlotIndex.HasValue)
            {
                // Reopens the landing zone from the cap only for a slot index above 0 and when no
                // zone is already open.
                if (lastValidationSlotIndex > 0 && !ExpansionIOPresenter.Instance.IsShowLandingZone)
                {
                    OverlayLabel overlay = this.OverlayLabels.FirstOrDefault(o => o.Index == lastValidationSlotIndex && o.OverlayRegion.Category == "expansionIO");
                    if (overlay != null && this.expansionIOCap != null)
                    {
                        // The slot must begin where the cap is, meaning it is the first free slot
                        // after the occupied ones.
                        if (overlay.Location.X == this.expansionIOCap.Location.X && !ExpansionIOPresenter.Instance.IsShowLandingZone)
                        {
                            overlay.Image = ExpansionIOPresenter.Instance.GetEmptyImage();
                            overlay.IsHidden = false;
                            ExpansionIOPresenter.Instance.IsShowLandingZone = true;
                            if (this.expansionIOCap != null)
                            {
                                if (overlay.Location.X == this.expansionIOCap.Location.X)
                                {
                                    this.expansionIOCap.Location = new Point(overlay.Location.X + overlay.Width, this.expansionIOCap.Location.Y);
                                    this.expansionIOCap.BringToFront();
                                    StartLandingZoneTimer();
                                }
                            }
                        }
                    }
                }
            }
        }

        private void AddExpansionIOGapComponent()
        {
            if (ExpansionIOPresenter.Instance.IsSupport)
            {
                if (this.topExpansionIOGapComponent == null)
                {
                    // Parented to this control so the brackets can extend past the panel's top and
                    // bottom edges.
                    this.topExpansionIOGapComponent = new OverlayLabel(this, null);
                    this.topExpansionIOGapComponent.Visible = false;
                    this.topExpansionIOGapComponent.BackColor = this.overLayLabelBackColor;
                }

                if (this.endExpansionIOGapComponent == null)
                {
                    this.endExpansionIOGapComponent = new OverlayLabel(this, null);
                    this.endExpansionIOGapComponent.Visible = false;
                    this.endExpansionIOGapComponent.BackColor = this.overLayLabelBackColor;
                }
            }
            else
            {
                // Without expansion support the bracket references are simply cleared.
                this.topExpansionIOGapComponent = null;
                this.endExpansionIOGapComponent = null;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Removes the handlers this control added to expansion and plug-in labels and to the
            // presenters, which are singletons that outlive the control's handle.
            foreach (OverlayLabel overlayLbl in this.OverlayLabels.Cast<OverlayLabel>().Where(o => o.OverlayRegion.Category == "expansionIO" || o.OverlayRegion.Category == "expansionIOGap" || o.OverlayRegion.Category == "plugin"))
            {
                if (overlayLbl.OverlayRegion.Category == "expansionIO")
                {
                    overlayLbl.MouseDown -= new MouseEventHandler(this.ExpansionIOOverlayLbl_MouseDown);
                    overlayLbl.MouseMove -= new MouseEventHandler(this.ExpansionIOOverlayLbl_MouseMove);
                    overlayLbl.MouseUp -= new MouseEventHandler(this.ExpansionIOOverlayLbl_MouseUp);
                }

                if (overlayLbl.OverlayRegion.Category == "plugin")
                {
                    overlayLbl.DragDrop -= new DragEventHandler(this.PluginOverlayLbl_DragDrop);
                    overlayLbl.DragOver -= new DragEventHandler(this.PluginOverlayLbl_DragOver);
                    overlayLbl.DragLeave -= new EventHandler(this.PluginOverlayLbl_DragLeave);
                }

                if (overlayLbl.OverlayRegion.Category == "expansionIO" || overlayLbl.OverlayRegion.Category == "plugin")
                {
                    overlayLbl.MouseHover -= new EventHandler(this.ModuleOverlayLbl_MouseHover);
                    overlayLbl.MouseLeave -= new EventHandler(this.ModuleOverlayLbl_MouseLeave);
                }

                if (overlayLbl.OverlayRegion.Category == "expansionIO" || overlayLbl.OverlayRegion.Category == "expansionIOGap")
                {
                    overlayLbl.DragDrop -= new DragEventHandler(this.ExpansionIOOverlayLbl_DragDrop);
                    overlayLbl.DragOver -= new DragEventHandler(this.ExpansionIOOverlayLbl_DragOver);
                    overlayLbl.DragLeave -= new EventHandler(this.ExpansionIOOverlayLbl_DragLeave);
                }
            }

            // The presenter singletons would otherwise keep calling into this control after its
            // handle is destroyed.
            ExpansionIOPresenter.Instance.ExpansionIOSliding -= new EventHandler<ExpansionIOChangedEventArgs>(ExpansionIOSliding);
            ExpansionIOPresenter.Instance.ExpansionIODeleting -= new EventHandler<ExpansionIOChangedEventArgs>(ExpansionIODeleting);
            ExpansionIOPresenter.Instance.ExpansionIONotAllowAddOrReplace -= new EventHandler<ExpansionIOChangedEventArgs>(ExpansionIONotAllowAddOrReplace);
            ExpansionIOPresenter.Instance.IOModuleManager.ModuleBeginDrag -= new EventHandler<ModuleDragAndDropEventArgs>(ModuleBeginDrag);
            ExpansionIOPresenter.Instance.IOModuleManager.ModuleEndDrag -= new EventHandler<ModuleDragAndDropEventArgs>(ModuleEndDrag);
          
            if (this.expansionIOCap != null)
            {
                this.expansionIOCap.MouseHover -= new EventHandler(this.ExpansionIOCapPic_MouseHover);
            }
            base.OnHandleDestroyed(e);
        }

        private void ShowExpansionIOGapTopEndComponent(OverlayLabel target)
        {
            // Example: a gap 10 wide gives a bracket 20 wide and 7 high. Its left edge is half a
            // gap width left of the gap, so both are centred on the same X.
            this.topExpansionIOGapComponent.Size = new Size(target.Width * 2, OverLayLabelBorderThickness * 2 + 3);
            // Adds the layout and panel offsets to convert the gap's panel position into this
            // control's coordinates. Example: 16 + 194 + 100 - 5 = 305.
            int left = this.topLayout.Location.X + this.controllerImagePnl.Location.X + target.Location.X - target.Width / 2;
            // Places the top bracket so its 7-pixel height ends at the panel's top edge.
            int top = this.topLayout.Location.Y + this.controllerImagePnl.Location.Y - OverLayLabelBorderThickness * 2 - 3;
            this.topExpansionIOGapComponent.Location = new Point(left, top);
            this.topExpansionIOGapComponent.Visible = true;
            this.topExpansionIOGapComponent.BorderColor = this.overLayLabelBorderColor;
            this.topExpansionIOGapComponent.BorderThickness = OverLayLabelBorderThickness;
            // Drawn as one open polyline: from a quarter of the way along the bottom, out to the
            // corner, around the top, and back to three quarters. The middle half of the bottom
            // edge stays open above the gap.
            Point[] bottomLine = new Point[]
            {
                    new Point(
                        (int)(0.25 * this.topExpansionIOGapComponent.Width),
                        this.topExpansionIOGapComponent.Height),
                    new Point(0, this.topExpansionIOGapComponent.Height),
                    new Point(0, 0),
                    new Point(this.topExpansionIOGapComponent.Width, 0),
                    new Point(this.topExpansionIOGapComponent.Width, this.topExpansionIOGapComponent.Height),
                    new Point(
                        (int)(0.75 * this.topExpansionIOGapComponent.Width),
                        this.topExpansionIOGapComponent.Height)
            };
            IList<Point[]> pointList = new List<Point[]>();
            pointList.Add(bottomLine);
            this.topExpansionIOGapComponent.BorderPointsList = pointList;
            this.topExpansionIOGapComponent.IsDrawBorder = true;

            this.endExpansionIOGapComponent.Size = new Size(target.Width * 2, OverLayLabelBorderThickness * 2 + 3);
            int leftForEnd = this.topLayout.Location.X + this.controllerImagePnl.Location.X + target.Location.X - target.Width / 2;
            // The lower bracket starts right at the panel's bottom edge.
            int topForEnd = this.topLayout.Location.Y + this.controllerImagePnl.Location.Y + this.controllerImagePnl.Height;
            this.endExpansionIOGapComponent.Location = new Point(leftForEnd, topForEnd);
            this.endExpansionIOGapComponent.Visible = true;
            // Mirror image of the top bracket, with the opening in the middle half of its top
            // edge.
            Point[] topLine = new Point[]
            {
                    new Point(
                        (int)(0.25 * this.endExpansionIOGapComponent.Width), 0),
                    new Point(0, 0),
                    new Point(0, this.endExpansionIOGapComponent.Height),
                    new Point(this.endExpansionIOGapComponent.Width, this.endExpansionIOGapComponent.Height),
                    new Point(this.endExpansionIOGapComponent.Width, 0),
                    new Point(
                        (int)(0.75 * this.endExpansionIOGapComponent.Width), 0)
            };
            IList<Point[]> pointListForEnd = new List<Point[]>();
            pointListForEnd.Add(topLine);
            this.endExpansionIOGapComponent.BorderPointsList = pointListForEnd;
            this.endExpansionIOGapComponent.BorderColor = this.overLayLabelBorderColor;
            this.endExpansionIOGapComponent.BorderThickness = OverLayLabelBorderThickness;
            this.endExpansionIOGapComponent.IsDrawBorder = true;
        }

        private void ExpansionIOContextMenuStripClosed(object sender, ToolStripDropDownClosedEventArgs  e)
        {
            // Closing the menu ends any landing zone and resets the recorded point and the
            // auto-close flag.
            ExpansionIOPresenter.Instance.IsShowLandingZone = false;
            this.tempPointForLandingZone = Point.Empty;
            ExpansionIOPresenter.Instance.IsAutoClosedLandingZone = false;
            // The cap is redrawn unless the menu closed because an item was clicked.
            if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
            {
                this.ReDrawExpansionIOCap(true);     
            }
        }

        private void StartLandingZoneTimer()
        {
            // Due time 5000 ms with period -1 fires once. Calling it again restarts the
            // five-second countdown.
            this.landingZoneTimer.Change(5000, -1);
        }

        private void LandingZoneTimerCallback(object o)
        {            
            // The timer runs on a thread-pool thread, so the work is posted to the UI thread.
            this.BeginInvoke(new Action(() =>
            {
                this.ClearLandingZoneForTimerCallBack();
            }));
        }

        private void ClearLandingZoneForTimerCallBack()
        {
            int? landingZoneIndex = ExpansionIOPresenter.Instance.GetLandingZoneIndex();
            if (landingZoneIndex.HasValue)
            {
                OverlayLabel landingZoneOverlay = this.OverlayLabels.FirstOrDefault(ol => ol.OverlayRegion.Category == "expansionIO" && ol.Index == landingZoneIndex);
                if (landingZoneOverlay != null)
                {
                    // The zone is closed only if it is still shown and its slot's context menu is
                    // not open. The auto-closed flag then makes the next cap hover do nothing.
                    if (landingZoneOverlay.OverLayLabelContextMenuStrip != null && !landingZoneOverlay.OverLayLabelContextMenuStrip.Visible && ExpansionIOPresenter.Instance.IsShowLandingZone)
                    {
                        ExpansionIOPresenter.Instance.IsShowLandingZone = false;
                        ExpansionIOPresenter.Instance.IsAutoClosedLandingZone = true;
                        this.ReDrawExpansionIOCap(true);
                    }
                }
            }
        }

        private void HideDisabledImage()
        {
            // Hides every visible port-state label. Labels that are not USB state are treated as
            // Ethernet state, which the filter below guarantees.
            foreach (OverlayLabel overlay in this.GetNeedHideOverlayLabel())
            {
                if (overlay.OverlayRegion.Category == OverlayCategoryUSBState)
                {
                    this.DealwithUSBPortImage(overlay, null);
                }
                else
                {
                    this.DealwithEthernetPortImage(overlay, null);
                }
            }
        }

        private IEnumerable<OverlayLabel> GetNeedHideOverlayLabel()
        {
            // Selects only labels that are shown and belong to the two port-state categories.
            return this.OverlayLabels.Cast<OverlayLabel>().Where(o => !o.IsHidden && (o.OverlayRegion.Category == OverlayCategoryUSBState || o.OverlayRegion.Category == OverlayCategoryEthernetState)).OrderByDescending(o => o.Index);
        }

        private void ExpansionIOOverlayIsSelectedChanged(object sender, EventArgs e)
        {
            // A slot's selection change affects its border, since selected slots never show a red
            // validation border.
            this.RrefreshExpansionOverlay();
        }

        private void RrefreshExpansionOverlay()
        {
            var expansionOverLabels = this.OverlayLabels.Cast<OverlayLabel>()
                                                        .Where(o => o.OverlayRegion.Category == "expansionIO")
                                                        .OrderBy(o => o.Index);
            foreach (OverlayLabel overLabel in expansionOverLabels)
            {
                UpdateOverlayUI(overLabel);
            }

            this.UpdateUIByValidation();
        }

        private void UpdateUIByValidation()
        {
            // The per-slot pass runs first; each check here then updates at most the one slot it
            // reports, possibly changing that slot's border and tooltip again.
            UpdateOverlayUIByDigitalIOValidation();
            UpdateOverlayUIByTotalWordsValidation();
        }

        private void UpdateOverlayUI(OverlayLabel overlay)
        {
            if (overlay == null)
            {
                return;
            }
            string invalidateCatalog;
            // Validates the slot at the label's index. A valid slot shows its catalog name as
            // tooltip; an invalid one shows the text the presenter returns.
            bool isValid = ExpansionIOPresenter.Instance.ValidateExpansionModule(overlay.Index, out invalidateCatalog);
            this.SetOverlayColor(overlay, isValid);
            var showInfo = isValid ? this.GetCatalogName(overlay) : invalidateCatalog;
            this.SetToolTip(overlay, showInfo);
        }

        private void UpdateOverlayUIByDigitalIOValidation()
        {
            int invalidSlotID;
            string toolTipInfo;
            bool isDigitalIOValid = ExpansionIOPresenter.Instance.VerifyDigitalIONumber(out toolTipInfo, out invalidSlotID);
            // When no label has the reported index, overlay is null and both calls below do
            // nothing.
            var overlay = this.OverlayLabels.Cast<OverlayLabel>().FirstOrDefault(o => o.OverlayRegion.Category == "expansionIO" && o.Index == invalidSlotID);
            this.SetOverlayColor(overlay, isDigitalIOValid);
            // When the check passes, the matched slot's tooltip goes back to its catalog name.
            var showInfo = isDigitalIOValid ? GetCatalogName(overlay) : toolTipInfo;
            SetToolTip(overlay, showInfo);
        }

        private void UpdateOverlayUIByTotalWordsValidation()
        {
            int invalidSlotID;
            string toolTipInfo;
            bool isTotalValueValid = ExpansionIOPresenter.Instance.ValidateExpansionTotalValue(out toolTipInfo, out invalidSlotID);
            // Works like the digital I/O check, for the presenter's total-value validation.
            var overlay = this.OverlayLabels.Cast<OverlayLabel>().FirstOrDefault(o => o.OverlayRegion.Category == "expansionIO" && o.Index == invalidSlotID);
            this.SetOverlayColor(overlay, isTotalValueValid);
            var showInfo = isTotalValueValid ? GetCatalogName(overlay) : toolTipInfo;
            this.SetToolTip(overlay, showInfo);
        }

        private void SetToolTip(OverlayLabel overlay, string toolTip)
        {
            // Lookups that match no slot pass null, which is ignored.
            if (overlay == null)
            {
                return;
            }
            this.ModuleToolTip.SetToolTip(overlay, toolTip);
        }

        private void SetOverlayColor(OverlayLabel overlay, bool isValid)
        {
            if (overlay == null)
            {
                return;
            }

            // Both operands of | are evaluated; a selected or valid slot has no border, and any
            // other gets a red border at the highlight thickness.
            if (overlay.IsSelected | isValid)
            {
                overlay.IsDrawBorder = false;
            }
            else
            {
                overlay.BorderColor = Color.Red;
                overlay.BorderThickness = OverLayLabelBorderThickness;
                overlay.IsDrawBorder = true;
            }
        }
        #endregion

        #region dispose

        protected override void Dispose(bool disposing)
        {
            // The managed cleanup runs only for an explicit dispose; base.Dispose runs in both
            // cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Removes the handler from the singleton so it stops calling into this control.
                ConnectedController.Instance.IsOnlineChanged -= this.ConnectedController_IsOnlineChanged;

                if (this.landingZoneTimer != null)
                {
                    // Stops any pending landing-zone callback, which would otherwise post to a
                    // disposed control.
                    this.landingZoneTimer.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: the info table starts hidden, and the panel's size and background here
        /// are replaced at runtime by UpdatePresenterInfo.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Micro800ConfigOverview));
            this.productFamilyValueLbl = new System.Windows.Forms.Label();
            this.userDescriptionValueLbl = new System.Windows.Forms.Label();
            this.upmCtxtMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.controllerImagePnl = new System.Windows.Forms.Panel();
            this.ACDTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.controllerInfoLayout = new System.Windows.Forms.TableLayoutPanel();
            this.topLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.productFamilyMgr = new SELDALOR.UI.Framework.LabeledLabelMgr(this.components);
            this.userDescriptionMgr = new SELDALOR.UI.Framework.LabeledLabelMgr(this.components);
            this.ModuleToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.USBPortStatusTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.controllerInfoLayout.SuspendLayout();
            this.topLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // productFamilyValueLbl
            // 
            this.productFamilyValueLbl.AutoSize = true;
            this.productFamilyValueLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productFamilyValueLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.productFamilyValueLbl.Location = new System.Drawing.Point(0, 18);
            this.productFamilyValueLbl.Margin = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.productFamilyValueLbl.Name = "productFamilyValueLbl";
            this.productFamilyValueLbl.Size = new System.Drawing.Size(173, 17);
            this.productFamilyValueLbl.TabIndex = 1;
            this.productFamilyValueLbl.Text = "Micro8x0";
            this.productFamilyValueLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userDescriptionValueLbl
            // 
            this.userDescriptionValueLbl.AutoSize = true;
            this.userDescriptionValueLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userDescriptionValueLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userDescriptionValueLbl.Location = new System.Drawing.Point(0, 53);
            this.userDescriptionValueLbl.Margin = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.userDescriptionValueLbl.MaximumSize = new System.Drawing.Size(173, 0);
            this.userDescriptionValueLbl.Name = "userDescriptionValueLbl";
            this.userDescriptionValueLbl.Size = new System.Drawing.Size(173, 17);
            this.userDescriptionValueLbl.TabIndex = 2;
            this.userDescriptionValueLbl.Text = "<description>";
            this.userDescriptionValueLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // upmCtxtMenu
            // 
            this.upmCtxtMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.upmCtxtMenu.Name = "upmCtxtMenu";
            this.upmCtxtMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // controllerImagePnl
            // 
            this.controllerImagePnl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("controllerImagePnl.BackgroundImage")));
            this.controllerImagePnl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.controllerImagePnl.Location = new System.Drawing.Point(194, 0);
            this.controllerImagePnl.Margin = new System.Windows.Forms.Padding(13, 0, 0, 0);
            this.controllerImagePnl.Name = "controllerImagePnl";
            this.controllerImagePnl.Size = new System.Drawing.Size(293, 246);
            this.controllerImagePnl.TabIndex = 6;
            // 
            // ACDTooltip
            // 
            this.ACDTooltip.IsBalloon = true;
            // 
            // controllerInfoLayout
            // 
            this.controllerInfoLayout.AutoSize = true;
            this.controllerInfoLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.controllerInfoLayout.ColumnCount = 1;
            this.controllerInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.controllerInfoLayout.Controls.Add(this.productFamilyValueLbl, 0, 1);
            this.controllerInfoLayout.Controls.Add(this.userDescriptionValueLbl, 0, 2);
            this.controllerInfoLayout.Location = new System.Drawing.Point(4, 4);
            this.controllerInfoLayout.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.controllerInfoLayout.MinimumSize = new System.Drawing.Size(173, 0);
            this.controllerInfoLayout.Name = "controllerInfoLayout";
            this.controllerInfoLayout.RowCount = 4;
            this.controllerInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.controllerInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.controllerInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.controllerInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.controllerInfoLayout.Size = new System.Drawing.Size(173, 95);
            this.controllerInfoLayout.TabIndex = 7;
            this.controllerInfoLayout.Visible = false;
            // 
            // topLayout
            // 
            this.topLayout.AutoSize = true;
            this.topLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.topLayout.Controls.Add(this.controllerInfoLayout);
            this.topLayout.Controls.Add(this.controllerImagePnl);
            this.topLayout.Location = new System.Drawing.Point(16, 15);
            this.topLayout.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.topLayout.Name = "topLayout";
            this.topLayout.Size = new System.Drawing.Size(487, 246);
            this.topLayout.TabIndex = 8;
            // 
            // productFamilyMgr
            // 
            this.productFamilyMgr.InvalidBackColor = System.Drawing.Color.Empty;
            this.productFamilyMgr.Label = null;
            this.productFamilyMgr.PostProcessDisplay = null;
            this.productFamilyMgr.PropDesc = null;
            this.productFamilyMgr.ValueLabel = this.productFamilyValueLbl;
            // 
            // userDescriptionMgr
            // 
            this.userDescriptionMgr.InvalidBackColor = System.Drawing.Color.Empty;
            this.userDescriptionMgr.Label = null;
            this.userDescriptionMgr.PostProcessDisplay = null;
            this.userDescriptionMgr.PropDesc = null;
            this.userDescriptionMgr.ValueLabel = this.userDescriptionValueLbl;
            // 
            // ModuleToolTip
            // 
            this.ModuleToolTip.AutomaticDelay = 20;
            this.ModuleToolTip.AutoPopDelay = 3000;
            this.ModuleToolTip.InitialDelay = 20;
            this.ModuleToolTip.ReshowDelay = 20;
            // 
            // Micro800ConfigOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.topLayout);
            this.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.Name = "Micro800ConfigOverview";
            this.Size = new System.Drawing.Size(660, 308);
            this.MouseEnter += new System.EventHandler(this.Overview_MouseEnter);
            this.controllerInfoLayout.ResumeLayout(false);
            this.controllerInfoLayout.PerformLayout();
            this.topLayout.ResumeLayout(false);
            this.topLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Component Designer generated fields

        private System.ComponentModel.IContainer components;
        private Label productFamilyValueLbl;
        private Label userDescriptionValueLbl;
        private ContextMenuStrip upmCtxtMenu;
        /// <summary>
        /// Parent of all overlay labels and the cap. Its client coordinates are used for drag hit
        /// tests, and its size follows the controller image plus the expansion slots.
        /// </summary>
        private Panel controllerImagePnl;
        private TableLayoutPanel controllerInfoLayout;
        private FlowLayoutPanel topLayout;
        /// <summary>
        /// Bound in UpdatePresenterInfo to show the catalog ID and user description in their
        /// labels.
        /// </summary>
        private LabeledLabelMgr productFamilyMgr;
        private LabeledLabelMgr userDescriptionMgr;
        /// <summary>
        /// Three separate tooltip components: Ethernet state labels, expansion slot validation and
        /// USB state labels each use their own, so RemoveAll on one leaves the others alone.
        /// </summary>
        private ToolTip ACDTooltip;
        private ToolTip ModuleToolTip;
        private ToolTip USBPortStatusTooltip;

        #endregion
    }
}
