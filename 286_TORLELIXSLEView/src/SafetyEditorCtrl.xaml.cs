/*
 * Hosts the safety logic editor: a grid whose rows hold function containers for four lanes (SMF,
 * LLA, LLB, SOF), with input terminals in the leftmost column, output terminals in the rightmost
 * column, and a drawing canvas above them for connection lines and manual tooltips. Per-lane byte
 * count properties drive the layout, and their setters grow or shrink the grid rows, the per-lane
 * cell panels and the container lists together. Blocks are added in two ways: a toolbox drag
 * highlights a container and the drop then calls AddFBOnHighlightTarget, or the view model calls
 * the ISafetyEditorView methods, which run the same path. Highlight moves and lane changes are
 * announced through bubbling routed events. Anchor and branch points are recomputed after layout
 * changes, and the rectangle helpers turn rows into regions measured on the SMF column.
 */
#region using

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TORLELIX.Logger;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using TORLELIX.CommonDialog;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.View.Helpers;
using TORLELIX.SLE.ViewModel;
using TORLELIX.Utility;
using TORLELIX.ServicesProvider;

#endregion

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for SafetyEditorCtrl.xaml
    /// </summary>
    public partial class SafetyEditorCtrl : UserControl, ISafetyEditorView
    {
        #region private enumerations

        //all input pins of Function blocks stack up in 1 column
        private const int InputPinsColumnIndex = 0;
        //1 column
        private const int SMFColumnIndex = 1;
        //1 column
        private const int LLAColumnIndex = 3;
        //1 column
        private const int LLBColumnIndex = 5;
        //1 column
        private const int SOFColumnIndex = 7;
        //all output terminal of Function blocks stack up in 1 column
        private const int OutputPinsColumnIndex = 9;

        #endregion

        #region private constant fields

        /// <summary>
        /// Target count given to the LLA, LLB and SOF lanes by the constructor, and to the SMF lane
        /// when SMFConfigMode is Default.
        /// </summary>
        private static readonly byte DefaultFunctionTargetCount = 16;

        /// <summary>
        /// SMF target count set by the constructor and when SMFConfigMode is AdditionalInput; with
        /// 16 in the other lanes, rows 16 to 23 have cells in every lane but containers only in
        /// SMF.
        /// </summary>
        private static readonly byte AdditionalFunctionTargetCount = 24;


        /// <summary>
        /// Bottom spacing in pixels shared by function containers, terminal stack panels and LLA
        /// pass-through blocks.
        /// </summary>
        private static readonly int BottomMargin = 20;

        /// <summary>
        /// Top margin of each row's input terminal panel in the input column.
        /// </summary>
        private static readonly double TerminalInputStackPnlTopMargin = 20.5;

        /// <summary>
        /// Top margin of each row's output terminal panel in the output column.
        /// </summary>
        private static readonly double TerminalOutputStackPnlTopMargin = 19;

        /// <summary>
        /// Fixed height given to every FunctionTargetCtrl created by IncreaseFunctionTargetsCount.
        /// </summary>
        private static readonly double FunctionTargetHeight = 125;

        /// <summary>
        /// Left and right margin of LLA pass-through blocks; zero adds no side spacing.
        /// </summary>
        private static readonly double LLAPassThroughSideMargin = 0;

        /// <summary>
        /// Input terminals are right-aligned in the input column and keep a 15 pixel gap on their
        /// right plus 3 below.
        /// </summary>
        private static readonly Thickness InputTerminalCtrlMargin = new Thickness(0, 0, 15, 3);

        /// <summary>
        /// Output terminals are left-aligned in the output column with only a 3 pixel bottom gap.
        /// </summary>
        private static readonly Thickness OutputTerminalCtrlMargin = new Thickness(0, 0, 0, 3);

        /// <summary>
        /// Move the 50 pixel down from FunctionBlock left-top
        /// </summary>
        private const double ManualToolTipTopOffset = 50;
        /// <summary>
        /// Move the 100 pixel right from FunctionBlock left-top
        /// </summary>
        private const double ManualToolTipLeftOffset = 100;

        /// <summary>
        /// Z-index given to the tooltip brought to the front by BringManualToolTipToFront.
        /// </summary>
        private const int IndexOfFrontSight = 99;

        /// <summary>
        /// Z-index every other manual tooltip is pushed back to when one is brought to the front.
        /// </summary>
        private const int IndexOfBackSight = 0;
        #endregion

        #region protectd field

        /// <summary>
        /// logger
        /// </summary>
        private static GSRLogger logger;

        #endregion

        #region private fields

        ///<summary>
        /// Input terminal collections to store input terminal's stackpanels
        /// </summary>
        private List<StackPanel> inputTerminalStackPanels_;

        ///<summary>
        /// Output terminal collections to store output terminal's stackpanels
        /// </summary>
        private List<StackPanel> outputTerminalStackPanels_;

        ///<summary>
        /// The function container object that is currently highlighted
        /// </summary>
        private FunctionContainer highlightedTarget_;

        /// <summary>
        /// Function containers per lane; entry i holds the container whose InstanceIndex is i and
        /// which sits in grid row i. Only smfTargets_ is trimmed when rows are removed.
        /// </summary>
        private List<FunctionContainer> smfTargets_ = new List<FunctionContainer>();
        private List<FunctionContainer> llaTargets_ = new List<FunctionContainer>();
        private List<FunctionContainer> llbTargets_ = new List<FunctionContainer>();
        private List<FunctionContainer> sofTargets_ = new List<FunctionContainer>();
        /// <summary>
        /// Cell panels per lane, one per grid row in every lane, including rows beyond that lane's
        /// target count; IsBlankRow and the rectangle helpers index them by row number.
        /// </summary>
        private List<StackPanel> smfCells_ = new List<StackPanel>();
        private List<StackPanel> llaCells_ = new List<StackPanel>();
        private List<StackPanel> llbCells_ = new List<StackPanel>();
        private List<StackPanel> sofCells_ = new List<StackPanel>();

        /// <summary>
        /// Terminal controls added through AddInputTerminal and AddOutputTerminal; RedrawLines
        /// refreshes their anchor points.
        /// </summary>
        private List<InputTerminalCtrl> terminalInputs_ = new List<InputTerminalCtrl>();
        private List<OutputTerminalCtrl> terminalOutputs_ = new List<OutputTerminalCtrl>();

        /// <summary>
        /// Editor view model created for the active device in the constructor; it is null if the
        /// manager returns something other than a SafetyEditorVM.
        /// </summary>
        private SafetyEditorVM vm_;

        /// <summary>
        /// Backing values of the per-lane count properties; they are written only through those
        /// setters, so the grid is rebuilt whenever a count changes.
        /// </summary>
        private byte smfTargetCount_;

        private byte llaTargetCount_;

        private byte llbTargetCount_;

        private byte sofTargetCount_;

        /// <summary>
        /// Last value assigned through DefaultTargetCount.
        /// </summary>
        private byte defaultTargetCount_;

        ///<summary>
        /// All manual tooltip controls that are shown in drawing canvas.
        ///</summary>
        private List<ManualToolTipCtrl> manualToolTipList_ = new List<ManualToolTipCtrl>();

        ///<summary>
        /// Collections of all function block control in editor view.
        ///</summary>
        private List<FunctionBlockCtrl> functionBlocks_ = new List<FunctionBlockCtrl>();
        #endregion

        #region .ctor

        /// <summary>
        /// The setup order matters. canvasGrid exists only after InitializeComponent.
        /// DefaultTargetCount then gives LLA, LLB and SOF 16 containers each. Setting
        /// SMFTargetCount to 24 grows the grid to 24 rows and builds the SMF containers, so
        /// smfTargets_[0] exists for the first highlight. That highlight is set before the view
        /// model exists, so the HighlightTargetChanged event is raised while DataContext is still
        /// unset.
        /// </summary>
        public SafetyEditorCtrl()
        {
            InitializeComponent();

            DefaultTargetCount = DefaultFunctionTargetCount;
            SMFTargetCount = AdditionalFunctionTargetCount;
            HighlightedTarget = smfTargets_[0];

            //Initialize the view model.
            this.vm_ = SLEDataMgr.CreateEditorViewModelForActiveDevice(this) as SafetyEditorVM;
            // XAML bindings of this control resolve against the editor view model.
            DataContext = vm_;

            //Initialize input terminal panel area and output tertminal panel area.
            InitializeStackPanelsForInputTerminal();
            // Panel counts come from the counts already set: with the constructor's values there
            // are 24 input panels and 16 output panels, looked up by instance id in
            // AddInputTerminal and AddOutputTerminal.
            InitializeStackPanelsForOutputTerminal();

        }

        #endregion

        #region protected properties
        /// <summary>
        /// Gets the safety function definitions of the active device
        /// </summary>
        protected ISafetyFunctionDefinition FunctionDefs
        {
            get
            {
                // Definitions are resolved from the active device's definition file name, and the
                // data manager is queried again on every access.
                return SLEDataMgr.GetSafetyFunctionDefs(GSRActiveDeviceMetaData.FunctionBlockDefinitionFileName);
            }
        }
        /// <summary>
        /// Gets device data manager
        /// </summary>
        protected IDeviceDataManager GSRDataMgr
        {
            get
            {
                // The service is looked up on every access; the result is null if no provider is
                // registered or it is not an IDeviceDataManager.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof (IDeviceDataManager)) as IDeviceDataManager;
            }
        }
        /// <summary>
        /// Get Device MetaData associated with the device manager
        /// </summary>
        public IDeviceMetaData GSRActiveDeviceMetaData
        {
            get
            {
                // Returns null when no device data manager is available, instead of throwing.
                return GSRDataMgr == null ? null : GSRDataMgr.ActiveDeviceMetaData;
            }
        }

        private ISLEDataManager SLEDataMgr
        {
            get
            {
                // Looked up on every access through the same service provider, with the same null
                // outcome if nothing suitable is registered.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
            }
        }

        /// <summary>
        /// Gets logger that will be available to all inheriting classes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            get
            {
                // Created on first access; GetCurrentMethod here is the getter, so DeclaringType
                // is SafetyEditorCtrl and the logger is named after it.
                if (logger == null)
                {
                    logger = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }
        #endregion

        #region public properties

        /// <summary>
        /// Part of ISafetyEditorView interface.
        /// Gets the function container that is currently highlighted
        /// </summary>
        public FunctionContainer HighlightedTarget
        {
            get { return highlightedTarget_; }
            // Clears the old container's flag before setting the new one, so at most one container
            // is highlighted. HighlightTargetChanged is raised for every non-null assignment,
            // including the same container again; assigning null only clears the highlight, with
            // no event.
            private set
            {
                if (highlightedTarget_ != null)
                {
                    highlightedTarget_.Highlighted = false;
                }
                highlightedTarget_ = value;
                if (highlightedTarget_ != null)
                {
                    highlightedTarget_.Highlighted = true;
                    // fire event that function container is highlighted
                    this.RaiseEvent(new HighlightTargetChangedEventArgs(HighlightTargetChangedEvent, this,
                                                                        highlightedTarget_.SafetyFunctionTag,
                                                                        highlightedTarget_.InstanceIndex));
                }
            }
        }

        /// <summary>
        /// Part of ISafetyEditorView interface.
        /// Provide getter for fetching function group of the highlighted target
        /// </summary>
        public SafetyFunctionLane SelectedFunctionGroup
        {
            get
            {
                // Falls back to SMF when no container is highlighted.
                return (HighlightedTarget != null) ? HighlightedTarget.SafetyFunctionTag : SafetyFunctionLane.SMF;
            }
        }

        #region Helper Methods for Dynamically Ajusting Function Targets

        /// <summary>
        /// Removes grid children that satisfy the predicate and are of ControlType. The matches are
        /// copied to a list first, so removals do not change Children while it is being enumerated.
        /// </summary>
        private static void RemoveContentFromGrid<ControlType>(Grid grid, Func<UIElement, bool> predicate)
        {
            var elements = (from UIElement e in grid.Children
                            where predicate(e)
                            select e).ToList();

            for (int i = 0; i < elements.Count; i++)
            {
                UIElement element = elements[i];
                if (element is ControlType)
                {
                    grid.Children.Remove(element);
                    element = null;
                }
            }
        }

        /// <summary>
        /// Applies a new target count to one lane column. Growing goes to
        /// IncreaseFunctionTargetsCount. Shrinking removes that column's cell panels, along with
        /// any containers they hold, from every row at or past the new count, counting down from
        /// the last grid row. Only an SMF change also cuts the row definitions and lists. Example:
        /// SMF 24 to 16 removes the SMF cells of rows 23 down to 16, then ChangeRowsCount reduces
        /// the grid to 16 rows.
        /// </summary>
        private void FunctionTargetCountPropertyChanged(byte oldTargetsCount, byte newTargetsCount, int columnIndex)
        {
            Grid functionTargets = canvasGrid;
            if (oldTargetsCount == newTargetsCount)
            {
                return;
            }
            if (oldTargetsCount > newTargetsCount)
            {
                int gridRowCount = functionTargets.RowDefinitions.Count;
                for (int rowIndex = gridRowCount - 1; rowIndex >= newTargetsCount; rowIndex--)
                {
                    // rowIndex is captured by the predicate, but RemoveContentFromGrid evaluates
                    // it at once through ToList, so each call sees the current row.
                    RemoveContentFromGrid<StackPanel>(functionTargets, (e => Grid.GetRow(e) == rowIndex && Grid.GetColumn(e) == columnIndex));
                }
                //Change the first columns if SMF count is changed.
                if (columnIndex == SMFColumnIndex)
                {
                    ChangeRowsCount(functionTargets, newTargetsCount);
                }
            }
            else
            {
                IncreaseFunctionTargetsCount(oldTargetsCount, newTargetsCount, columnIndex);
            }
        }

        /// <summary>
        /// Grows the grid first, so soList has a cell for every new row, then creates containers
        /// for rows old to new-1. Each container wraps a FunctionTargetCtrl, keeps its row as
        /// InstanceIndex, takes an automation name built from row and column, and is wired for
        /// drag, drop and block removal. Example: LLA going from 0 to 16 builds containers 0 to 15,
        /// each becoming the first child of llaCells_[i].
        /// </summary>
        private void IncreaseFunctionTargetsCount(byte oldTargetsCount, byte newTargetsCount, int columnIndex)
        {
            Grid functionTargets = canvasGrid;
            List<FunctionContainer> functionList = GetFunctionTargetList(columnIndex);
            List<StackPanel> soList = GetStackpanelList(columnIndex);
            SafetyFunctionLane lane = GetFunctionLane(columnIndex);
            ChangeRowsCount(functionTargets, newTargetsCount);

            for (int i = oldTargetsCount; i < newTargetsCount; i++)
            {
                FunctionTargetCtrl ctrl = new FunctionTargetCtrl();
                ctrl.Height = FunctionTargetHeight;
                ctrl.HorizontalAlignment = HorizontalAlignment.Stretch;
                FunctionContainer container = new FunctionContainer(lane, ctrl, i);
                container.Name = string.Format(AutoTestHelper.FunctionBlockNameFormat, i, columnIndex);
                ctrl.Name = container.Name;
                container.Margin = new Thickness(0, 0, 0, BottomMargin);
                container.HorizontalAlignment = HorizontalAlignment.Stretch;
                container.VerticalAlignment = VerticalAlignment.Top;
                container.AllowDrop = true;
                container.DragEnter += functiontarget_DragEnter;
                container.DragOver += functiontarget_DragOver;
                container.Drop += functiontarget_Drop;
                container.RemoveFunctionBlockEvent += container_RemoveFunctionBlockEvent;

                //Index associates with the IOConfig in stack panel.
                soList[i].Children.Add(container);

                // Appending keeps list index equal to InstanceIndex only while the lane list held
                // exactly oldTargetsCount entries before the loop.
                functionList.Add(container);
            }
        }

        /// <summary>
        /// Maps the four lane column constants to their cell lists; any other column, such as the
        /// terminal columns, gives null.
        /// </summary>
        private List<StackPanel> GetStackpanelList(int columnIndex)
        {
            List<StackPanel> rowGPs = null;
            switch (columnIndex)
            {
                case SMFColumnIndex:
                    rowGPs = smfCells_;
                    break;
                case LLAColumnIndex:
                    rowGPs = llaCells_;
                    break;
                case LLBColumnIndex:
                    rowGPs = llbCells_;
                    break;
                case SOFColumnIndex:
                    rowGPs = sofCells_;
                    break;
            }
            return rowGPs;

        }

        /// <summary>
        /// Converts the column to its lane and returns that lane's container list.
        /// </summary>
        private List<FunctionContainer> GetFunctionTargetList(int columnIndex)
        {
            return GetFunctionTargetList(GetFunctionLane(columnIndex));
        }

        /// <summary>
        /// Helper method to get function targets.
        /// </summary>
        /// <param name="lane"></param>
        /// <returns></returns>
        public List<FunctionContainer> GetFunctionTargetList(SafetyFunctionLane lane)
        {
            // Returns the lane's live list field, not a copy, so a caller that changes it changes
            // the editor's state; a lane outside the four gives null.
            List<FunctionContainer> functions = null;
            switch (lane)
            {
                case SafetyFunctionLane.SMF:
                    functions = smfTargets_;
                    break;
                case SafetyFunctionLane.LLA:
                    functions = llaTargets_;
                    break;
                case SafetyFunctionLane.LLB:
                    functions = llbTargets_;
                    break;
                case SafetyFunctionLane.SOF:
                    functions = sofTargets_;
                    break;
            }
            return functions;
        }

        /// <summary>
        /// An unknown column falls back to SMF here, while GetStackpanelList returns null for it.
        /// </summary>
        private SafetyFunctionLane GetFunctionLane(int columnIndex)
        {
            SafetyFunctionLane lane = SafetyFunctionLane.SMF;
            switch (columnIndex)
            {
                case SMFColumnIndex:
                    lane = SafetyFunctionLane.SMF;
                    break;
                case LLBColumnIndex:
                    lane = SafetyFunctionLane.LLB;
                    break;
                case LLAColumnIndex:
                    lane = SafetyFunctionLane.LLA;
                    break;
                case SOFColumnIndex:
                    lane = SafetyFunctionLane.SOF;
                    break;
            }
            return lane;
        }

        /// <summary>
        /// Growing appends Auto-height rows and, for each new row, one empty panel per lane, so all
        /// four cell lists stay as long as the row definitions. Shrinking removes trailing rows and
        /// trims smfTargets_ and all four cell lists by the same amount, so smfTargets_ must hold
        /// at least as many entries as there were rows.
        /// </summary>
        private void ChangeRowsCount(Grid functionTargetGrid, int count)
        {
            int gridRowCount = functionTargetGrid.RowDefinitions.Count;

            if (count > gridRowCount)
            {
                for (int i = gridRowCount; i < count; i++)
                {
                    RowDefinition rowDef = new RowDefinition();
                    rowDef.Height = GridLength.Auto;
                    functionTargetGrid.RowDefinitions.Add(rowDef);
                    AddStackPanelInGrid(ref canvasGrid, i, SMFColumnIndex, ref smfCells_);
                    AddStackPanelInGrid(ref canvasGrid, i, LLAColumnIndex, ref llaCells_);
                    AddStackPanelInGrid(ref canvasGrid, i, LLBColumnIndex, ref llbCells_);
                    AddStackPanelInGrid(ref canvasGrid, i, SOFColumnIndex, ref sofCells_);
                }
            }
            else if (count < gridRowCount)
            {
                functionTargetGrid.RowDefinitions.RemoveRange(count, gridRowCount - count);

                smfTargets_.RemoveRange(count, gridRowCount - count);
                smfCells_.RemoveRange(count, gridRowCount - count);
                llaCells_.RemoveRange(count, gridRowCount - count);
                llbCells_.RemoveRange(count, gridRowCount - count);
                sofCells_.RemoveRange(count, gridRowCount - count);
            }
        }

        /// <summary>
        /// Places a new panel at the given row and column and appends it to the list, so list index
        /// equals row number only while rows are added in order.
        /// </summary>
        private void AddStackPanelInGrid(ref Grid grid, int rowIndex, int columnIndex, ref List<StackPanel> spList)
        {
            StackPanel sp = new StackPanel();
            Grid.SetRow(sp, rowIndex);
            Grid.SetColumn(sp, columnIndex);
            grid.Children.Add(sp);
            spList.Add(sp);
        }

        /// <summary>
        /// Initialize output terminal stackpanels.
        /// </summary>
        private void InitializeStackPanelsForOutputTerminal()
        {
            // One panel per SOF target, in the output column at row i; list index i therefore
            // matches the SOF instance id used by AddOutputTerminal.
            outputTerminalStackPanels_ = new List<StackPanel>(SOFTargetCount);
            for (int i = 0; i < SOFTargetCount; i++)
            {
                StackPanel sp = new StackPanel();
                sp.VerticalAlignment = VerticalAlignment.Top;
                sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                sp.Margin = new Thickness(0, TerminalOutputStackPnlTopMargin, 0, BottomMargin);
                Grid.SetColumn(sp, OutputPinsColumnIndex);
                Grid.SetRow(sp, i);
                canvasGrid.Children.Add(sp);
                outputTerminalStackPanels_.Add(sp);
            }
        }

        /// <summary>
        /// Initialize input terminal stackpanels.
        /// </summary>
        private void InitializeStackPanelsForInputTerminal()
        {
            // One panel per SMF target, in the input column at row i; list index i matches the SMF
            // instance id used by AddInputTerminal.
            inputTerminalStackPanels_ = new List<StackPanel>(SMFTargetCount);
            for (int i = 0; i < SMFTargetCount; i++)
            {
                StackPanel sp = new StackPanel();
                sp.VerticalAlignment = VerticalAlignment.Top;
                sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                sp.Margin = new Thickness(0, TerminalInputStackPnlTopMargin, 0, BottomMargin);
                Grid.SetColumn(sp, InputPinsColumnIndex);
                Grid.SetRow(sp, i);
                canvasGrid.Children.Add(sp);
                inputTerminalStackPanels_.Add(sp);
            }
        }

        #endregion

        /// <summary>
        /// The setter acts only on a different value and stores it before the SMF column and grid
        /// rows are rebuilt.
        /// </summary>
        private byte SMFTargetCount
        {
            get { return smfTargetCount_; }
            set
            {
                if (smfTargetCount_ != value)
                {
                    byte oldValue = smfTargetCount_;
                    smfTargetCount_ = value;
                    // Initialize the Target container and target cells.

                    SMFTargetCountPropertyChanged(oldValue, value);
                }
            }
        }

        private void SMFTargetCountPropertyChanged(byte oldTargetCount, byte newTargetsCount)
        {
            FunctionTargetCountPropertyChanged(oldTargetCount, newTargetsCount, SMFColumnIndex);
        }

        /// <summary>
        /// Same pattern as SMFTargetCount, but a decrease leaves the grid rows and the lane's
        /// container list as they are and only removes this column's cells.
        /// </summary>
        private byte LLATargetCount
        {
            get
            {
                return llaTargetCount_;
            }
            set
            {
                if (llaTargetCount_ != value)
                {
                    byte oldValue = llaTargetCount_;
                    llaTargetCount_ = value;
                    FunctionTargetCountPropertyChanged(oldValue, value, LLAColumnIndex);
                }
            }
            
        }


        private byte LLBTargetCount
        {
            get
            {
                return llbTargetCount_;
            }
            set
            {
                if (llbTargetCount_ != value)
                {
                    byte oldValue = llbTargetCount_;
                    llbTargetCount_ = value;
                    FunctionTargetCountPropertyChanged(oldValue, value, LLBColumnIndex);
                }
                
            }
        }


        private byte SOFTargetCount
        {
            get
            {
                return sofTargetCount_;
            }
            set
            {
                if (sofTargetCount_ != value)
                {
                    byte oldValue = sofTargetCount_;
                    sofTargetCount_ = value;
                    FunctionTargetCountPropertyChanged(oldValue, value, SOFColumnIndex);
                }
                
            }
        }

        /// <summary>
        /// Pushes one count into LLA, LLB and SOF. Each of those setters ignores an unchanged
        /// value, so only lanes whose count differs are rebuilt; SMF is set separately.
        /// </summary>
        private byte DefaultTargetCount
        {
            get
            {
                return defaultTargetCount_;
            }
            set
            {
                defaultTargetCount_ = value;
                LLATargetCount = value;
                LLBTargetCount = value;
                SOFTargetCount = value;
            }
        }

        private List<InputTerminalCtrl> TerminalInputs
        {
            get { return terminalInputs_; }
        }

        private List<OutputTerminalCtrl> TerminalOutputs
        {
            get { return terminalOutputs_; }
        }

        #endregion

        #region dependency properties

        /// <summary>
        /// Registered with AffectsRender and a change callback that resizes the SMF lane; the
        /// default is Default.
        /// </summary>
        public static readonly DependencyProperty SMFConfigModeProperty =
            DependencyProperty.Register("SMFConfigMode",
                                        typeof(SMFConfigurationMode),
                                        typeof(SafetyEditorCtrl),
                                        new FrameworkPropertyMetadata(SMFConfigurationMode.Default, FrameworkPropertyMetadataOptions.AffectsRender, SMFConfigModePropertyChanged));

        [System.ComponentModel.Description("Get or set the configuration mode for the Safety Monitoring Functions")]
        [System.ComponentModel.Category("Safety Configuration")]
        public SMFConfigurationMode SMFConfigMode
        {
            get { return (SMFConfigurationMode)GetValue(SMFConfigModeProperty); }
            set { SetValue(SMFConfigModeProperty , value); }
        }

        /// <summary>
        /// Only AdditionalInput (24) and Default (16) change the SMF count; any other mode leaves
        /// it as is. The new count goes through SMFTargetCount, which rebuilds the SMF column and
        /// the grid rows.
        /// </summary>
        private static void SMFConfigModePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is SafetyEditorCtrl)
            {
                var editorCtrl = sender as SafetyEditorCtrl;
                var mode = (SMFConfigurationMode)arg.NewValue; 
                switch (mode)
                {
                    case SMFConfigurationMode.AdditionalInput:
                        editorCtrl.SMFTargetCount = AdditionalFunctionTargetCount; 
                        break;
                    case SMFConfigurationMode.Default:
                        editorCtrl.SMFTargetCount = DefaultFunctionTargetCount; 
                        break;
                }
            }
        }

        #endregion
        /// <summary>
        /// Exposes the view model created in the constructor.
        /// </summary>
        public SafetyEditorVM EditorVM
        {
            get
            {
                return vm_;
            }
        }
        #region events

        /// <summary>
        /// Part of ISafetyEditorView interface.
        /// Provide for notifying the change of function group selection
        /// </summary>
        public event EventHandler<FunctionGroupSelectionChangedEventArgs> FunctionGroupSelectionChanged
        {
            add { AddHandler(FunctionGroupSelectionChangedEvent, value); }
            remove { RemoveHandler(FunctionGroupSelectionChangedEvent, value); }
        }

        /// <summary>
        /// Bubbling routed event raised whenever the highlight moves into a different lane than the
        /// one it left.
        /// </summary>
        public static readonly RoutedEvent FunctionGroupSelectionChangedEvent =
            EventManager.RegisterRoutedEvent("FunctionGroupSelectionChanged", RoutingStrategy.Bubble,
                                             typeof(EventHandler<FunctionGroupSelectionChangedEventArgs>),
                                             typeof(SafetyEditorCtrl));

        /// <summary>
        /// Part of ISafetyEditorView interface.
        /// Provide for notifying the changes of highlighted target
        /// </summary>
        public event EventHandler<HighlightTargetChangedEventArgs> HighlightTargetChanged
        {
            add { AddHandler(HighlightTargetChangedEvent, value); }
            remove { RemoveHandler(HighlightTargetChangedEvent, value); }
        }

        /// <summary>
        /// Bubbling routed event raised by the HighlightedTarget setter for each non-null
        /// assignment.
        /// </summary>
        public static readonly RoutedEvent HighlightTargetChangedEvent =
            EventManager.RegisterRoutedEvent("HighlightTargetChanged", RoutingStrategy.Bubble,
                                             typeof(EventHandler<HighlightTargetChangedEventArgs>),
                                             typeof(SafetyEditorCtrl));

        #endregion

        #region event handlers

        /// <summary>
        /// Only clicks whose Source is an available container count. Clicking the container already
        /// highlighted, same index and lane, does nothing and leaves the event unhandled. The lanes
        /// are compared before the highlight changes, because afterwards both sides would be the
        /// same container. A target must already be highlighted.
        /// </summary>
        private void canvasGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            FunctionContainer fc = e.Source as FunctionContainer;

            if (fc != null && fc.IsAvailable)
            {
                if (HighlightedTarget.InstanceIndex == fc.InstanceIndex && HighlightedTarget.SafetyFunctionTag == fc.SafetyFunctionTag) return;
                bool sameGroup = AreFunctionContainersInSameGroup(fc, HighlightedTarget);
                HighlightedTarget = fc;
                if (!sameGroup)
                {
                    // fire event that function group selection is changed because of the chage in highlighted target
                    RaiseEvent(new FunctionGroupSelectionChangedEventArgs(FunctionGroupSelectionChangedEvent, this,
                                                                          fc.SafetyFunctionTag));
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Two containers are in the same group exactly when their lane tags are equal; instance
        /// indexes are ignored.
        /// </summary>
        private static bool AreFunctionContainersInSameGroup(FunctionContainer fc1, FunctionContainer fc2)
        {
            SafetyFunctionLane group1 = fc1.SafetyFunctionTag;
            SafetyFunctionLane group2 = fc2.SafetyFunctionTag;

            return (group1 == group2);
        }

        /// <summary>
        /// Effects start at None, so the drop is refused unless the item accepts this container's
        /// lane, the container is free and the item is draggable. In that case the container
        /// becomes the highlight, which Drop checks later.
        /// </summary>
        private void functiontarget_DragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;

            if (e.Data.GetDataPresent(typeof(ToolboxItemData)))
            {
                ToolboxItemData item = (ToolboxItemData)e.Data.GetData(typeof(ToolboxItemData));
                FunctionContainer fc = e.Source as FunctionContainer;
                if (fc != null && item.CanDroppedOn(fc.SafetyFunctionTag) && fc.IsAvailable && item.IsDragable)
                {
                    HighlightedTarget = fc;
                    e.Effects = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// Acts only when the drop lands on the highlighted container, which DragEnter set for an
        /// accepted drag. The item is recreated for the target's lane before it is added at the
        /// highlight.
        /// </summary>
        private void functiontarget_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ToolboxItemData)))
            {
                ToolboxItemData item = (ToolboxItemData)e.Data.GetData(typeof(ToolboxItemData));
                FunctionContainer fc = e.Source as FunctionContainer;
                if (fc != null && fc == HighlightedTarget)
                {
                    ToolboxItemData gsrItem = ToolboxItemData.CreateToolboxItem(fc.SafetyFunctionTag, item);
                    AddFBOnHighlightTarget(gsrItem);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Marks the event handled when a draggable item hovers the highlighted container and that
        /// lane accepts it; Effects is left as DragEnter set it.
        /// </summary>
        private void functiontarget_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ToolboxItemData)))
            {
                ToolboxItemData item = (ToolboxItemData)e.Data.GetData(typeof(ToolboxItemData));
                if (item.IsDragable && e.Source == HighlightedTarget && item.CanDroppedOn(HighlightedTarget.SafetyFunctionTag))
                {
                    e.Handled = true;
                }
            }
        }
        #endregion

        #region Method implementation from ISafetyEditorView

        /// <summary>
        /// Highlights the container at the given lane and instance, then adds through the same path
        /// as a drop, including prechecks and message boxes; returns null when the add is refused.
        /// An instanceId outside the lane list's range throws from the list indexer.
        /// </summary>
        public IFunctionBlockVM AddFunctionBlock(SafetyFunctionLane functionLane, int instanceId, ToolboxItemData data)
        {
            // Highlight the targets container
            FunctionContainer container = GetFunctionContainer(functionLane, instanceId);
            HighlightedTarget = container;

            return AddFBOnHighlightTarget(data);
        }

        /// <summary>
        /// Puts the terminal in the output panel of SOF row functionBlockInstanceId and links it to
        /// the SOF block registered for that instance, which is null if none is registered. The
        /// last part of the name is the panel's child count before adding, so a row's first
        /// terminal gets 0 and the second gets 1.
        /// </summary>
        public void AddOutputTerminal(ITerminalVMBase outputVm, int functionBlockInstanceId)
        {
            // Get the function block instance control.
            FunctionBlockCtrl fbCtrl = FindFunctionBlock(SafetyFunctionLane.SOF, functionBlockInstanceId);
            StackPanel sp = outputTerminalStackPanels_[functionBlockInstanceId];
            OutputTerminalCtrl outputTerminal = new OutputTerminalCtrl(outputVm as OutputTerminalVM, this);
            outputTerminal.Name = string.Format(AutoTestHelper.TerminalNameFormat, functionBlockInstanceId,
                                                OutputPinsColumnIndex, sp.Children.Count);
            outputTerminal.AssociatedFBCtrl = fbCtrl;
            outputTerminal.SafetyLogicEditor = this;

            outputTerminal.HorizontalAlignment = HorizontalAlignment.Left;
            outputTerminal.VerticalAlignment = VerticalAlignment.Center;
            outputTerminal.Margin = OutputTerminalCtrlMargin;

            sp.Children.Add(outputTerminal);
            TerminalOutputs.Add(outputTerminal);
        }

        #endregion

        #region Method implementation from ISafetyEidtorView

        /// <summary>
        /// The turning percent is the block's top-to-bottom fraction within its lane, as computed
        /// by GetBranchLengthPercent.
        /// </summary>
        public float CalcTurningPercentForFunctionBlock(IFunctionBlockVM functionBlockVm)
        {
            FunctionBlockCtrl ctrl = GetFunctionBlock(functionBlockVm as FunctionBlockVM);
            return GetBranchLengthPercent(ctrl);
        }

        /// <summary>
        /// Same fraction, computed over individual output pins instead of whole blocks.
        /// </summary>
        public float CalcTurningPercentForFunctionBlock(IFunctionBlockVM functionBlockVm, IIOPinVM ioPinVm)
        {
            FunctionBlockCtrl ctrl = GetFunctionBlock(functionBlockVm as FunctionBlockVM);
            //Only caculate on the output turning percentage
            return GetBranchLengthPercent(ctrl, ioPinVm as OutputPinVM);
        }

        /// <summary>
        /// The line control is named from its pin controls, with an empty name when that fails, and
        /// drawn on drawingCanvas.
        /// </summary>
        public void CreateAndDrawConnectLine(IConnectLineVM lineVm)
        {
            ConnectLine newLine = new ConnectLine(lineVm as ConnectLineVM, this);
            newLine.Name = CreateLineName(lineVm as ConnectLineVM);
            drawingCanvas.Children.Add(newLine);
        }

        public List<ManualToolTipCtrl> ManualToolTipList
        {
            get
            {
                return manualToolTipList_;
            }
            private set
            {

                manualToolTipList_ = value;
            }
        }

        /// <summary>
        /// Returns the first tooltip for that lane and instance, or null; one tooltip per block is
        /// expected.
        /// </summary>
        private ManualToolTipCtrl FindManualToolTip(SafetyFunctionLane lane, int instanceId)
        {
            return ManualToolTipList.Find(mtt => mtt.FbLane == lane && mtt.FunctionBlockInstanceId == instanceId);
        }

        /// <summary>
        /// Create the manual tooltip
        /// </summary>
        /// <param name="lane"></param>
        /// <param name="instanceId"></param>
        public void DrawManualTooltip(SafetyFunctionLane lane, int instanceId)
        {
            // Existence is checked now, but the control is built later on the dispatcher, so it
            // appears in ManualToolTipList only after that queued action runs.
            if (FindManualToolTip(lane, instanceId) != null) return;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                ManualToolTipCtrl tooltip = new ManualToolTipCtrl();

                var fbCtrl = FindFunctionBlock(lane, instanceId);

                if (fbCtrl != null)
                {
                    // Position is the block's coordinate in its parent plus the offsets; a block
                    // at (30, 400) gives a tooltip at (130, 450). Nothing is created when no block
                    // with that lane and instance is registered.
                    var coordinate = fbCtrl.GetCoordinateToParent();

                    var left = coordinate.X + ManualToolTipLeftOffset;
                    var top = fbCtrl.GetCoordinateToParent().Y + ManualToolTipTopOffset;

                    tooltip.SetValue(Canvas.LeftProperty, left);
                    tooltip.SetValue(Canvas.TopProperty, top);
                    tooltip.FunctionBlockInstanceId = instanceId;
                    tooltip.FbLane = lane;

                    // Closing only hides the tooltip, and a left click brings it in front of the
                    // other tooltips.
                    tooltip.Close += HideManualToolTip;
                    tooltip.MouseLeftButtonUp += BringManualToolTipToFront;
                    tooltip.DataContext = fbCtrl.ViewModel;
                    // Fault display on the block is turned off while its tooltip is open;
                    // HideManualToolTip turns it back on.
                    fbCtrl.ViewModel.IsShowFaultEnabled = false;

                    ManualToolTipList.Add(tooltip);

                    drawingCanvas.Children.Add(tooltip);
                }

            }));

        }

        /// <summary>
        /// Only hides the tooltip: it stays in ManualToolTipList, so ShowManualToolTip can show it
        /// again and DrawManualTooltip does not create a second one.
        /// </summary>
        private void HideManualToolTip(object sender, RoutedEventArgs e)
        {
            ManualToolTipCtrl manualToolTip = sender as ManualToolTipCtrl;
            if (manualToolTip != null)
            {
                manualToolTip.Visibility = Visibility.Hidden;
                var fbCtrl = FindFunctionBlock(manualToolTip.FbLane, manualToolTip.FunctionBlockInstanceId);
                fbCtrl.ViewModel.IsShowFaultEnabled = true;
            }
        }

        /// <summary>
        /// Queued on the dispatcher; does nothing when no tooltip exists for that block. The canvas
        /// layout is refreshed once the tooltip is visible again.
        /// </summary>
        public void ShowManualToolTip(SafetyFunctionLane lane, int instanceId)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                var tooltip = FindManualToolTip(lane, instanceId);
                if (tooltip != null)
                {
                    tooltip.Visibility = Visibility.Visible;
                    var fbCtrl = FindFunctionBlock(tooltip.FbLane, tooltip.FunctionBlockInstanceId);
                    fbCtrl.ViewModel.IsShowFaultEnabled = false;

                    drawingCanvas.UpdateLayout();
                }
            }));
        }

        /// <summary>
        /// Pushes every tooltip back to z-index 0, then lifts the sender to 99, so one tooltip is
        /// in front. A sender that is not a ManualToolTipCtrl changes nothing.
        /// </summary>
        private void BringManualToolTipToFront(object sender, RoutedEventArgs e)
        {
            ManualToolTipCtrl tooltip = sender as ManualToolTipCtrl;
            if (tooltip != null)
            {
                foreach (var element in ManualToolTipList)
                {
                    Panel.SetZIndex(element, IndexOfBackSight);
                }
                Panel.SetZIndex(tooltip, IndexOfFrontSight);
            }
        }

        /// <summary>
        /// A block without a tooltip yields null here, which BringManualToolTipToFront then
        /// ignores.
        /// </summary>
        public void BringManualToolTipToFrontByFB(object sender, RoutedEventArgs e)
        {
            FunctionBlockCtrl fbCtrl = sender as FunctionBlockCtrl;
            if (fbCtrl != null)
            {
                var tooltip = FindManualToolTip(fbCtrl.FunctionLane, fbCtrl.InstanceIndex);

                BringManualToolTipToFront(tooltip, e);
            }
        }
        /// <summary>
        /// Remove the manual tooltip for the FB.
        /// </summary>
        /// <param name="lane"></param>
        /// <param name="instanceId"></param>
        public void RemoveManualTooltip(SafetyFunctionLane lane, int instanceId)
        {
            // The lookup happens now but the removal is queued. Both the list and the canvas drop
            // the control, and the block's fault display flag is set to false.
            ManualToolTipCtrl toolTip = FindManualToolTip(lane, instanceId);
            if (toolTip != null)
            {
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    ManualToolTipList.Remove(toolTip);
                    this.drawingCanvas.Children.Remove(toolTip);
                    var fbCtrl = FindFunctionBlock(toolTip.FbLane, toolTip.FunctionBlockInstanceId);
                    fbCtrl.ViewModel.IsShowFaultEnabled = false;
                    //Update the layout to refresh the screen.
                    drawingCanvas.UpdateLayout();
                }));
            }
        }

        /// <summary>
        /// Resets FaultCode to 0 only for blocks whose view model reports a manual tooltip; other
        /// blocks keep their fault codes.
        /// </summary>
        public void ClearAllFaults()
        {

            foreach (var fb in FunctionBlocks)
            {
                if (fb.ViewModel.IsManualToolTipExist)
                {
                    fb.ViewModel.FaultCode = 0;
                }
            }
        }

        /// <summary>
        /// This is to refresh Manual Tooltips for SLE Project restore part.
        /// </summary>
        public void RefreshManualToolTipsPosition()
        {
            // Uses Invoke rather than BeginInvoke, so positions are updated before the method
            // returns. Every tooltip, hidden ones included, is moved to the same offset from its
            // block as in DrawManualTooltip.
            this.Dispatcher.Invoke(new Action(() =>
            {
                foreach (var tooltip in ManualToolTipList)
                {
                    var fbCtrl = FindFunctionBlock(tooltip.FbLane, tooltip.FunctionBlockInstanceId);
                    var coordinate = fbCtrl.GetCoordinateToParent();

                    var left = coordinate.X + ManualToolTipLeftOffset;
                    var top = fbCtrl.GetCoordinateToParent().Y + ManualToolTipTopOffset;

                    tooltip.SetValue(Canvas.LeftProperty, left);
                    tooltip.SetValue(Canvas.TopProperty, top);
                }

                drawingCanvas.UpdateLayout();
            }));

        }

        /// <summary>
        /// Adds an LLA pass-through block directly into a row's LLA cell, not into a container,
        /// registers it in FunctionBlocks, names it by position, then redraws the LLA lines.
        /// </summary>
        public void AddPassThroughBlockCtrlInLLALane(int instanceID, IFunctionBlockVM ptVM)
        {
            LLAPassThroughVM passThroughVm = ptVM as LLAPassThroughVM;

            var fbCtrl = new FunctionBlockCtrl(passThroughVm);
            FunctionBlocks.Add(fbCtrl);
            fbCtrl.Margin = new Thickness(LLAPassThroughSideMargin, 0, LLAPassThroughSideMargin, BottomMargin);

            // The insert position is 0 in an empty cell. Rows below llaTargetCount_ keep their
            // container as the last child, so the new block goes just before it: a cell holding
            // one pass-through and the container has 2 children and gets position 1. Rows past the
            // count have no container, so the block is appended.
            var targetPosition = 0;
            //have function block or not.
            if (llaCells_[instanceID].Children.Count > 0)
            {
                if (instanceID < llaTargetCount_)
                {
                    targetPosition = llaCells_[instanceID].Children.Count - 1;
                }
                else
                {
                    targetPosition = llaCells_[instanceID].Children.Count;
                }
            }

            if (passThroughVm != null)
            {
                // The view model's Index mirrors the block's position in the cell;
                // RemoveFunctionBlock keeps the two in step.
                passThroughVm.Index = targetPosition;
            }

            llaCells_[instanceID].Children.Insert(targetPosition, fbCtrl);
            // The name combines instance, LLA column and position; the layout refresh that follows
            // lets LLA anchors be read from the new positions before lines are recomputed.
            string containerName = string.Format(AutoTestHelper.LLAPassthroughNameFormat, instanceID, LLAColumnIndex, targetPosition);
            fbCtrl.SetName(containerName);
            //Update the View.
            this.UpdateLayout();
            //Update connection lines
            RedrawLines(SafetyFunctionLane.LLA);
        }

        /// <summary>
        /// Blocks in a container are removed by that container. Otherwise the block must be an LLA
        /// pass-through in a cell panel. A block with neither parent, or a non-pass-through block
        /// left in that panel, throws after logging. Null is ignored.
        /// </summary>
        public void RemoveFunctionBlock(FunctionBlockCtrl fb)
        {
            if (fb == null) return;
            var fbContainer = fb.FindVisualParent<FunctionContainer>();
            if (fbContainer != null)
            {
                //Remove Function Block in container
                fbContainer.RemoveFunctionBlockCtrl();
            }
            else
            {
                //Remove function block in LLA lane.
                StackPanel panel = fb.FindVisualParent<StackPanel>();
                if (panel != null)
                {
                    //Remove from UI
                    panel.Children.Remove(fb);
                    //Re-order the LLA pass through.
                    var count = panel.Children.Count;
                    // Renumbers the remaining blocks 0, 1, ... in panel order and renames them;
                    // the container child is skipped. Example: pass-throughs at 0, 1 and 2 with 1
                    // removed leave the former 2 as 1.
                    for (int i = 0; i < count; i++)
                    {
                        var fbControl = panel.Children[i] as FunctionBlockCtrl;
                        if (fbControl != null)
                        {
                            var llaPassThroughVM = fbControl.ViewModel as LLAPassThroughVM;
                            if (llaPassThroughVM == null)
                            {
                                var errorMsg = "When remove function block, the llaPassThroughVM does not exist";
                                Logger.Debug(errorMsg);
                                throw new Exception(errorMsg);
                            }
                            llaPassThroughVM.Index = i;
                            string containerName = string.Format(AutoTestHelper.LLAPassthroughNameFormat, llaPassThroughVM.InstanceID, LLAColumnIndex, llaPassThroughVM.Index);
                            fbControl.SetName(containerName);
                        }
                    }
                }
                else
                {
                    string errMsg = string.Format("Failed to find parent for Function block, Type:{0}, Instance ID:{1}",
                                                  fb.FunctionLane, fb.InstanceIndex);
                    Logger.Error(errMsg);
                    throw new Exception(errMsg);
                }
            }
            //Remove from FB list.
            FunctionBlocks.Remove(fb);

            //Update the View.
            this.UpdateLayout();

            //Update the connection line.
            if (fb.FunctionLane == SafetyFunctionLane.LLA)
            {
                // Lines are recomputed here only for LLA removals, after the layout update above.
                RedrawLines(SafetyFunctionLane.LLA);
            }
        }

        /// <summary>
        /// Picks the free LLB container nearest to the LLA instance id, with ties going to the
        /// lower index. It fills that container with an LLB pass-through built from the device's
        /// catalog id, firmware revision and pass-through definition. Returns null when no suitable
        /// LLB container is free.
        /// </summary>
        public IFunctionBlockVM AddPassThroughBlockCtrlInLLBLane(int llaInstanceId, int sofInstanceId)
        {
            FunctionBlockVM llbPassThroughVm = null;

            FunctionContainer functionContainer = FindNearestUnusedFunctionTarget(SafetyFunctionLane.LLB, llaInstanceId);

            if (functionContainer != null)
            {
                var data = new ToolboxItemData(GSRActiveDeviceMetaData.CatalogId,
                                               GSRActiveDeviceMetaData.GsrFWRevision,
                                               FunctionDefs.GetLLBDefinition((byte)ConstDefines.PassThroughTypeId));

                llbPassThroughVm = vm_.CreateFunctionBlockVm(data, functionContainer.InstanceIndex);

                FunctionBlockCtrl fbCtrl = new FunctionBlockCtrl(llbPassThroughVm);

                functionContainer.AddFunctionBlockCtrl(fbCtrl);
                fbCtrl.SetName(functionContainer.Name);
                FunctionBlocks.Add(fbCtrl);
            }
            return llbPassThroughVm;
        }

        /// <summary>
        /// Matches by DataContext reference; returns null when no registered control uses that view
        /// model.
        /// </summary>
        private FunctionBlockCtrl GetFunctionBlock(FunctionBlockVM vm)
        {
            return FunctionBlocks.Find(fb => fb.DataContext as FunctionBlockVM == vm);
        }

        /// <summary>
        /// Returns the first registered block with that lane and instance, or null.
        /// </summary>
        private FunctionBlockCtrl FindFunctionBlock(SafetyFunctionLane lane, int instanceId)
        {
            return FunctionBlocks.Find(fb => fb.InstanceIndex == instanceId && fb.FunctionLane == lane);
        }

        /// <summary>
        /// Central add path used by drops and AddFunctionBlock. It prechecks, where an error aborts
        /// and a warning asks Yes/No, then claims consecutive containers, creates and registers the
        /// view model and control, adds output terminals for SOF blocks, adds binding blocks, and
        /// finally moves the highlight on and selects the new view model. Returns the new view
        /// model, or null when nothing was added.
        /// </summary>
        public IFunctionBlockVM AddFBOnHighlightTarget(ToolboxItemData data)
        {
            if (HighlightedTarget == null)
            {
                return null;
            }

            string errorMessage;
            var preCheckMessageType = PreCheckBeforeAddFB(data, out errorMessage);

            if (preCheckMessageType == MessageType.Error)
            {
                CommonMessageBox.Show(errorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }
            else if (preCheckMessageType == MessageType.Warning)
            {
                //Give the warning message
                var resultMsg = CommonMessageBox.Show(errorMessage, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (resultMsg == MessageBoxResult.No)
                {
                    return null;
                }
                else
                {
                    //Restore the invert status if the previous FB's OUT pin is invert.
                    var prevTarget = HighlightedTarget.PrevContainer;

                    if (prevTarget != null)
                    {

                        // Finds the previous container's view model by instance and lane; once the
                        // user accepts the warning, all of its input pins are set back to not
                        // inverted.
                        var prevFBCtrl =
                            EditorVM.FBVMList.FirstOrDefault(
                                i => i.InstanceID == prevTarget.InstanceIndex && i.FunctionLane == prevTarget.SafetyFunctionTag);

                        //Restore the value for not-invert
                        if (prevFBCtrl != null)
                        {
                            prevFBCtrl.InputPinVMs.ForEach(i => i.IsInverted = false);
                        }

                    }
                }
            }

            //add
            var funtargetCount = data.FunctionTargetCount;
            // FindConsecutiveTargets may extend backwards, so the first container can lie above
            // the original highlight: a block needing 2 targets at SMF 5, with 6 taken and 4 free,
            // gets [4, 5] and lands at 4. The precheck has already made sure the count matches.
            List<FunctionContainer> containers = FindConsecutiveTargets(HighlightedTarget, funtargetCount);
            //The first one is the highlighted one.
            HighlightedTarget = containers.First();
            foreach (FunctionContainer fc in containers)
            {
                if (fc != HighlightedTarget)
                {
                    // Extra containers are hidden and hooked to the primary container's block
                    // removal through their OnAssociatedFBRemoved handler.
                    fc.Visibility = Visibility.Hidden;
                    HighlightedTarget.RemoveFunctionBlockEvent += fc.OnAssociatedFBRemoved;
                }
            }

            // Add the function block
            var container = HighlightedTarget;

            // container keeps the primary container, because the binding step below calls
            // AddFunctionBlock, which moves HighlightedTarget; the next highlight is computed from
            // the saved container.
            var fbVM = EditorVM.CreateFunctionBlockVm(data, HighlightedTarget.InstanceIndex);
            EditorVM.AddFunctionBlockVM(fbVM);
            // Each top-level block gets a fresh GroupID, which its binding blocks and their
            // connection lines copy.
            fbVM.GroupID = UniqueIDGenerator.GenerateId();
            FunctionBlockCtrl fb = new FunctionBlockCtrl(fbVM, this);
            // The toolbox icon is converted through LoadBitmap; a null icon leaves the block
            // without an image.
            fb.Icon = LoadBitmap(data.FunctionIcon);
            HighlightedTarget.AddFunctionBlockCtrl(fb);
            fb.SetName(HighlightedTarget.Name);
            FunctionBlocks.Add(fb);

            if (data.FunctionGroup == SafetyFunctionLane.SOF)
            {
                // SOF blocks get their output terminals from the view model, keyed by the block's
                // instance index.
                vm_.AddOutputTerminals(fb.InstanceIndex);
            }

            AddBindingFunctionBlocks(fbVM, data.BindingFunctionBlocks);

            //Highlight the next target
            UpdateNextHighlightedTarget(container);

            //Update Selected VM
            vm_.SelectedVM = fbVM;

            return fbVM;
        }

        /// <summary>
        /// Adds each described binding block to its own lane. In restore mode the view model
        /// supplies the instance; otherwise the free container nearest the parent's instance is
        /// used. Each binding block shares the parent's GroupID, its first input pin is connected
        /// to the parent's first output pin, and the new lines take the same GroupID.
        /// </summary>
        private void AddBindingFunctionBlocks(FunctionBlockVM fbVM, string bindingFunctionBlocks)
        {
            var bfbList = SerializeUtils.Deserialize<List<IFunctionBlock>>(bindingFunctionBlocks);
            foreach (var bfb in bfbList)
            {
                var bindingFunctionInstanceId = 0;

                if (vm_.IsInProjectRestoreMode)
                {
                    bindingFunctionInstanceId = EditorVM.FindBindingFunctionInstanceId((byte)fbVM.InstanceID, bfb.GroupTag);
                }
                else
                {
                    var bindingContainer = FindNearestUnusedFunctionTarget(bfb.GroupTag, fbVM.InstanceID);
                    bindingFunctionInstanceId = bindingContainer.InstanceIndex;
                }

                // AddFunctionBlock re-highlights and runs the full add path, so the binding block
                // gets its own precheck and its own binding blocks.
                var bindingFBVM = AddFunctionBlock(bfb.GroupTag, bindingFunctionInstanceId, new ToolboxItemData(GSRActiveDeviceMetaData.CatalogId, GSRActiveDeviceMetaData.GsrFWRevision, bfb)) as FunctionBlockVM;

                bindingFBVM.GroupID = fbVM.GroupID;
                var lines = vm_.DrawConnection(fbVM.OutputPinVMs[0], bindingFBVM.InputPinVMs[0]);

                lines.ForEach(line => line.GroupID = fbVM.GroupID);
            }
        }

        /// <summary>
        /// Runs three checks in order: enough consecutive free containers from the highlight
        /// (error), enough eligible containers in each binding block's lane (error), and whether
        /// the highlight is taken up by the previous block's inverted input (warning). errorMsg
        /// stays empty when None is returned.
        /// </summary>
        private MessageType PreCheckBeforeAddFB(ToolboxItemData data, out string errorMsg)
        {
            errorMsg = string.Empty;
            //Pop up the error to notice users if there's not enough target for the item dropped.
            IList<FunctionContainer> availFCs = FindConsecutiveTargets(HighlightedTarget, data.FunctionTargetCount);
            // Example: a block needing 3 targets where only 2 consecutive containers are free
            // around the highlight gets the lack-of-target error.
            if (availFCs.Count != data.FunctionTargetCount)
            {
                errorMsg = string.Format(SafetyLogicEditorViewRes.UnableAddFBDueToLackTargetErrorMessage, data.Category,
                                                   data.FunctionTargetCount);
                return MessageType.Error;
            }

            //Pop up the error to notice uses if the binding function is not able to be added due to lacking slot.
            IList<IFunctionBlock> fbList = SerializeUtils.Deserialize<List<IFunctionBlock>>(data.BindingFunctionBlocks);
            // Each binding block's lane must have at least as many free slots as there are
            // binding blocks in that lane.
            foreach (var fb in fbList)
            {
                var availTarget = FindFirstAvailableTarget(fb.GroupTag);
                // Example: two binding blocks in LLB while only one LLB container is free and not
                // invert-filled fail this check.
                var neededCount = fbList.Count(b => b.GroupTag == fb.GroupTag);
                if (availTarget == null || FindAvailableTargets(fb.GroupTag).Count(i => !i.IsFilledByPrevFbInputInvert) < neededCount)
                {
                    errorMsg = string.Format(SafetyLogicEditorViewRes.UnableAddFBDueToLackAssociatedTargetErrorMessage, data.Category, fb.GroupTag);
                    return MessageType.Error;
                }
            }

            if (HighlightedTarget != null && HighlightedTarget.IsFilledByPrevFbInputInvert)
            {
                //Get the prev FB
                var prevTarget = HighlightedTarget.PrevContainer;
                if (prevTarget != null)
                {
                    if (prevTarget.IsFbInputInverted)
                    {
                        // The instance number in the message is one-based: container index 4 is
                        // shown as 5.
                        errorMsg = string.Format(SafetyLogicEditorViewRes.AlertAddFbDueToCoverInvertInfoMessage, prevTarget.SafetyFunctionTag, prevTarget.InstanceIndex + 1);
                        return MessageType.Warning;
                    }
                }

            }
            return MessageType.None;
        }

        /// <summary>
        /// Returns the free container in the lane nearest to instanceID, skipping containers taken
        /// up by a previous block's inverted input; returns null when none is left.
        /// </summary>
        private FunctionContainer FindNearestUnusedFunctionTarget(SafetyFunctionLane lane, int instanceID)
        {
            var availableTargets = FindAvailableTargets(lane);
            //1). Exclude the Function Block
            availableTargets = availableTargets.Where(i => !i.IsFilledByPrevFbInputInvert).ToList();
            //2). Order the Target Container according to distance.
            availableTargets.Sort((fb1, fb2) =>
                Math.Abs(fb1.InstanceIndex - instanceID) >= Math.Abs(fb2.InstanceIndex - instanceID) ? (Math.Abs(fb1.InstanceIndex - instanceID) == Math.Abs(fb2.InstanceIndex - instanceID) ? fb1.InstanceIndex - fb2.InstanceIndex : 1) : -1);

            if (availableTargets.Count > 0)
            {
                return availableTargets.First();
            }

            return null;
        }


        /// <summary>
        /// Lets the view model reload the configuration into this view, then recomputes all anchor
        /// and branch points.
        /// </summary>
        public void RedrawEditor()
        {
            EditorVM.ReloadSafetyConfigurations(this);
            RedrawLines();
        }

        /// <summary>
        /// Moves the highlight to the next free container after the given one, wrapping around. The
        /// lane event compares against whatever is highlighted at call time. When nothing is free,
        /// the highlight becomes null with no event, until container_RemoveFunctionBlockEvent sets
        /// one again.
        /// </summary>
        private void UpdateNextHighlightedTarget(FunctionContainer currentFunctionContainer)
        {
            FunctionContainer wasHighlightedTarget = FindNextAvailableTarget(currentFunctionContainer);

            if (wasHighlightedTarget != null)
            {
                bool sameGroup = AreFunctionContainersInSameGroup(wasHighlightedTarget, HighlightedTarget);
                if (!sameGroup)
                {
                    // fire event that function group selection is changed because of the chage in highlighted target
                    RaiseEvent(new FunctionGroupSelectionChangedEventArgs(FunctionGroupSelectionChangedEvent, this,
                                                                          wasHighlightedTarget.SafetyFunctionTag));
                }
            }

            HighlightedTarget = wasHighlightedTarget;
        }

        private FunctionContainer GetFunctionContainer(SafetyFunctionLane lane, int index)
        {
            // The index is a list position, which equals the instance index; an out-of-range index
            // throws ArgumentOutOfRangeException.
            return GetFunctionTargetList(lane)[index];
        }

        public void RemoveTerminalIOConfig(InputTerminalCtrl ctrl)
        {
            // Removes the control from the StackPanel it sits in; nothing happens when it has no
            // StackPanel ancestor.
            StackPanel sp = ctrl.FindVisualParent<StackPanel>();
            if (sp != null)
            {
                sp.Children.Remove(ctrl);
            }
        }

        public void RemoveTerminalIOConfig(OutputTerminalCtrl ctrl)
        {
            // Same as the input overload, for output terminal controls.
            StackPanel sp = ctrl.FindVisualParent<StackPanel>();
            if (sp != null)
            {
                sp.Children.Remove(ctrl);
            }
        }

        /// <summary>
        /// Adds the terminal to the input panel of SMF row fbInstanceId, right-aligned toward the
        /// SMF column. The last part of its name is the number of terminals already in that panel.
        /// </summary>
        public void AddInputTerminal(ITerminalVMBase inputTerminalVm, int fbInstanceId)
        {
            StackPanel sp = inputTerminalStackPanels_[fbInstanceId];
            InputTerminalCtrl inputTerminal = new InputTerminalCtrl(inputTerminalVm as InputTerminalVM, this);
            inputTerminal.Name = string.Format(AutoTestHelper.TerminalNameFormat, fbInstanceId, InputPinsColumnIndex, sp.Children.Count);
            inputTerminal.HorizontalAlignment = HorizontalAlignment.Right;
            inputTerminal.VerticalAlignment = VerticalAlignment.Center;
            inputTerminal.Margin = InputTerminalCtrlMargin;
            inputTerminal.SafetyLogicEditor = this;
            sp.Children.Add(inputTerminal);
            TerminalInputs.Add(inputTerminal);
        }

        public void AddAdditionalInputTerminal(int smfFbInstanceId)
        {
            // The view model handles the additional SMF input terminal for that instance; no
            // controls are touched here.
            vm_.AddAdditionalInputTerminal(smfFbInstanceId);
        }


        /// <summary>
        /// The view model adds an output terminal for the block's instance. Then the anchors of
        /// every terminal in that row's output panel, and the branch points of the block's output
        /// pins, are recomputed. The panel must hold only OutputTerminalCtrl children, because each
        /// child is cast to that type.
        /// </summary>
        public void AddAdditionalOutputTerminal(FBPinCtrl pinCtrl, FunctionBlockCtrl fbCtrl)
        {
            StackPanel sp = outputTerminalStackPanels_[fbCtrl.InstanceIndex];
            if (sp != null)
            {
                vm_.AddAdditionalOutputTerminal(fbCtrl.InstanceIndex, 0);
                //add all anchor point no sp
                foreach (OutputTerminalCtrl ctrl in sp.Children.Cast<OutputTerminalCtrl>())
                {
                    ctrl.UpdateAnchorPoint(this);
                }
                foreach (FBOutputPinCtrl outputPinCtrl in fbCtrl.OutputPinsList)
                {
                    var outputVM = outputPinCtrl.ViewModel as OutputPinVM;
                    if (outputVM != null) EditorVM.UpdateBranchPoint(outputVM);
                }
            }
        }
        #endregion

        #region private method implementations of ISafetyEditorView

        #endregion

        /// <summary>
        /// Every block control the editor created, in containers or as LLA pass-throughs; lookups
        /// by lane, instance or view model search this list.
        /// </summary>
        public List<FunctionBlockCtrl> FunctionBlocks
        {
            get { return functionBlocks_; }
            set { functionBlocks_ = value; }
        }

        /// <summary>
        /// A size change moves every control, so all anchors, branch points and tooltip positions
        /// are recomputed.
        /// </summary>
        private void canvasGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RedrawLines();
            RefreshManualToolTipsPosition();
        }

        /// <summary>
        /// Refreshes the anchor points of all blocks and terminals first, then recomputes the
        /// branch point of every connection line's output pin.
        /// </summary>
        private void RedrawLines()
        {
            FunctionBlocks.ForEach(fb => fb.UpdateAnchorPoints(this));
            TerminalInputs.ForEach(ti => ti.UpdateAnchorPoint(this));
            TerminalOutputs.ForEach(to => to.UpdateAnchorPoint(this));
            EditorVM.ConnectLineVMList.ForEach(line => EditorVM.UpdateBranchPoint(line.VMOutput));
        }

        /// <summary>
        /// Limited to blocks of one lane and to lines whose output pin belongs to a function block
        /// in that lane; lines starting at a non-block output are skipped.
        /// </summary>
        private void RedrawLines(SafetyFunctionLane lane)
        {
            var fbList = FunctionBlocks.FindAll(ctrl => ctrl.FunctionLane == lane);
            fbList.ForEach(ctrl => ctrl.UpdateAnchorPoints(this));

            var lineList = EditorVM.ConnectLineVMList.FindAll((line) =>
            {
                var vM = line.VMOutput.VMParent as FunctionBlockVM;

                return vM != null && vM.FunctionLane == lane;
            });
            lineList.ForEach(line => EditorVM.UpdateBranchPoint(line.VMOutput));
        }

        /// <summary>
        /// Orders the lane's blocks together with its free containers from top to bottom and
        /// returns (count - position) / count. With 4 entries the top one gives 1.0 and the second
        /// 0.75, so lower entries get smaller fractions.
        /// </summary>
        public float GetBranchLengthPercent(FunctionBlockCtrl ctrl)
        {
            List<UserControl> ctrlList = new List<UserControl>();

            var fbList = FunctionBlocks.FindAll(fb => fb.FunctionLane == ctrl.FunctionLane);

            var containerList = GetFunctionTargetList(ctrl.FunctionLane).FindAll((fc) => fc.IsAvailable);

            ctrlList.AddRange(fbList);
            ctrlList.AddRange(containerList);

            ctrlList.Sort(FunctionBlockPositionComparison);

            return (float)(ctrlList.Count - ctrlList.IndexOf(ctrl)) / (float)ctrlList.Count;
        }

        /// <summary>
        /// Same fraction over the lane's output pins plus its free containers; with 6 entries, a
        /// pin at index 2 gives 4/6, about 0.67.
        /// </summary>
        public float GetBranchLengthPercent(FunctionBlockCtrl ctrl, OutputPinVM ioVm)
        {
            FBOutputPinCtrl output = ctrl.OutputPinsList.Find(e => e.ViewModel == ioVm);

            List<FBOutputPinCtrl> outputList = new List<FBOutputPinCtrl>();

            var fbList = FunctionBlocks.FindAll(fb => fb.FunctionLane == ctrl.FunctionLane);

            fbList.ForEach(e => outputList.AddRange(e.OutputPinsList));

            var containerList = GetFunctionTargetList(ctrl.FunctionLane).FindAll((fc) => fc.IsAvailable);

            List<UserControl> totalList = new List<UserControl>();
            totalList.AddRange(outputList);
            totalList.AddRange(containerList);
            totalList.Sort(FunctionBlockPositionComparison);

            return (float)(totalList.Count - totalList.IndexOf(output)) / (float)totalList.Count;
        }

        /// <summary>
        /// Compares the Y of each control's top-left corner relative to this editor; equal Y gives
        /// 0, and List.Sort is not stable, so the order of such entries is not fixed.
        /// </summary>
        private int FunctionBlockPositionComparison(UserControl fb1, UserControl fb2)
        {
            int result = 0;
            if (fb1.TranslatePoint(new Point(), this).Y < fb2.TranslatePoint(new Point(), this).Y)
            {
                result = -1;
            }
            else if (fb1.TranslatePoint(new Point(), this).Y > fb2.TranslatePoint(new Point(), this).Y)
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Utilty method to load Bitmap from System.Drawing.Bitmap.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static BitmapSource LoadBitmap(System.Drawing.Bitmap source)
        {
            if (source == null) return null;
            // GetHbitmap creates a GDI bitmap handle that the garbage collector does not free; the
            // finally block releases it even when conversion throws, and the returned BitmapSource
            // no longer needs it.
            IntPtr ip = source.GetHbitmap();
            BitmapSource bs = null;
            try
            {
                bs = Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(ip);
            }
            return bs;
        }

        /// <summary>
        /// GDI call used by LoadBitmap to release the handle from GetHbitmap.
        /// </summary>
        [DllImport("gdi32")]
        private static extern int DeleteObject(IntPtr o);

        #region method helpers

        /// <summary>
        /// Finds a next available target (excluding the unavailable ones) in the collection of targets for all function groups. If last target is highlighted then it cycles back to first target
        /// </summary>
        /// <returns></returns>

        private FunctionContainer FindNextAvailableTarget(FunctionContainer currentFunctionContainer)
        {
            // Collects free containers lane by lane (SMF, LLA, LLB, SOF) in list order. It returns
            // the first one in a lane with a higher enum value, or in the same lane at a higher
            // index, and otherwise wraps to the first free one. Example: from SMF 3, with SMF 4
            // taken and SMF 5 free, it gives SMF 5. A null input or no free container gives null.
            if (currentFunctionContainer == null) return null;

            FunctionContainer nextTarget = null;

            var availableTarget = smfTargets_
                                .FindAll(uc => uc.IsAvailable);
            availableTarget.AddRange(llaTargets_
                                .FindAll(uc => uc.IsAvailable));
            availableTarget.AddRange(llbTargets_
                                .FindAll(uc => uc.IsAvailable));
            availableTarget.AddRange(sofTargets_
                                .FindAll(uc => uc.IsAvailable));

            foreach (FunctionContainer container in availableTarget)
            {
                if (container.SafetyFunctionTag > currentFunctionContainer.SafetyFunctionTag || (container.SafetyFunctionTag == currentFunctionContainer.SafetyFunctionTag && container.InstanceIndex > currentFunctionContainer.InstanceIndex))
                {
                    nextTarget = container;
                    break;
                }
            }

            if (nextTarget == null && availableTarget.Count > 0)
            {
                nextTarget = availableTarget.First();
            }

            return nextTarget;
        }

        /// <summary>
        /// Finds up to count adjacent free containers in the current container's lane, starting at
        /// it. If the current container is not free, an empty list comes back.
        /// </summary>
        private List<FunctionContainer> FindConsecutiveTargets(FunctionContainer currentFunctionContainer, int count)
        {
            List<FunctionContainer> availableContainers = new List<FunctionContainer>();

            if (!currentFunctionContainer.IsAvailable)
            {
                return availableContainers;
            }

            int availIndex = currentFunctionContainer.InstanceIndex;
            var targetList = FindAvailableTargets(currentFunctionContainer.SafetyFunctionTag);
            Dictionary<int, FunctionContainer> dic = new Dictionary<int, FunctionContainer>();
            foreach (var fc in targetList)
            {
                dic.Add(fc.InstanceIndex, fc);
            }

            //Find tail consective containers
            for (var i = availIndex; availableContainers.Count < count; i++)
            {
                // Forward search stops at the first index missing from the free set, so the run
                // never skips an occupied container.
                if (!dic.Keys.Contains<int>(i)) break;
                availableContainers.Add(dic[i]);
            }

            //Find head consective containers
            if (availableContainers.Count < count)
            {
                // The backward search starts just above the current container and prepends,
                // keeping index order. Example: count 3 at index 5 with 3 to 6 free gives 5 and 6,
                // stops at 7, then adds 4, giving [4, 5, 6]. The result can be shorter than count,
                // and callers compare its length.
                var head = availIndex - 1;

                for (var j = head; availableContainers.Count < count; j--)
                {
                    if (!dic.Keys.Contains<int>(j)) break;
                    availableContainers.Insert(0, dic[j]);
                }
            }

            return availableContainers;
        }

        private FunctionContainer FindFirstAvailableTarget(SafetyFunctionLane lane)
        {
            // Returns the lowest-indexed free container in the lane that is not taken up by a
            // previous block's inverted input, or null.
            FunctionContainer target = null;

            var availableTarget = FindAvailableTargets(lane);
            
            availableTarget = availableTarget.Where(i => !i.IsFilledByPrevFbInputInvert).ToList();

            if (availableTarget.Count > 0)
            {
                target = availableTarget.First();
            }

            return target;
        }

        private List<FunctionContainer> FindAvailableTargets(SafetyFunctionLane lane)
        {
            // Returns a new list of the lane's containers whose IsAvailable is true, in index
            // order.
            List<FunctionContainer> functionsDefsTargets = null;
            switch (lane)
            {
                case SafetyFunctionLane.SMF:
                    functionsDefsTargets = smfTargets_;
                    break;
                case SafetyFunctionLane.LLA:
                    functionsDefsTargets = llaTargets_;
                    break;
                case SafetyFunctionLane.LLB:
                    functionsDefsTargets = llbTargets_;
                    break;
                case SafetyFunctionLane.SOF:
                    functionsDefsTargets = sofTargets_;
                    break;
            }

            return functionsDefsTargets.FindAll(uc => uc.IsAvailable);
        }


        #endregion

        #region event handlers from function block container

        /// <summary>
        /// Wired to every container by IncreaseFunctionTargetsCount. Only when nothing is
        /// highlighted, for example after UpdateNextHighlightedTarget found no free container, does
        /// the freed container become the highlight and a lane selection event get raised.
        /// </summary>
        private void container_RemoveFunctionBlockEvent(FunctionContainer fc)
        {
            if (HighlightedTarget == null)
            {
                HighlightedTarget = fc;
                // fire event that function group selection is changed because of the chage in highlighted target
                RaiseEvent(new FunctionGroupSelectionChangedEventArgs(FunctionGroupSelectionChangedEvent, this,
                                                                        HighlightedTarget.SafetyFunctionTag));
            }
        }

        #endregion

        /// <summary>
        /// Unregisters the view model from the data manager and detaches the data contexts of all
        /// block controls and of this control; the controls themselves stay in the tree.
        /// </summary>
        public void CleanUp()
        {
            if (vm_ != null)
            {
                SLEDataMgr.RemoveEditorViewModel(vm_);
            }

            //Clean the data context in the function block.
            FunctionBlocks.ForEach((fb) => fb.DataContext = null);

            this.DataContext = null;
        }

        public Rect GetHeaderRectangle()
        {
            // The header spans the full width of this control and the labels grid's height,
            // starting at the labels grid's top-left corner in this control's coordinates.
            Point point = this.LablesGrid.TransformToAncestor(this).Transform(new Point(0, 0));
            Rect headerRect = new Rect(point, new Size(this.ActualWidth, this.LablesGrid.ActualHeight));

            return headerRect;
        }

        /// <summary>
        /// Splits the rows into groups of rowCountOfOneGroup and returns one rectangle per group,
        /// with a shorter last group for the remainder. Example: 24 rows in groups of 10 give rows
        /// 0-9, 10-19 and 20-23. rowCountOfOneGroup must be positive, since it is used as a
        /// divisor.
        /// </summary>
        public List<Rect> GetSplitRectangles(int rowCountOfOneGroup)
        {
            List<Rect> rectangles = new List<Rect>();

            //Get the count of function blocks whose row count is exactly rowCountOfOneGroup.
            var groupCnt = this.smfCells_.Count / rowCountOfOneGroup;

            var i = 0;
            for (; i < groupCnt; i++)
            {
                var startRow = i * rowCountOfOneGroup;
                var endRow = ((i + 1) * rowCountOfOneGroup) - 1;
                var gp = GetCombinationRectangle(startRow, endRow);
                rectangles.Add(gp);
            }

            //If left function blocks whilose row count is less than the settled pagesize.
            int leftRow = this.smfCells_.Count % rowCountOfOneGroup;

            if (leftRow != 0)
            {
                var endRow = i * rowCountOfOneGroup + leftRow - 1;
                var gp = GetCombinationRectangle(i * rowCountOfOneGroup, endRow);
                rectangles.Add(gp);
            }

            return rectangles;
        }

        /// <summary>
        /// Returns one rectangle per run of rows that contain at least one block; each pair from
        /// GetAdjacentValueRanges, joined by the r2 == r1 + 1 test, is used as first and last row.
        /// </summary>
        public List<Rect> GetScaledRectangles()
        {
            List<Rect> rectangles = new List<Rect>();

            var nonBlankRows = GetNonBlankRows();

            var nonBlankRanges = nonBlankRows.GetAdjacentValueRanges((r1, r2) => (r2 == r1 + 1));

            foreach (var rowPair in nonBlankRanges)
            {
                var rect = GetCombinationRectangle(rowPair.Key, rowPair.Value);

                rectangles.Add(rect);
            }

            return rectangles;
        }

        /// <summary>
        /// Get the combination rectangle form the rowsection.
        /// </summary>
        /// <param name="rowIndex1">the starting row</param>
        /// <param name="rowIndex2">the end row</param>
        /// <returns></returns>
        private Rect GetCombinationRectangle(int rowIndex1, int rowIndex2)
        {
            // Rows must be given in order; start after end throws after logging.
            if (rowIndex1 > rowIndex2)
            {
                string errMsg = string.Format("The first row: {0} is bigger than the second row: {1}", rowIndex1, rowIndex2);
                Logger.Error(errMsg);
                throw new ArgumentException(errMsg);
            }

            var startingRowRect = GetRowRectangleRegion(rowIndex1);
            var endingRowRect = GetRowRectangleRegion(rowIndex2);

            //Get the combination rectangle of SMF,LLA, LLB, SOF
            var combinationRect = new Rect(startingRowRect.TopLeft, endingRowRect.BottomRight);

            return combinationRect;
        }

        /// <summary>
        /// Row bounds are measured on the SMF cell: its Y relative to this control, X forced to 0,
        /// the full width of this control and the SMF cell's height. An index outside the SMF cells
        /// throws after logging.
        /// </summary>
        private Rect GetRowRectangleRegion(int index)
        {
            if (index < 0 || index >= smfCells_.Count)
            {
                var errMsg = string.Format("Not found such row, Index:{0}", index);
                Logger.Error(errMsg);
                throw new ArgumentOutOfRangeException(errMsg);

            }

            var targetCell = smfCells_[index];
            //Calculate the coordinate relative to the view, that is, the SafetyEditorCtrl.cs
            var position = targetCell.TransformToAncestor(this).Transform(new Point(0, 0));

            var targetPosition = new Point(0, position.Y);

            var rowRect = new Rect(targetPosition, new Size(this.ActualWidth, targetCell.ActualHeight));

            return rowRect;
        }

        private List<int> GetNonBlankRows()
        {
            // Row numbers with a block in at least one lane.
            return GetRows((rowIndex) => !IsBlankRow(rowIndex));
        }

        private List<int> GetBlankRows()
        {
            // Row numbers with no block in any lane.
            return GetRows((rowIndex) => IsBlankRow(rowIndex));
        }

        /// <summary>
        /// Tests every row number from 0 to the SMF cell count minus 1 and keeps those that pass,
        /// in ascending order.
        /// </summary>
        private List<int> GetRows(Predicate<int> predicate)
        {
            var rowIndexList = new List<int>();

            for (var i = 0; i < smfCells_.Count; i++)
            {
                if (predicate(i))
                {
                    rowIndexList.Add(i);
                }
            }
            return rowIndexList;
        }

        /// <summary>
        /// A row is blank when none of its four lane cells holds a FunctionBlockCtrl; empty
        /// containers do not count. This relies on the four cell lists having equal length, which
        /// ChangeRowsCount maintains.
        /// </summary>
        private bool IsBlankRow(int index)
        {
            if (index < 0 || index >= smfCells_.Count)
            {
                var errMsg = string.Format("Not found such row, Index:{0}", index);
                Logger.Error(errMsg);
                throw new ArgumentOutOfRangeException(errMsg);

            }

            var smfc = smfCells_[index];
            var llac = llaCells_[index];
            var llbs = llbCells_[index];
            var sofs = sofCells_[index];

            return !IsCellUsed(smfc) && !IsCellUsed(llac) && !IsCellUsed(llbs) && !IsCellUsed(sofs);
        }

        /// <summary>
        /// A cell counts as used when FindVisualChild finds a FunctionBlockCtrl under the panel,
        /// whether the block sits directly in it or inside its container.
        /// </summary>
        private bool IsCellUsed(StackPanel sp)
        {
            //find the function block
            var fbCtrl = sp.FindVisualChild<FunctionBlockCtrl>();

            return fbCtrl != null;
        }

        /// <summary>
        /// Builds the line's automation name from the names of the pin controls it joins, taking
        /// each up to the pin state pattern. It returns an empty string when a pin's parent is not
        /// a function block, a pin control is not found or the pattern is missing.
        /// </summary>
        private string CreateLineName(ConnectLineVM lineVm)
        {
            var result = string.Empty;

            try
            {
                InputPinVM inputPinVm = lineVm.VMInput;
                OutputPinVM outputPinVm = lineVm.VMOutput;

                FunctionBlockVM inputParentVm = inputPinVm.VMParent as FunctionBlockVM;
                FunctionBlockVM outputParentVm = outputPinVm.VMParent as FunctionBlockVM;

                if (inputParentVm != null && outputParentVm != null)
                {
                    FunctionBlockCtrl inputParentCtrl = GetFunctionBlock(inputParentVm);
                    FunctionBlockCtrl outputParentCtrl = GetFunctionBlock(outputParentVm);

                    FBInputPinCtrl inputPinCtrl = inputParentCtrl.InputPinsList.Find(pin => pin.DataContext == inputPinVm);
                    FBOutputPinCtrl outputPinCtrl = outputParentCtrl.OutputPinsList.Find(pin => pin.DataContext == outputPinVm);

                    if (inputPinCtrl != null && outputPinCtrl != null)
                    {
                        //find the "_State"
                        var pattern = "_" + AutoTestHelper.FBPinStatePropertyPrefix;
                        var inputStatePos = inputPinCtrl.Name.IndexOf(pattern);
                        var outputStatePos = outputPinCtrl.Name.IndexOf(pattern);

                        if (inputStatePos != -1 && outputStatePos != -1)
                        {
                            // Each prefix is the pin name up to the pattern, and the format
                            // combines the input prefix first, then the output prefix.
                            var inputPattern = inputPinCtrl.Name.Substring(0, (inputStatePos));
                            var outputPattern = outputPinCtrl.Name.Substring(0, (outputStatePos));

                            result = string.Format(AutoTestHelper.ConnectionLineNameFormat, inputPattern, outputPattern);
                        }
                    }

                }
            }
            catch
            {
                // Any exception while resolving pins or names is logged and the empty name
                // returned, so naming never stops a line from being drawn.
                Logger.ErrorFormat("Error occurs when generate the line name.");
            }

            return result;
        }
    }
}
